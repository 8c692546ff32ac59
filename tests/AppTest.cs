using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The stand-in engine keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// Starts the app as the example does, in a fresh data folder, and drives it with the
	/// player's actions.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "calrabex-tests", Guid.NewGuid().ToString("N"));
		protected GameObject root;

		protected AppTest()
		{
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
			StandInStore.Paid = false;
		}

		protected void Start(string deviceCulture = "en-US")
		{
			CultureInfo.CurrentUICulture = new CultureInfo(deviceCulture);
			root = example.Scene.Load();
			PlayerLoop.Frames(Player.FramesPerAction);
		}

		protected void Do(params string[] actions)
		{
			foreach (string action in actions)
			{
				Player.Execute(root, action);
			}
		}

		/// <summary> Focuses a screen's field with its caret button and types the keys on the numpad. </summary>
		protected void Type(string field, string keys)
		{
			Do(field + "/caretToEndBtn");
			string screen = field.Substring(6, field.IndexOf('/') - 6);
			foreach (char key in keys)
			{
				Do("call " + screen + "/numpad OnKeyClick " + key);
			}
		}

		protected const string Height = "click HeightInputView/numInput/metricStepper/InputField";
		protected const string Weight = "click WeightInputView/numInput/metricStepper/InputField";

		/// <summary> Start, sex as it is, height and weight typed, continue to the main screen. </summary>
		protected void Wizard(string height, string weight)
		{
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn");
			Type(Height, height);
			Do("click HeightInputView/continueBtn");
			Type(Weight, weight);
			Do("click WeightInputView/continueBtn");
		}

		protected string Text(string path)
		{
			GameObject target = Player.Find(root, path);
			return target.GetComponent<Text>()?.text ?? target.GetComponent<TextMeshProUGUI>()?.text ?? target.GetComponent<CustomInputField>()?.text;
		}

		protected float Number(string path)
		{
			return float.Parse(Text(path).Split(' ')[0], CultureInfo.CurrentCulture);
		}

		protected bool Shown(string path)
		{
			return Player.Find(root, path).activeInHierarchy;
		}

		public void Dispose()
		{
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
