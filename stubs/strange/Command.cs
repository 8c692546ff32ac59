// Replaces StrangeIoC's commands: commandBinder.Bind(key).To<C>() makes a new C for every
// dispatch of key, fills it and runs Execute; Once() drops the binding after its first run.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector;

namespace strange.extensions.command.impl
{
	public class Command
	{
		/// <summary>
		/// Does nothing here; StrangeIoC's Command.Execute throws unless a subclass overrides it.
		/// </summary>
		public virtual void Execute()
		{
		}
	}


	public class EventCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IEvent evt { get; set; }
	}


	public class CommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool once;

		public CommandBinding To<T>() where T : Command
		{
			commands.Add(typeof(T));
			return this;
		}

		public CommandBinding Once()
		{
			once = true;
			return this;
		}
	}


	public class CommandBinder : ITriggerable
	{
		private readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();
		private readonly InjectionBinder injectionBinder;

		public CommandBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public CommandBinding Bind(object eventType)
		{
			var binding = new CommandBinding();
			bindings[eventType] = binding;
			return binding;
		}

		public void Trigger(object eventType, object data)
		{
			if (!bindings.TryGetValue(eventType, out CommandBinding binding))
			{
				return;
			}
			if (binding.once)
			{
				bindings.Remove(eventType);
			}
			foreach (Type type in binding.commands)
			{
				var command = (Command)injectionBinder.Create(type, new TmEvent(eventType, data));
				command.Execute();
			}
		}
	}
}
