/*
 * Sex selection screen that is shown only in the SEX state. Incoming sex values are applied
 * through UpdateToggleState, and the event names it defines are the ones SexInputMediator listens
 * for on this view's dispatcher.
 */
namespace calrabex.view.ui.screens {
  using strange.extensions.dispatcher.eventdispatcher.api;
  /**
   * View class for sex input screen
   */

  public partial class SexInputView : BaseUIView {
    /// <summary>
    /// Same text as NeckInputView.UPDATED_EVENT; the two do not collide because each mediator
    /// listens on its own view's dispatcher.
    /// </summary>
    public const string UPDATED_EVENT = "updated_event";
    public const string ON_CONTINUE_BTN_CLICK_EVENT = "on_continue_btn_click_event";

    public void OnStateChanged( GameStates newStates ) {
      switch (newStates) {
        case GameStates.SEX:
          Show();
          break;
        default:
          Hide();
          break;
      }
    }

    public void UpdateSex(string value) {
      UpdateToggleState(value);
    }
  }

}
