// Stand-in for the Unity editor's scene: fills a component's references the way a saved scene
// would, with new child objects (README.md). No scene file exists; texts start as their keys.
using System;
using System.Reflection;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class SceneLoader
	{
		/// <summary> Adds a component to the object and fills its references. </summary>
		public static Component Add(GameObject gameObject, Type type)
		{
			Component component = gameObject.AddComponent(type);
			Fill(component);
			if (component is Button || component is Toggle)
			{
				Text label = AddChild(gameObject, "Text", typeof(Text)) as Text;
				label.text = gameObject.name + "/Text";
			}
			return component;
		}

		/// <summary>
		/// Every field marked [SerializeField] or public, in the class and its bases, whose type is a
		/// component or GameObject (arrays left out), gets a new child named after the field.
		/// </summary>
		public static void Fill(Component owner)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = owner.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					Type fieldType = field.FieldType;
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					bool reference = fieldType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract);
					if (!serialized || !reference || field.GetValue(owner) != null)
					{
						continue;
					}
					object value = AddChild(owner.gameObject, field.Name, fieldType);
					if (value is Text text)
					{
						text.text = owner.gameObject.name + "/" + field.Name;
					}
					else if (value is TextMeshProUGUI textMesh)
					{
						textMesh.text = owner.gameObject.name + "/" + field.Name;
					}
					field.SetValue(owner, value);
				}
			}
		}

		private static object AddChild(GameObject parent, string name, Type type)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			if (type == typeof(GameObject))
			{
				return child;
			}
			return typeof(Transform).IsAssignableFrom(type) ? child.transform : Add(child, type);
		}
	}
}
