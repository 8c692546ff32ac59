/*
 * Stores a new waist when it differs, requests fat recalculation, and sends the value as both the
 * current and the possible waist. It then requests new neck and hip ranges, since both statistics
 * lookups take the waist as input.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateWaistCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float newValue = (float)evt.data;
            if (UserDataModel.Waist == newValue)
            {
                return;
            }

            UserDataModel.Waist = newValue;

            dispatcher.Dispatch(Events.UPDATE_FAT);
            dispatcher.Dispatch(Events.WAIST_UPDATED, newValue);
            dispatcher.Dispatch(Events.POSSIBLE_WAIST_UPDATED, newValue);
            dispatcher.Dispatch(Events.UPDATE_NECK_THRESHOLD);
            dispatcher.Dispatch(Events.UPDATE_HIP_THRESHOLD);
        }
    }
}
