/*
 * Publishes the height range for the current sex, then pushes its default as the new height
 * through UPDATE_HEIGHT. The ranges are fixed constants here, not statistics lookups.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;
using calrabex.service;
using calrabex.vo;
using calrabex.helper;

namespace calrabex.controller.userData
{
    public class UpdateHeightThresholdsCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateHeightThresholdsCommand::Execute");

            ThresholdVO threshold = GetDefaultThreshold();
            // The range is dispatched before the default value taken from it.
            dispatcher.Dispatch(Events.HEIGHT_THRESHOLD_UPDATED, threshold);
            dispatcher.Dispatch(Events.UPDATE_HEIGHT, threshold.Default);
        }



        private ThresholdVO GetDefaultThreshold()
        {
            ThresholdVO threshold;
            // "m" gets 160 to 200 with default 178; any other value, including an unset sex, gets
            // 150 to 190 with default 164.
            if (UserDataModel.Sex == "m")
            {
                threshold = new ThresholdVO
                {
                    Min = 160,
                    Max = 200,
                    Default = 178
                };
            }
            else
            {
                threshold = new ThresholdVO
                {
                    Min = 150,
                    Max = 190,
                    Default = 164
                };
            }
            return threshold;
        }
    }
}
