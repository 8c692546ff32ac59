/*
 * Drives an input screen built around a combined numeric field, an on-screen numpad and back,
 * continue and upgrade buttons, and turns button presses into string events on the view's
 * dispatcher. Init must run first: it caches the starting text of the help, upgrade, title and
 * input texts as translation keys, and it wires the buttons, the field's start and end edit
 * events, and the numpad's key events into the field. A start edit sets a flag that Update reads
 * to slide the input area up by the numpad's height. An end edit slides it back down and then
 * calls Hide. The measurement system and version strings, together with the optional BMI and fat
 * values, pick and fill the localized title and input text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using calrabex.controller;
using calrabex.helper;
using calrabex.vo;

namespace calrabex.view.ui.screens
{
    /// <summary>
    /// Base view for input screens (Age, Gender, Height, Weight)
    /// </summary>
    public class InputBaseScreenView : BaseUIView
    {
        /// <summary> "on_help_btn_click_event" </summary>
        public const string ON_HELP_BTN_CLICK_EVENT = "on_help_btn_click_event";

        /// <summary> "on_upgrade_btn_click_event" </summary>
        public const string ON_UPGRADE_BTN_CLICK_EVENT = "on_upgrade_btn_click_event";

        /// <summary> "on_back_btn_click_event" </summary>
        public const string ON_BACK_BTN_CLICK_EVENT = "on_back_btn_click_event";

        /// <summary> "on_continue_btn_click_event" </summary>
        public const string ON_CONTINUE_BTN_CLICK_EVENT = "on_continue_btn_click_event";

        /// <summary>
        /// Main data type to edit
        /// </summary>
        public MeasurementDataType DataType
        {
            set
            {
                // The stored type is read by UpdateMsrmSystem to decide whether the field must
                // also switch its data type.
                dataType = value;
                numInput.DataType = value;
            }
        }

        /// <summary>
        /// Bmi value
        /// </summary>
        public float BMI
        {
            set
            {
                // Each of the three setters reformats the input text at once; LocalizeInputText
                // decides whether the value is actually written into it.
                bmi = value;
                LocalizeInputText();
            }
        }

        /// <summary>
        /// Fat value
        /// </summary>
        public float Fat
        {
            set
            {
                fat = value;
                LocalizeInputText();
            }
        }

        /// <summary>
        /// Range value
        /// </summary>
        public float FatRange
        {
            set
            {
                fatRange = value;
                LocalizeInputText();
            }
        }

        #region Unity Button
        /// <summary>
        /// Global input handler
        /// </summary>
        public void OnPointerClick()
        {
            // Editing is cancelled only when the pointer is outside both the field and the numpad,
            // so taps on the field or on numpad keys keep the edit open. The pointer position is
            // mapped into each rect's local space before the containment test.
            Vector3 localMousePosition = numInput.RectTransform.InverseTransformPoint(Input.mousePosition);
            bool inside = numInput.RectTransform.rect.Contains(localMousePosition);

            if (inside)
            {
                return;
            }
            else
            {
                localMousePosition = numpad.RectTransform.InverseTransformPoint(Input.mousePosition);
                inside = numpad.RectTransform.rect.Contains(localMousePosition);

                if (inside)
                {
                    return;
                }
            }

            numInput.CancelInput();
        }

        /// <summary>
        /// Update min/max values
        /// </summary>
        /// <param name="newValue"></param>
        public virtual void UpdateThreshold(ThresholdVO newValue)
        {
            // Only the limits are sent, with null for the value; UpdateValue does the reverse.
            SetInputValues(newValue.Min, newValue.Max, null);
        }

        /// <summary>
        /// Update main value
        /// </summary>
        /// <param name="newValue"></param>
        public virtual void UpdateValue(float newValue)
        {
            SetInputValues(null, null, newValue);
        }

        /// <summary>
        /// Update MeasurementSystem
        /// </summary>
        /// <param name="value"></param>
        public void UpdateMsrmSystem(string value)
        {
            // The old system is kept before it is overwritten, so an override of ToggleInputValues
            // can read both the old and the new system.
            prevMsrmSystem = curMsrmSystem;
            curMsrmSystem = value;
            numInput.MsrmSystem = value;

            // Only the FT_IN type also switches the field's data type when the system changes.
            if (dataType == MeasurementDataType.FT_IN)
            {
                numInput.ToggleMsrmSystemDataType();
            }

            // The field's own current limits and value are re-applied through the virtual toggle,
            // so a subclass can change them for the new system before they are shown.
            ToggleInputValues(numInput.Min, numInput.Max, numInput.Value);

            // Relocalizing is needed because both the title key and the input text key end with
            // the system.
            Localize();
        }

        /// <summary>
        /// Update version
        /// </summary>
        /// <param name="value"></param>
        public virtual void UpdateVersion(string value)
        {
            version = value;

            if (upgradeBtn != null)
            {
                // The upgrade button is visible only for the version string "free"; any other
                // value hides it.
                upgradeBtn.gameObject.SetActive(version == "free");
            }

            Localize();
        }

        /// <summary>
        /// Interactable input instance (For Pro upgrade)
        /// </summary>
        /// <param name="value"></param>
        public void UpdateInputInteractable(bool value)
        {
            numInput.Interactable = value;
        }
        #endregion

        #region Super Methods
        /// <summary>
        /// On controller init
        /// </summary>
        public override void Init()
        {
            base.Init();

            // is not marked as localized because it changes text each time

            // save initial key
            if (helpText != null)
            {
                // These keys are captured before any Localize call replaces the text, because the
                // authored text is the key, not the shown phrase; before Init the keys are still
                // null.
                helpTransKey = helpText.text;
            }

            if (upgradeText != null)
            {
                upgradeTransKey = upgradeText.text;
            }

            if (inputTitle != null)
            {
                inputTitleTransKey = inputTitle.text;
            }

            if (inputText != null)
            {
                inputTextTransKey = inputText.text;
            }

            // add listeners
            if (backBtn != null)
            {
                // Listeners are added on every call, so a repeated Init would register each
                // handler twice.
                backBtn.onClick.AddListener(OnBackBtnClick);
            }

            if (continueBtn != null)
            {
                continueBtn.onClick.AddListener(OnContinueBtnClick);
            }

			if (upgradeBtn != null)
			{
				upgradeBtn.onClick.AddListener(OnUpgradeClick);
			}

            // Starting and ending an edit in the field drive the numpad slide. Every numpad key
            // press goes straight to the field's handler without passing through this view.
            numInput.Init();
            numInput.OnStartEditTF += OnShowAnimNumpad;
            numInput.OnEndEditTF += OnHideAnimNumpad;
            numpad.OnUserInput += numInput.OnNumpadInputHandler;
        }

        /// <summary>
        /// Unity start()
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // This is the resting position that both the hide slide and HideNumpad return to.
            startInputPosition = inputArea.localPosition;
        }

        /// <summary>
        /// Setup localized strings
        /// </summary>
        protected override void SetupLocalization()
        {
            // Only these labels go through the base class's marked localization. The help,
            // upgrade, title and input texts are translated by hand in Localize, because their
            // keys are cached or built from the system and version.
            if (title != null)
            {
                MarkForLocalization(title);
            }

            if (backBtn != null)
            {
                MarkForLocalization(backBtn.GetComponentInChildren<Text>());
            }

            if (continueBtn != null)
            {
                MarkForLocalization(continueBtn.GetComponentInChildren<Text>());
            }

			if (upgradeBtn != null)
			{
				MarkForLocalization(upgradeBtn.GetComponentInChildren<Text>());
			}
        }

        /// <summary>
        /// Set translation
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            // localize cashed tag
            if (helpText != null)
            {
                helpText.text = Localizator.GetByKey(helpTransKey);
            }

            if (upgradeText != null)
            {
                upgradeText.text = Localizator.GetByKey(upgradeTransKey);
            }

            if (inputTitle != null)
            {
                // The lookup key is the cached title key, then "_", then the current system; a
                // cached key k with system s looks up k_s.
                inputTitle.text = Localizator.GetByKey(inputTitleTransKey + "_" + curMsrmSystem);
            }

            LocalizeInputText();

            numInput.Localize();

            // A title or input text whose translation comes back empty is hidden instead of being
            // left blank.
            inputTitle.gameObject.SetActive(inputTitle.text != string.Empty);
            inputText.gameObject.SetActive(inputText.text != string.Empty);
        }
        #endregion

        #region Local Methods
        /// <summary>
        /// make special localization
        /// </summary>
        private void LocalizeInputText()
        {
            if (inputText != null)
            {
                // The key joins the cached key, the system and the version with underscores. If
                // the values it needs are missing, the raw translation stays unformatted.
                inputText.text = Localizator.GetByKey(inputTextTransKey + "_" + curMsrmSystem + "_" + version);

                // The "pro" template is filled with three values only after BMI, fat and fat range
                // have each been set once. Any other version fills just the BMI placeholder; a BMI
                // of 22.46 becomes 22.5 with the F1 pattern.
                if (version == "pro")
                {
                    if (bmi != null && fat != null && fatRange != null)
                    {
                        string strBMI = bmi.Value.ToLocaleString("F1");
                        string strFat = fat.Value.ToLocaleString("F1");
                        string strRange = fatRange.Value.ToLocaleString("F1");
                        inputText.text = string.Format(inputText.text, strBMI, strFat, strRange);
                    }
                }
                else
                {
                    if (bmi != null)
                    {
                        string strBMI = bmi.Value.ToLocaleString("F1");
                        inputText.text = string.Format(inputText.text, strBMI);
                    }
                }
            }
        }

        /// <summary>
        /// Update input min,max,value and localize
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="value"></param>
        protected virtual void SetInputValues(float? min, float? max, float? value)
        {
            // The field is updated silently and then relocalized, so the shown numbers match the
            // new limits and value. The method is virtual so a subclass can alter the values
            // first.
            numInput.SilentUpdate(min, max, value);
            numInput.Localize();
        }

        /// <summary>
        /// toggle system and datatype (lb - kg)
        /// </summary>
        /// <param name="value"></param>
        protected virtual void ToggleInputValues(float min, float max, float value)
        {
            numInput.SilentUpdate(min, max, value);
            numInput.Localize();
        }

        /// <summary>
        /// anim numpad
        /// </summary>
        protected void Update()
        {
            // Escape is handled exactly like the back button, including resetting the numpad.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackBtnClick();
            }

            if (showAnimState)
            {
                // While showing, the target is the resting height raised by exactly the numpad's
                // height.
                float endY = startInputPosition.y + numpad.RectTransform.rect.height;
                // Once the gap is within 0.001 the flag is cleared and sliding stops.
                if (!IsAnimationValid(endY))
                {
                    showAnimState = false;
                    return;
                }

                Animate(endY);
            }
            else if (hideAnimState)
            {
                float endY = startInputPosition.y;
                if (!IsAnimationValid(endY))
                {
                    hideAnimState = false;
                    // Hide is called only when a hide slide finishes, not when a show slide
                    // finishes.
                    Hide();
                    return;
                }

                Animate(endY);
            }
        }

        private bool IsAnimationValid(float endY)
        {
            // This compares the area's rect y, not its local position, against the target.
            return (Mathf.Abs(inputArea.rect.y - endY) > 0.001f);
        }

        private void Animate(float endY)
        {
            Vector3 current = inputArea.localPosition;
            // Each frame moves deltaTime × 15 of the remaining distance, which eases out. At 60
            // frames per second that is about 0.25, so a slide from y 0 toward 400 reaches about
            // 100, then 175.
            Vector3 output = Vector3.Lerp(current, new Vector3(current.x, endY, current.z), Time.deltaTime * 15.0f);
            inputArea.localPosition = output;
        }

        private void HideNumpad()
        {
            // The area snaps back without animating, so leaving through back or continue does not
            // leave it raised.
            inputArea.localPosition = startInputPosition;
            numInput.CancelInput();
        }

        private void OnShowAnimNumpad()
        {
            // Setting one flag clears the other, so a show that interrupts a hide, or the reverse,
            // just retargets the slide from wherever the area is.
            showAnimState = true;
            hideAnimState = false;
        }

        private void OnHideAnimNumpad()
        {
            showAnimState = false;
            hideAnimState = true;
        }

        /// <summary>
        /// Open help phrase
        /// </summary>
        public void OnHelpClick()
        {
            dispatcher.Dispatch(ON_HELP_BTN_CLICK_EVENT);
        }

        /// <summary>
        /// Show Upgrade view
        /// </summary>
        public void OnUpgradeClick()
        {
            dispatcher.Dispatch(ON_UPGRADE_BTN_CLICK_EVENT);
        }

        /// <summary>
        /// click method back button
        /// </summary>
        private void OnBackBtnClick()
        {
            // The numpad is reset before the event is dispatched.
            HideNumpad();
            dispatcher.Dispatch(ON_BACK_BTN_CLICK_EVENT);
        }

        /// <summary>
        /// click method continue button
        /// </summary>
        private void OnContinueBtnClick()
        {
            HideNumpad();
            dispatcher.Dispatch(ON_CONTINUE_BTN_CLICK_EVENT);
        }
        #endregion

        #region Fields
        [Header("Texts")]
        [SerializeField]
        private Text title;
        [SerializeField]
        private Text inputTitle;
        [SerializeField]
        private Text inputText;
        [SerializeField]
        private TextMeshProUGUI upgradeText;
        [SerializeField]
        private TextMeshProUGUI helpText;

        [Header("Inputs")]
        [SerializeField]
        protected RectTransform inputArea;
        [SerializeField]
        protected CombineNumInputView numInput;
        [SerializeField]
        protected NumpadView numpad;

        [Header("Controls")]
        [SerializeField]
        private Button backBtn;
        [SerializeField]
        private Button continueBtn;
        [SerializeField]
        private Button upgradeBtn;

        /// <summary>
        /// These hold the translation keys cached by Init from the authored text.
        /// </summary>
        private string helpTransKey;
        private string upgradeTransKey;

        private string inputTitleTransKey;
        private string inputTextTransKey;

        private MeasurementDataType dataType;

        /// <summary>
        /// prevMsrmSystem holds the system that was in force before the last UpdateMsrmSystem call.
        /// These strings stay null until their update methods run.
        /// </summary>
        protected string prevMsrmSystem;
        protected string curMsrmSystem;
        protected string version;

        // anim
        private Vector3 startInputPosition;
        private bool showAnimState = false;
        private bool hideAnimState = false;

        // bmi fat text
        private float? bmi, fat, fatRange;
        #endregion Fields
    }
}
