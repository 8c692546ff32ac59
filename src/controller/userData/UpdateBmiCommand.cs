/*
 * Computes body mass index from the user model and dispatches it as BMI_UPDATED. It skips silently
 * while height or weight is still zero.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using UnityEngine;

namespace calrabex.controller.userData
{
    public class UpdateBmiCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            float height = UserDataModel.Height;
            float weight = UserDataModel.Weight;

            if (height != 0 && weight != 0)
            {
                // Height is divided by 100 before squaring, so height 180 and weight 81 give 81 /
                // 1.8² = 25.
                float bmi = weight / Mathf.Pow(height / 100f, 2f);
                dispatcher.Dispatch(Events.BMI_UPDATED, bmi);
            }
        }
    }
}
