// Stand-in for the Unity engine's MonoBehaviour: messages found by name, coroutines and Invoke,
// run by the stand-in player's frames (PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		private bool awoken;
		internal bool enabledState;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in PlayerLoop.coroutines)
			{
				if (coroutine.owner == this)
				{
					coroutine.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, time = Time.time + time, frame = PlayerLoop.NextFrame(false) });
		}

		internal void UpdateActivation()
		{
			bool active = gameObject.activeInHierarchy;
			if (active && !enabledState)
			{
				if (!awoken)
				{
					awoken = true;
					SendMessage("Awake");
					if (!gameObject.activeInHierarchy)
					{
						return;
					}
				}
				enabledState = true;
				SendMessage("OnEnable");
			}
			else if (!active && enabledState)
			{
				enabledState = false;
				SendMessage("OnDisable");
				StopAllCoroutines();
			}
		}

		/// <summary>
		/// Calls the message declared closest to the most derived class, whatever its visibility; an
		/// exception is logged and the caller goes on, as in Unity.
		/// </summary>
		internal void SendMessage(string methodName)
		{
			// Only this behaviour is searched, while Unity's public SendMessage reaches every
			// MonoBehaviour on the GameObject.
			MethodInfo method = FindMessage(GetType(), methodName);
			if (method == null)
			{
				return;
			}
			try
			{
				// The result is dropped, so a Start declared as IEnumerator never runs its body
				// here, while Unity runs it as a coroutine.
				method.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		private static MethodInfo FindMessage(Type type, string methodName)
		{
			if (!messages.TryGetValue((type, methodName), out MethodInfo method))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type current = type; method == null && current != typeof(Component); current = current.BaseType)
				{
					method = current.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
				}
				messages[(type, methodName)] = method;
			}
			return method;
		}
	}


	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		internal bool done;
		internal bool atEndOfFrame;
		internal int frame;
		internal float time;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary> Runs the routine to its next yield and notes what it waits for. </summary>
		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			object wait = routine.Current;
			atEndOfFrame = wait is WaitForEndOfFrame;
			frame = PlayerLoop.NextFrame(atEndOfFrame);
			// Any other yielded object, a Coroutine included, resumes on the next frame, while
			// Unity waits for a yielded Coroutine to finish.
			time = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0f;
		}
	}


	public sealed class WaitForEndOfFrame
	{
	}


	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
