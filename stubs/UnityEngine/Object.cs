// Stand-in for the Unity engine's UnityEngine.Object, GameObject and Component: a live object
// tree with Unity's activation rules. Nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}

		/// <summary> The app destroys only textures, which hold nothing else here. </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
		}

		public override string ToString()
		{
			return name;
		}
	}


	public class GameObject : Object
	{
		/// <summary> Every live GameObject in creation order; the player's frames walk it. </summary>
		internal static readonly List<GameObject> live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			var rectTransform = new RectTransform();
			rectTransform.gameObject = this;
			components.Add(rectTransform);
			live.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf => active;

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			UpdateActivation();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.UpdateActivation();
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Runs Awake/OnEnable/OnDisable on this object and its children after its place in the
		/// active hierarchy may have changed.
		/// </summary>
		internal void UpdateActivation()
		{
			foreach (Component component in components.ToArray())
			{
				(component as MonoBehaviour)?.UpdateActivation();
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.UpdateActivation();
			}
		}
	}


	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary> Depth first from this object, inactive children included. </summary>
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(true);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var result = new List<T>();
			Collect(transform, includeInactive, result);
			return result.ToArray();
		}

		private static void Collect<T>(Transform node, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !node.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in node.gameObject.components)
			{
				if (component is T found)
				{
					result.Add(found);
				}
			}
			foreach (Transform child in node.children)
			{
				Collect(child, includeInactive, result);
			}
		}
	}


	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			gameObject.UpdateActivation();
		}

		/// <summary> Screen position: the screen's centre plus the local positions up the hierarchy. </summary>
		internal Vector3 ScreenPosition
		{
			get
			{
				Vector3 position = localPosition;
				for (Transform node = parent; node != null; node = node.parent)
				{
					position = position + node.localPosition;
				}
				return position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			}
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return position - ScreenPosition;
		}

		public Vector3 InverseTransformVector(Vector3 vector)
		{
			return vector;
		}
	}


	/// <summary> Unity's defaults for a new UI object: 100x100, pivot and anchors at 0.5. </summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}
