/*
 * Connects a two-toggle choice screen to a dispatcher. Init subscribes to the male toggle and the
 * continue button. Each male-toggle change dispatches UPDATED_EVENT with "m" when on or "w" when
 * off. UpdateToggleState applies a code without dispatching.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.api;

namespace calrabex.view.ui.screens {
    /// <summary>
    /// Sex input view.
    /// </summary>
    public partial class SexInputView : BaseUIView {
        [Header("Texts")]
        [SerializeField] private Text title;
        [SerializeField] private Text inputTitle;
        [SerializeField] private Text page;

        [Header("Inputs")]
        [SerializeField] private Toggle maleToggle;
        [SerializeField] private Toggle femaleToggle;

        [Header("Controls")]
        [SerializeField] private Button continueBtn;

        #region Public members
        /// <summary>
        /// Init this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Only the male toggle has a listener, so the female choice is reported through its
            // off state.
            maleToggle.onValueChanged.AddListener(OnMaleToggle);
            continueBtn.onClick.AddListener(OnContinueBtnClick);
        }
        #endregion
        #region Protected members

        protected override void SetupLocalization() {
            MarkForLocalization(title);
            MarkForLocalization(inputTitle);
            // Button and toggle captions are the first Text found among their children.
            MarkForLocalization(continueBtn.GetComponentInChildren<Text>());
            MarkForLocalization(maleToggle.GetComponentInChildren<Text>());
            MarkForLocalization(femaleToggle.GetComponentInChildren<Text>());
        }

        private void UpdateToggleState(string sex) {
            // Detaching first keeps the programmatic isOn change from dispatching UPDATED_EVENT
            // back out.
            maleToggle.onValueChanged.RemoveListener(OnMaleToggle);

            // Codes other than "m" or "w", or a toggle that is already on, leave the state
            // unchanged.
            if (sex == "m" && !maleToggle.isOn) {
                maleToggle.isOn = true;
            } else if (sex == "w" && !femaleToggle.isOn) {
                femaleToggle.isOn = true;
            }

            maleToggle.onValueChanged.AddListener(OnMaleToggle);
        }

        #endregion
        #region Private

        private void OnMaleToggle(bool value) {
            if (value) {
                // For example, switching male on sends "m" and switching it off sends "w".
                dispatcher.Dispatch(UPDATED_EVENT, "m");
            } else {
                dispatcher.Dispatch(UPDATED_EVENT, "w");
            }
        }

        private void OnContinueBtnClick() {
            dispatcher.Dispatch(ON_CONTINUE_BTN_CLICK_EVENT);
        }

        #endregion
    }
}
