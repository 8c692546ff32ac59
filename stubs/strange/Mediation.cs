// Replaces StrangeIoC's mediation: views register with the context (each gets a dispatcher of
// its own), and mediationBinder.Bind<V>().To<M>() gives each registered V a new mediator M.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector;

namespace strange.extensions.mediation.impl
{
	public class View : MonoBehaviour
	{
		internal bool registeredWithContext;

		/// <summary> A view that wakes after the context's start registers itself, once. </summary>
		protected virtual void Awake()
		{
			for (Transform node = transform; node != null; node = node.parent)
			{
				ContextView contextView = node.GetComponent<ContextView>();
				if (contextView != null && contextView.context != null)
				{
					contextView.context.mediationBinder.Register(this);
					return;
				}
			}
		}

		protected virtual void Start()
		{
		}
	}


	public class EventView : View
	{
		[Inject]
		public IEventDispatcher dispatcher { get; set; }
	}


	public class EventMediator
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		public virtual void OnRegister()
		{
		}
	}


	public class MediationBinding
	{
		internal Type mediator;

		public MediationBinding To<T>() where T : EventMediator
		{
			mediator = typeof(T);
			return this;
		}
	}


	public class MediationBinder
	{
		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		private readonly InjectionBinder injectionBinder;

		public MediationBinder(InjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public MediationBinding Bind<T>() where T : View
		{
			var binding = new MediationBinding();
			bindings[typeof(T)] = binding;
			return binding;
		}

		/// <summary> Fills the view and makes its mediator, once a view. </summary>
		public void Register(View view)
		{
			if (view.registeredWithContext)
			{
				return;
			}
			view.registeredWithContext = true;
			injectionBinder.Inject(view);
			if (bindings.TryGetValue(view.GetType(), out MediationBinding binding) && binding.mediator != null)
			{
				var mediator = (EventMediator)injectionBinder.Create(binding.mediator, view);
				mediator.OnRegister();
			}
		}
	}
}
