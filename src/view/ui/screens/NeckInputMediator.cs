/*
 * Connects the neck input screen to the app-wide dispatcher. Values the view reports go out as
 * UPDATE_NECK. State, neck threshold, neck, BMI, fat and fat range events come back in, are cast
 * from their payloads and are pushed into the view. All listeners are added in OnRegister before
 * the base registration runs.
 */
namespace calrabex.view.ui.screens {
  using controller;
  using strange.extensions.dispatcher.eventdispatcher.api;
  /**
   * Mediator class for neck input screen
   */
  public class NeckInputMediator : InputBaseScreenMediator{

    [Inject]
    public NeckInputView View { get; set;}

    public override void OnRegister()  {
      // baseView is assigned before base.OnRegister() runs, so the base code already sees this
      // view when it registers.
      baseView = View;
      View.dispatcher.AddListener(NeckInputView.UPDATED_EVENT, OnUpdateValue);
      dispatcher.AddListener( Events.STATE_UPDATED, OnStateChanged);
      dispatcher.AddListener( Events.NECK_THRESHOLD_UPDATED, OnUpdateNeckThreshold);
      dispatcher.AddListener( Events.NECK_UPDATED, OnNeckUpdated);

      dispatcher.AddListener(Events.BMI_UPDATED, OnBMIUpdated);
      dispatcher.AddListener(Events.FAT_UPDATED, OnFatUpdated);
      dispatcher.AddListener(Events.FAT_RANGE_UPDATED, OnFatRangeUpdated);
      base.OnRegister();
    }

    private void OnUpdateValue(IEvent evt) {
      // evt.data is forwarded unchanged: it is the float the view dispatched with its
      // UPDATED_EVENT.
      dispatcher.Dispatch(Events.UPDATE_NECK, evt.data);
    }

    private void OnStateChanged(IEvent evt) {
      View.OnStateChanged((GameStates)evt.data);
    }

    private void OnUpdateNeckThreshold(IEvent evt) {
      // The payload must be a ThresholdVO; any other object type makes the cast throw
      // InvalidCastException.
      View.UpdateThreshold((vo.ThresholdVO)evt.data);
    }

    private void OnNeckUpdated(IEvent evt) {
      // Unboxing needs a boxed float exactly; an int or double payload throws
      // InvalidCastException, and so does a null one.
      View.UpdateValue((float)evt.data);

    }
    private void OnBMIUpdated(IEvent evt) {
      View.BMI = (float)evt.data;
    }
    private void OnFatUpdated(IEvent evt) {
      View.Fat = (float)evt.data;
    }
    private void OnFatRangeUpdated(IEvent evt) {
      View.FatRange = (float)evt.data;
    }

  }

}
