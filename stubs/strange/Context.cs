// Replaces StrangeIoC's context: made with the root MonoBehaviour, it maps the bindings,
// registers every view under the root (inactive ones included) and only then dispatches START.
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		CONTEXT_DISPATCHER,
	}

}

namespace strange.extensions.context.impl
{
	public enum ContextEvent
	{
		START,
	}


	public class ContextView : MonoBehaviour
	{
		public MVCSContext context { get; set; }
	}


	public class MVCSContext
	{
		public InjectionBinder injectionBinder { get; }
		public CommandBinder commandBinder { get; }
		public MediationBinder mediationBinder { get; }

		public MVCSContext(MonoBehaviour view)
		{
			var dispatcher = new EventDispatcher();
			injectionBinder = new InjectionBinder(dispatcher);
			commandBinder = new CommandBinder(injectionBinder);
			dispatcher.triggerable = commandBinder;
			mediationBinder = new MediationBinder(injectionBinder);
			if (view is ContextView contextView)
			{
				contextView.context = this;
			}

			mapBindings();
			foreach (View child in view.GetComponentsInChildren<View>(true))
			{
				mediationBinder.Register(child);
			}
			dispatcher.Dispatch(ContextEvent.START);
		}

		protected virtual void mapBindings()
		{
		}
	}
}
