/*
 * Connects the sex selection screen to the dispatcher. The view's value and continue-button events
 * are re-sent as UPDATE_SEX and CONTINUE_INPUT, and STATE_UPDATED and SEX_UPDATED are passed back
 * into the view.
 */
namespace calrabex.view.ui.screens {
  using controller;
  using strange.extensions.dispatcher.eventdispatcher.api;
  /**
   * Mediator class for sex input screen
   */
  public class SexInputMediator : BaseUIMediator {

    [Inject]
    public SexInputView View { get; set;}


    public override void OnRegister() {
      baseView = View;
      View.dispatcher.AddListener(SexInputView.UPDATED_EVENT, OnUpdateValue);
      View.dispatcher.AddListener(SexInputView.ON_CONTINUE_BTN_CLICK_EVENT, OnClickContinueBtn);
      dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
      dispatcher.AddListener(Events.SEX_UPDATED, OnSexChanged);
      base.OnRegister();
    }


    private void OnUpdateValue(IEvent evt) {
      dispatcher.Dispatch(Events.UPDATE_SEX, evt.data);
    }

    private void OnClickContinueBtn( IEvent evt ) {
      // Dispatched without a payload; whatever data the view's event carried is dropped.
      dispatcher.Dispatch(Events.CONTINUE_INPUT);
    }

    private void OnStateChanged( IEvent evt ) {
      View.OnStateChanged((GameStates)evt.data);
    }

    private void OnSexChanged(IEvent evt) {
      // The payload must be a string or null; any other type makes the cast throw
      // InvalidCastException.
      View.UpdateSex((string)evt.data);

    }

  }

}
