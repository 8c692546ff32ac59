/*
 * Neck measurement screen that is visible only in the NECK state. It re-dispatches every change of
 * its number input as UPDATED_EVENT for its mediator, and makes the input interactive only for the
 * "pro" version.
 */
namespace calrabex.view.ui.screens {
  using UnityEngine;
  using strange.extensions.dispatcher.eventdispatcher.api;
  /**
   * View class for neck input screen
   */

  public class NeckInputView : InputBaseScreenView {
    public const string UPDATED_EVENT = "updated_event";

    public override void Init() {
      base.Init();
      numInput.OnValueChanged += OnNeckUpdated;
    }

    public void OnStateChanged( GameStates newStates ) {
      switch (newStates) {
        case GameStates.NECK:
          Show();
          break;
       default:
          Hide();
          break;
      }
    }

    public override void UpdateVersion(string value) {
      base.UpdateVersion(value);
      // The comparison is exact and case-sensitive, so any other version string, "Pro" included,
      // leaves the input non-interactive.
      UpdateInputInteractable(value == "pro");
    }

    private void OnNeckUpdated(float value) {
      Debug.Log("NeckInputView::OnNeckUpdated " + value);
      dispatcher.Dispatch(UPDATED_EVENT, value);       

    }
  }

}
