/*
 * Fetches the weight range from statistics using only sex and height. It publishes the range with
 * WEIGHT_THRESHOLD_UPDATED, then sends its default through UPDATE_WEIGHT.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;
using calrabex.model;
using calrabex.vo;

namespace calrabex.controller.userData
{
    public class UpdateWeightThresholdsCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateWeightThresholdsCommand::Execute");

            try
            {
                ThresholdVO threshold = StatisticsDataModel.GetWeightThresold(UserDataModel.Sex, UserDataModel.Height);
                dispatcher.Dispatch(Events.WEIGHT_THRESHOLD_UPDATED, threshold);
                dispatcher.Dispatch(Events.UPDATE_WEIGHT, threshold.Default);
            }
            catch (IndexOutOfRangeException)
            {
                // An IndexOutOfRangeException from the lookup is caught and logged as a warning.
                // No weight value is pushed, so the model is left unchanged.
                Debug.LogWarning("UpdateWeightThresholdsCommand::Execute no data in StatisticsDataModel");
            }
        }
    }
}
