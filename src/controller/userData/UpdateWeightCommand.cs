/*
 * Stores a new weight when it differs and requests BMI and fat recalculation. It sends the value
 * as both the current and the possible weight, then requests a new waist range, whose statistics
 * lookup depends on weight.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateWeightCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float newData = (float)evt.data;
            if (UserDataModel.Weight == newData)
            {
                return;
            }

            // Set before any dispatch, so every requested recalculation reads the new weight.
            UserDataModel.Weight = newData;

            dispatcher.Dispatch(Events.UPDATE_BMI);
            dispatcher.Dispatch(Events.UPDATE_FAT);
            dispatcher.Dispatch(Events.WEIGHT_UPDATED, newData);
            dispatcher.Dispatch(Events.POSSIBLE_WEIGHT_UPDATED, newData);
            dispatcher.Dispatch(Events.UPDATE_WAIST_THRESHOLD);
        }
    }
}
