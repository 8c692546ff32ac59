/*
 * Mirrors the hip command for the neck. An unchanged value is ignored; otherwise the model is
 * updated, fat recalculation is requested, and the value goes out as both NECK_UPDATED and
 * POSSIBLE_NECK_UPDATED.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateNeckCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float newValue = (float)evt.data;
            if (UserDataModel.Neck == newValue)
            {
                return;
            }

            UserDataModel.Neck = newValue;

            dispatcher.Dispatch(Events.UPDATE_FAT);
            dispatcher.Dispatch(Events.NECK_UPDATED, newValue);
            dispatcher.Dispatch(Events.POSSIBLE_NECK_UPDATED, newValue);
        }
    }
}
