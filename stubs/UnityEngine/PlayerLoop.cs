// Stand-in for the Unity engine's player loop: one call of Frame() is one frame of 1/60 s with
// Unity's order: Start, Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public int frame;
		}

		private enum Phase { Outside, Early, Late, EndOfFrame }

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		private static Phase phase = Phase.Outside;

		/// <summary> The number of the frame that runs next (or now, inside a frame). </summary>
		public static int frameCount { get; private set; }

		/// <summary> Drops every object, coroutine and timer: a fresh start for a new scene. </summary>
		public static void Clear()
		{
			GameObject.live.Clear();
			coroutines.Clear();
			invokes.Clear();
			frameCount = 0;
			Time.time = 0f;
			Input.Reset();
			EventSystem.current = new EventSystem();
		}

		public static void Frame()
		{
			MonoBehaviour[] behaviours = GameObject.live.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();

			phase = Phase.Early;
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabledState && !b.started).ToArray())
			{
				behaviour.started = true;
				behaviour.SendMessage("Start");
			}
			Send(behaviours, "Update");
			phase = Phase.Late;
			RunCoroutines(false);
			foreach (Invocation invocation in invokes.Where(i => i.frame <= frameCount && i.time <= Time.time).ToArray())
			{
				invokes.Remove(invocation);
				MethodInfo method = invocation.owner.GetType().GetMethod(invocation.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try
				{
					method.Invoke(invocation.owner, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
			Send(behaviours, "LateUpdate");
			phase = Phase.EndOfFrame;
			RunCoroutines(true);

			phase = Phase.Outside;
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		/// <summary> Sends a message to the behaviours that are started and enabled as it begins. </summary>
		private static void Send(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabledState && b.started).ToArray())
			{
				if (behaviour.enabledState)
				{
					behaviour.SendMessage(message);
				}
			}
		}

		/// <summary> The frame in which a wait that starts now may end. </summary>
		internal static int NextFrame(bool atEndOfFrame)
		{
			bool passed = atEndOfFrame ? phase == Phase.EndOfFrame : phase >= Phase.Late;
			return passed ? frameCount + 1 : frameCount;
		}

		private static void RunCoroutines(bool atEndOfFrame)
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && coroutine.atEndOfFrame == atEndOfFrame && coroutine.frame <= frameCount && coroutine.time <= Time.time)
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
