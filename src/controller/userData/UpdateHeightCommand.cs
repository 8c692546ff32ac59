/*
 * Stores a new height from the event payload, but only if it differs from the model. It then
 * requests BMI and fat recalculation, announces HEIGHT_UPDATED and requests a new weight
 * threshold.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateHeightCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float newData = (float)evt.data;
            if (UserDataModel.Height == newData)
            {
                return;
            }

            // Written before any dispatch, so every handler sees the new height.
            UserDataModel.Height = newData;

            dispatcher.Dispatch(Events.UPDATE_BMI);
            dispatcher.Dispatch(Events.UPDATE_FAT);
            dispatcher.Dispatch(Events.HEIGHT_UPDATED, newData);
            dispatcher.Dispatch(Events.UPDATE_WEIGHT_THRESHOLD);
        }
    }
}
