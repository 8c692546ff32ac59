// Stand-in for the Unity player's input: typed actions, one a line (README.md), each followed by
// frames of the stand-in player loop.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary> Frames run after each action. </summary>
		public const int FramesPerAction = 30;

		/// <summary>
		/// Runs the first frames, then every line of the input as an action; the end of the input
		/// ends the run.
		/// </summary>
		public static void Run(GameObject root, TextReader input)
		{
			PlayerLoop.Frames(FramesPerAction);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				Execute(root, line);
			}
		}

		public static void Execute(GameObject root, string line)
		{
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return;
			}
			try
			{
				switch (words[0])
				{
					case "click":
						Click(root, words[1]);
						break;
					case "call":
						Call(root, words[1], words[2], words.Length > 3 ? words[3] : null);
						break;
					case "key":
						Input.keyDown = Enum.Parse<KeyCode>(words[1]);
						PlayerLoop.Frame();
						Input.keyDown = null;
						break;
					case "wait":
						PlayerLoop.Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime));
						return;
					case "show":
						Show(root.transform, string.Empty);
						return;
					default:
						Console.WriteLine("unknown action: " + line);
						return;
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException)
			{
				Console.WriteLine("cannot read action: " + line);
			}
			PlayerLoop.Frames(FramesPerAction);
		}

		/// <summary> The object at a path of names below the root, joined by '/'; null if none. </summary>
		public static GameObject Find(GameObject root, string path)
		{
			Transform node = root.transform;
			foreach (string name in path.Split('/'))
			{
				node = node?.children.FirstOrDefault(child => child.name == name);
			}
			return node?.gameObject;
		}

		private static GameObject FindActive(GameObject root, string action, string path)
		{
			GameObject target = Find(root, path);
			if (target == null || !target.activeInHierarchy)
			{
				Console.WriteLine(action + " " + path + ": " + (target == null ? "no such object" : "not active") + ", nothing done");
				return null;
			}
			return target;
		}

		/// <summary> A tap on the object's centre: a Button's onClick, a Toggle flips. </summary>
		private static void Click(GameObject root, string path)
		{
			GameObject target = FindActive(root, "click", path);
			Selectable selectable = target?.GetComponent<Selectable>();
			if (target == null)
			{
				return;
			}
			if (!(selectable is Button || selectable is Toggle) || !selectable.interactable)
			{
				Console.WriteLine("click " + path + ": " + (selectable == null ? "nothing to tap" : "not interactable") + ", nothing done");
				return;
			}
			Input.mousePosition = target.transform.ScreenPosition;
			try
			{
				if (selectable is Button button)
				{
					button.onClick.Invoke();
				}
				else
				{
					((Toggle)selectable).isOn = !((Toggle)selectable).isOn;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			Input.mousePosition = Vector3.zero;
		}

		/// <summary> What a scene's event trigger does: a public method of a component of the object. </summary>
		private static void Call(GameObject root, string path, string methodName, string argument)
		{
			GameObject target = FindActive(root, "call", path);
			if (target == null)
			{
				return;
			}
			int count = argument == null ? 0 : 1;
			foreach (Component component in target.components)
			{
				MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
				if (method != null)
				{
					object[] arguments = count == 0 ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
					method.Invoke(component, arguments);
					return;
				}
			}
			Console.WriteLine("call " + path + ": no method " + methodName + ", nothing done");
		}

		private static object Convert(string argument, Type type)
		{
			return type.IsEnum ? Enum.Parse(type, argument) : System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
		}

		/// <summary> Prints every active text, input field and toggle below a node. </summary>
		private static void Show(Transform node, string path)
		{
			foreach (Transform child in node.children)
			{
				if (!child.gameObject.activeSelf)
				{
					continue;
				}
				string childPath = path + child.name;
				foreach (Component component in child.gameObject.components)
				{
					PropertyInfo text = component.GetType().GetProperty("text", typeof(string));
					if (component is Toggle toggle)
					{
						Console.WriteLine(childPath + ": " + (toggle.isOn ? "on" : "off"));
					}
					else if (text != null)
					{
						Console.WriteLine(childPath + ": " + text.GetValue(component));
					}
				}
				Show(child, childPath + "/");
			}
		}
	}
}
