/*
 * Shows a length or weight in one field formatted by a localized template and parses it back into
 * RawValue. Init reads the field's authored text and placeholder as translation keys. The
 * MsrmSystem setter picks the template for the current system, and Localize fills it. Imperial
 * weight is converted on the way in and out.
 */
using UnityEngine;
using System;
using calrabex.helper;

namespace calrabex.view.ui
{
	public class LengthWeightNumericStepperView : NumericStepperView
	{
		private bool changedAfterEdit;
		
		private string phTransKey;
		private string valueTransKey;
		
		private string msrmTransFormat;


		#region Public Properties

		public override string MsrmSystem
		{
			get
			{
				return base.MsrmSystem;
			}
			set
			{
				base.MsrmSystem = value;
				
				// For key "height" and system "metric" the template key is "height_metric";
				// Localize passes the value to the template as {0}.
				msrmTransFormat = Localizator.GetByKey(valueTransKey + "_" + MsrmSystem);
			}
		}

		#endregion
		
		
		public override void Init()
		{
			base.Init();
			
			valueTransKey = InputField.text;
			valueTransKey = valueTransKey == string.Empty ? "defaultIFTranslation" : valueTransKey;
			
			phTransKey = InputField.Placeholder.text;
			
			msrmTransFormat = string.Empty;
			
			InputField.Clear();
		}

		public override void Localize()
		{
			string valueStr;

			if (DataType == MeasurementDataType.Weight && MsrmSystem == "imperial")
			{
				valueStr = RawValue.WeightToImperialSystem().ToLocaleString(Format);
			}
			else
			{
				valueStr = RawValue.ToLocaleString(Format);
			}
			
			InputField.text = string.Format(msrmTransFormat, valueStr);
			
			if (phTransKey != string.Empty)
			{
				InputField.Placeholder.text = Localizator.GetByKey(phTransKey);
			}
		}


		protected override void FromTextToRawValue()
		{
			// Get value
			string textStr = InputField.text;
			
			// Only the first space-separated token is parsed, so "75 kg" yields 75; on any
			// exception RawValue keeps its old value.
			string[] strArr = textStr.Split(' ');
			
			// Parse value
			try
			{
				float result = strArr[0].ToFloat();

				if (DataType == MeasurementDataType.Weight && MsrmSystem == "imperial")
				{
					RawValue = result.WeightToMetricSystem();
				}
				else
				{
					RawValue = result;
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("NumericStepperView::FromTextToValue parsing exception!");

				Debug.LogException(e);
			}
		}
		
		
		public virtual void Clear() 
		{
			InputField.Clear();
		}

		protected override void OnIFFocusUpdated(bool flag)
		{
			OnFocusUpdated?.Invoke(flag);
		}
	}
}
