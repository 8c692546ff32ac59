using System;
using System.Globalization;
using UnityEngine;

namespace calrabex.view.ui
{
	/// <summary>
	/// Base of the numeric entries: a keypad-driven input field whose text is read into RawValue
	/// when the input is cancelled.
	/// </summary>
	public abstract class NumericStepperView : MonoBehaviour
	{
		public Action<bool> OnFocusUpdated;

		[SerializeField]
		protected InputFieldWithoutKeyboard InputField;

		[SerializeField]
		protected string Format = "0.#";


		#region Public Properties

		public MeasurementDataType DataType { get; set; }

		public virtual string MsrmSystem { get; set; }

		public float RawValue { get; set; }

		public InputFieldWithoutKeyboard Field
		{
			get { return InputField; }
		}

		#endregion


		public virtual void Init()
		{
			InputField.OnFocusUpdated += OnIFFocusUpdated;
		}

		public abstract void Localize();

		/// <summary>
		/// Numpad entry point: adds the key when it is valid.
		/// </summary>
		public void OnNumpadInput(string key)
		{
			string strToAdd;
			if (TryValidateCharacter(key, out strToAdd))
			{
				AddCharacter(strToAdd);
			}
		}

		public virtual void AddCharacter(string value)
		{
			if (InputField.isFocused)
			{
				InputField.AddToCurrentPos(value);
			}
		}

		/// <summary>
		/// Releases the field's focus lock and reads its text into RawValue.
		/// </summary>
		public virtual void CancelInput()
		{
			InputField.LockFocus = false;

			FromTextToRawValue();
		}


		protected abstract void FromTextToRawValue();

		protected abstract void OnIFFocusUpdated(bool flag);

		/// <summary>
		/// Digits pass; "." becomes the culture's decimal separator and is refused when the text
		/// already has one; anything else is refused.
		/// </summary>
		protected virtual bool TryValidateCharacter(string value, out string strToAdd)
		{
			if (value.Length == 1 && char.IsDigit(value[0]))
			{
				strToAdd = value;

				return true;
			}

			if (value == ".")
			{
				strToAdd = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

				return !InputField.text.Contains(strToAdd);
			}

			strToAdd = string.Empty;

			return false;
		}
	}
}
