// Replaces StrangeIoC's injector: Bind<I>().To<T>().ToSingleton() and the filling of [Inject]
// properties by type and name.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;

namespace strange.extensions.injector
{
	public class InjectionBinding
	{
		internal Type type;
		internal bool singleton;
		internal object instance;

		public InjectionBinding To<T>()
		{
			type = typeof(T);
			return this;
		}

		public InjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}
	}


	public class InjectionBinder
	{
		private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();
		private readonly IEventDispatcher contextDispatcher;

		public InjectionBinder(IEventDispatcher contextDispatcher)
		{
			this.contextDispatcher = contextDispatcher;
		}

		public InjectionBinding Bind<T>()
		{
			var binding = new InjectionBinding { type = typeof(T) };
			bindings[typeof(T)] = binding;
			return binding;
		}

		/// <summary> Makes an instance of the type and fills its [Inject] properties. </summary>
		public object Create(Type type, params object[] extras)
		{
			object instance = Activator.CreateInstance(type);
			Inject(instance, extras);
			return instance;
		}

		/// <summary>
		/// Fills every [Inject] property: the named context dispatcher, a new dispatcher where no
		/// name is given, an extra value of the property's type (the event, the view), else a binding.
		/// </summary>
		public void Inject(object target, params object[] extras)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var attribute = property.GetCustomAttribute<Inject>();
				if (attribute == null)
				{
					continue;
				}
				property.SetValue(target, Resolve(property.PropertyType, attribute.name, extras));
			}
		}

		private object Resolve(Type type, object name, object[] extras)
		{
			if (Equals(name, ContextKeys.CONTEXT_DISPATCHER))
			{
				return contextDispatcher;
			}
			foreach (object extra in extras)
			{
				if (type.IsInstanceOfType(extra))
				{
					return extra;
				}
			}
			if (type == typeof(IEventDispatcher))
			{
				return new EventDispatcher();
			}
			if (!bindings.TryGetValue(type, out InjectionBinding binding))
			{
				throw new InvalidOperationException("Nothing is bound to " + type.Name);
			}
			if (!binding.singleton)
			{
				return Create(binding.type);
			}
			if (binding.instance == null)
			{
				binding.instance = Activator.CreateInstance(binding.type);
				Inject(binding.instance);
			}
			return binding.instance;
		}
	}
}
