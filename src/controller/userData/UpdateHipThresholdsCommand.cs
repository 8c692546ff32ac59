/*
 * Looks up the hip range from statistics for the user's sex, height, weight and waist and
 * publishes it. It then pushes that range's default through UPDATE_HIP.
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
    public class UpdateHipThresholdsCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateHipThresholdsCommand::Execute");

            try
            {
                ThresholdVO threshold = StatisticsDataModel.GetHipThresold(UserDataModel.Sex, UserDataModel.Height, UserDataModel.Weight, UserDataModel.Waist);
                dispatcher.Dispatch(Events.HIP_THRESHOLD_UPDATED, threshold);
                dispatcher.Dispatch(Events.UPDATE_HIP, threshold.Default);
            }
            catch (IndexOutOfRangeException ex)
            {
                // On IndexOutOfRangeException, neither the range nor a default is sent. Unlike the
                // neck and waist variants, this one also logs the exception itself.
                Debug.Log("UpdateHipThresholdsCommand::Execute no data in StatisticsDataModel");
                Debug.LogException(ex);
            }
        }
    }
}
