using System;
using UnityEngine;

namespace calrabex.view.ui
{
	/// <summary>
	/// Numeric input with a metric and an imperial (feet and inches) stepper; only one is active
	/// and receives the input. Min, Max and Value are in metric units.
	/// </summary>
	public class CombineNumInputView : BaseView
	{
		public event Action<float> OnValueChanged;
		public event Action OnStartEditTF;
		public event Action OnEndEditTF;

		[SerializeField]
		private LengthWeightNumericStepperView metricStepper;
		[SerializeField]
		private LengthNumericStepperView_imperial imperialStepper;

		private string msrmSystem;

		/// <summary>
		/// Set when a stepper gains focus, cleared by CancelInput.
		/// </summary>
		private bool isEditing;


		#region Public Properties

		public float Min { get; private set; }

		public float Max { get; private set; }

		public float Value { get; private set; }

		public MeasurementDataType DataType
		{
			set
			{
				metricStepper.DataType = value;
				imperialStepper.DataType = value;
			}
		}

		public string MsrmSystem
		{
			get { return msrmSystem; }
			set
			{
				msrmSystem = value;
				metricStepper.MsrmSystem = value;
				imperialStepper.MsrmSystem = value;
			}
		}

		public bool Interactable
		{
			set
			{
				metricStepper.Field.interactable = value;
				imperialStepper.Field.interactable = value;
			}
		}

		#endregion


		private LengthWeightNumericStepperView ActiveStepper
		{
			get { return imperialStepper.gameObject.activeSelf ? imperialStepper : metricStepper; }
		}


		public override void Init()
		{
			base.Init();

			metricStepper.Init();
			imperialStepper.Init();

			metricStepper.OnFocusUpdated += OnStepperFocusUpdated;
			imperialStepper.OnFocusUpdated += OnStepperFocusUpdated;

			ToggleMsrmSystemDataType();
		}

		public void Localize()
		{
			ActiveStepper.RawValue = Value;
			ActiveStepper.Localize();
		}

		/// <summary>
		/// Sets the given values without raising OnValueChanged.
		/// </summary>
		public void SilentUpdate(float? min, float? max, float? value)
		{
			if (min.HasValue)
			{
				Min = min.Value;
			}

			if (max.HasValue)
			{
				Max = max.Value;
			}

			if (value.HasValue)
			{
				Value = value.Value;
			}
		}

		/// <summary>
		/// The imperial stepper is the shown one exactly when the system is "imperial".
		/// </summary>
		public void ToggleMsrmSystemDataType()
		{
			bool isImperial = MsrmSystem == "imperial";

			imperialStepper.gameObject.SetActive(isImperial);
			metricStepper.gameObject.SetActive(!isImperial);
		}

		public void OnNumpadInputHandler(string key)
		{
			ActiveStepper.OnNumpadInput(key);
		}

		/// <summary>
		/// Ends a running edit: the entered value, held within Min and Max, becomes Value.
		/// </summary>
		public void CancelInput()
		{
			if (!isEditing)
			{
				return;
			}

			isEditing = false;

			LengthWeightNumericStepperView stepper = ActiveStepper;
			stepper.CancelInput();

			float newValue = Mathf.Clamp(stepper.RawValue, Min, Max);
			bool isChanged = newValue != Value;

			Value = newValue;
			Localize();

			if (isChanged)
			{
				OnValueChanged?.Invoke(Value);
			}
		}


		private void OnStepperFocusUpdated(bool flag)
		{
			if (flag)
			{
				isEditing = true;

				OnStartEditTF?.Invoke();
			}
			else
			{
				OnEndEditTF?.Invoke();
			}
		}
	}
}
