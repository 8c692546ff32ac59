// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current one and its drag threshold.
namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; internal set; } = new EventSystem();

		public int pixelDragThreshold { get; set; } = 10;
	}
}
