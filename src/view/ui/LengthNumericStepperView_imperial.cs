/*
 * Shows one length as two fields, feet in InputField and inches in inputField_inch, and combines
 * them back into one metric RawValue. Focus events from both fields go to OnIFFocusUpdated. It
 * unlocks the field that lost focus and reparses both fields. It reports focus outward only when
 * the pair as a whole gains or loses it. Typed characters and deletes go to whichever field is
 * focused.
 */
using calrabex.helper;
using UnityEngine;
using UnityEngine.UI;

namespace calrabex.view.ui
{
	public class LengthNumericStepperView_imperial : LengthWeightNumericStepperView
    {
	    [SerializeField]
	    private InputFieldWithoutKeyboard inputField_inch;
	    [SerializeField]
	    private Button removeBtn;
	    
	    private bool isFocused = false;
	    
	    
	    public override void Init()
	    {
		    InputField.OnFocusUpdated += OnIFFocusUpdated;
		    inputField_inch.OnFocusUpdated += OnIFFocusUpdated;
		    
		    removeBtn.onClick.AddListener(OnRemoveHandler);
	    }


	    public override void Localize()
	    {
		    InputField.text = RawValue.LengthToFoot().ToString();
		    inputField_inch.text = RawValue.LengthToInch(100f).ToString();
	    }
	    
	    
	    public override void Clear()
	    {
		    InputField.Clear();
		    inputField_inch.Clear();
	    }
	    
	    
	    public override void AddCharacter(string value)
	    {
		    if (InputField.isFocused)
		    {
			    InputField.AddToCurrentPos(value);
		    }
		    else if (inputField_inch.isFocused)
		    {
			    inputField_inch.AddToCurrentPos(value);
		    }
	    }

	    
	    public override void CancelInput()
	    {
		    inputField_inch.LockFocus = false;
		    
		    base.CancelInput();
	    }


	    protected override void FromTextToRawValue()
	    {
		    // An empty field, e.g. inches not yet entered, counts as zero.
		    float.TryParse(InputField.text, out float footValue);
		    float.TryParse(inputField_inch.text, out float inchValue);
		    
		    RawValue = MeasurementExtension.LengthToMetricSystem(footValue, inchValue);
	    }
	    
	    
	    protected override void OnIFFocusUpdated(bool flag)
	    {
		    // Whichever field now has focus unlocks the other, so the two do not both keep focus
		    // locked.
		    if (InputField.isFocused)
		    {
			    inputField_inch.LockFocus = false;
			    
			    FromTextToRawValue();
		    }
		    else if (inputField_inch.isFocused)
		    {
			    InputField.LockFocus = false;
			    
			    FromTextToRawValue();
		    }

		    // Skip if focus is switching between IFs
		    if ((InputField.isFocused || inputField_inch.isFocused) && isFocused)
		    {
			    return;
		    }

		    OnFocusUpdated?.Invoke(flag);
		    
		    // isFocused records the last focus state reported outward, which the check above uses
		    // to suppress focus moving between the two fields.
		    isFocused = flag;
	    }
	    
	    
	    protected override bool TryValidateCharacter(string value, out string strToAdd)
	    {
		    // Skip illegal symbols
		    if (value == ".")
		    {
			    // Rejecting '.' keeps a decimal point out of both fields.
			    strToAdd = string.Empty;
			    
			    return false;
		    }
		    
		    return base.TryValidateCharacter(value, out strToAdd);
	    }

	    private void OnRemoveHandler()
	    {
		    // With neither field focused, the first press only focuses the inches field; later
		    // presses delete in whichever field is focused.
		    if (!InputField.isFocused && !inputField_inch.isFocused)
		    {
			    inputField_inch.ActivateInputField();
		    }
		    else if (InputField.isFocused)
		    {
			    InputField.RemoveSelected();
		    }
		    else if (inputField_inch.isFocused)
		    {
			    inputField_inch.RemoveSelected();
		    }
	    }
    }
}
