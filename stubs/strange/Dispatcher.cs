// Replaces StrangeIoC's event dispatcher: synchronous dispatch, the bound commands of an event
// first, then its listeners; a dispatch made inside another runs at once.
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
	public interface IDispatcher
	{
		void Dispatch(object eventType);
		void Dispatch(object eventType, object data);
	}


	/// <summary> Whatever runs before the listeners of a dispatch (the command binder). </summary>
	public interface ITriggerable
	{
		void Trigger(object eventType, object data);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public delegate void EventCallback(IEvent payload);


	public interface IEvent
	{
		object type { get; }
		object data { get; }
	}


	public interface IEventDispatcher : IDispatcher
	{
		void AddListener(object eventType, EventCallback callback);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	public class TmEvent : IEvent
	{
		public object type { get; }
		public object data { get; }

		public TmEvent(object type, object data)
		{
			this.type = type;
			this.data = data;
		}
	}


	public class EventDispatcher : IEventDispatcher
	{
		private readonly Dictionary<object, List<EventCallback>> listeners = new Dictionary<object, List<EventCallback>>();

		/// <summary> Runs before the listeners of every dispatch. </summary>
		public ITriggerable triggerable { get; set; }

		public void Dispatch(object eventType)
		{
			Dispatch(eventType, null);
		}

		public void Dispatch(object eventType, object data)
		{
			triggerable?.Trigger(eventType, data);
			if (listeners.TryGetValue(eventType, out List<EventCallback> callbacks))
			{
				var evt = new TmEvent(eventType, data);
				foreach (EventCallback callback in callbacks.ToArray())
				{
					callback(evt);
				}
			}
		}

		public void AddListener(object eventType, EventCallback callback)
		{
			if (!listeners.TryGetValue(eventType, out List<EventCallback> callbacks))
			{
				listeners[eventType] = callbacks = new List<EventCallback>();
			}
			callbacks.Add(callback);
		}
	}
}
