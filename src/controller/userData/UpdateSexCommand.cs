/*
 * Changes the user's sex and restarts the measurements. A new value wipes height, weight, waist,
 * neck, hip and fat to zero, announces SEX_UPDATED and requests fresh height thresholds.
 * Re-sending the current sex does nothing.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;

namespace calrabex.controller.userData
{
    public class UpdateSexCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateSexCommand::Execute");

            string newSex = evt.data.ToString();

            if (UserDataModel.Sex == newSex)
            {
                return;
            }

            UserDataModel.Sex = newSex;
            Reset();

            dispatcher.Dispatch(Events.SEX_UPDATED, newSex);
            dispatcher.Dispatch(Events.UPDATE_HEIGHT_THRESHOLD);
        }

        /// <summary>
        /// Zero marks a value as not entered; the BMI and fat commands compute nothing while any
        /// input they need is zero.
        /// </summary>
        private void Reset()
        {
            UserDataModel.Height = 0f;
            UserDataModel.Weight = 0f;
            UserDataModel.Waist = 0f;
            UserDataModel.Neck = 0f;
            UserDataModel.Hip = 0f;
            UserDataModel.Fat = 0f;
        }
    }
}
