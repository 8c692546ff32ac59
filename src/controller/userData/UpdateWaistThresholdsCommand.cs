/*
 * Fetches the waist range from statistics by sex, height and weight. It publishes the range, then
 * sends its default through UPDATE_WAIST. Unlike the neck and hip lookups, this one does not take
 * the waist itself.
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
    public class UpdateWaistThresholdsCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateWaistThresholdsCommand::Execute");

            try
            {
                ThresholdVO threshold = StatisticsDataModel.GetWaistThresold(UserDataModel.Sex, UserDataModel.Height, UserDataModel.Weight);
                dispatcher.Dispatch(Events.WAIST_THRESHOLD_UPDATED, threshold);
                dispatcher.Dispatch(Events.UPDATE_WAIST, threshold.Default);
            }
            catch (IndexOutOfRangeException)
            {
                // The lookup's IndexOutOfRangeException is logged as a warning, and neither the
                // range nor a waist value is dispatched.
                Debug.LogWarning("UpdateWaistThresholdsCommand::Execute no data in StatisticsDataModel");
            }
        }
    }
}
