/*
 * Fetches the neck range from statistics by sex, height, weight and waist. It publishes the range
 * with NECK_THRESHOLD_UPDATED, then sends its default through UPDATE_NECK.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;
using calrabex.helper;
using calrabex.vo;

namespace calrabex.controller.userData
{
    public class UpdateNeckThresholdsCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateNeckThresholdsCommand::Execute");

            try
            {
                ThresholdVO threshold = StatisticsDataModel.GetNeckThresold(UserDataModel.Sex, UserDataModel.Height, UserDataModel.Weight, UserDataModel.Waist);
                dispatcher.Dispatch(Events.NECK_THRESHOLD_UPDATED, threshold);
                dispatcher.Dispatch(Events.UPDATE_NECK, threshold.Default);
            }
            catch (IndexOutOfRangeException)
            {
                // The lookup's IndexOutOfRangeException is logged as a warning and nothing is
                // dispatched, so the neck value in the model stays as it was.
                Debug.LogWarning("UpdateNeckThresholdsCommand::Execute no data in StatisticsDataModel");
            }
        }
    }
}
