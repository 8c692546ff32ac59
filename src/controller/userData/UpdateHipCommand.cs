/*
 * Stores a new hip measurement when it differs from the model and requests fat recalculation. It
 * sends the value both as the current hip and as the possible hip, so the projected hip starts out
 * equal to the measured one.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateHipCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float newValue = (float)evt.data;
            if (UserDataModel.Hip == newValue)
            {
                return;
            }

            UserDataModel.Hip = newValue;

            dispatcher.Dispatch(Events.UPDATE_FAT);
            dispatcher.Dispatch(Events.HIP_UPDATED, newValue);
            dispatcher.Dispatch(Events.POSSIBLE_HIP_UPDATED, newValue);
        }
    }
}
