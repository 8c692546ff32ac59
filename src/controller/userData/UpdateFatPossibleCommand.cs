/*
 * Projects the user's figures after losing the fat mass carried in the event: the new weight, fat
 * percentage, BMI, and a waist derived from the fat estimate. The projection treats every unit
 * lost as fat, so weight and fat mass drop by the same amount. Neck and hip come from statistics
 * lookups on the projected values. Each lookup is guarded separately, so a missing entry for one
 * does not block the other.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using UnityEngine;
using calrabex.vo;

namespace calrabex.controller.userData
{
    public class UpdateFatPossibleCommand : EventCommand
    {

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsModel { get; set; }

        #endregion


        public override void Execute()
        {
            float fatToLose = (float)evt.data;
            string sex = UserDataModel.Sex;
            float height = UserDataModel.Height;
            float maxWeight = UserDataModel.Weight;
            float maxFat = UserDataModel.Fat;

            // For example, weight 100 at 20 percent fat, losing 13.1, gives weight 86.9 and fat
            // mass 20 → 6.9, which is 6.9 / 86.9 ≈ 7.94 percent.
            float minWeight = maxWeight - fatToLose;
            float maxFatMass = maxFat * maxWeight / 100f;
            float minFatMass = maxFatMass - fatToLose;

            float possibleHealthFat = minFatMass / minWeight * 100f;

            float possibleBMI = minWeight / Mathf.Pow(height / 100f, 2f);

            float possibleWaist;
            if (sex == "m")
            {
                // Solves the Siri formula from UpdateFatCommand for waist at the new weight.
                possibleWaist = ((possibleHealthFat + 8.2f) * minWeight + 4464f) / 74.11f;
                // The waist above uses the unsnapped percentage. Only the dispatched fat value
                // snaps to the 8 percent target when within 0.175, so 7.94 becomes 8.
                possibleHealthFat = Mathf.Abs(possibleHealthFat - 8f) < 0.175f ? 8f : possibleHealthFat;
            }
            else
            {
                // Any sex other than "m" uses these constants and snaps toward 16 percent instead.
                possibleWaist = ((possibleHealthFat + 8.2f) * minWeight + 3482f) / 74.11f;
                possibleHealthFat = Mathf.Abs(possibleHealthFat - 16f) < 0.175f ? 16f : possibleHealthFat;
            }

            dispatcher.Dispatch(Events.POSSIBLE_BMI_UPDATED, possibleBMI);
            dispatcher.Dispatch(Events.POSSIBLE_FAT_UPDATED, possibleHealthFat);
            dispatcher.Dispatch(Events.POSSIBLE_WEIGHT_UPDATED, minWeight);
            dispatcher.Dispatch(Events.POSSIBLE_WAIST_UPDATED, possibleWaist);

            try
            {
                // Only the Default of each looked-up threshold is sent as the possible value.
                ThresholdVO possibleNeckThreshold = StatisticsModel.GetNeckThresold(sex, height, minWeight, possibleWaist);
                dispatcher.Dispatch(Events.POSSIBLE_NECK_UPDATED, possibleNeckThreshold.Default);
            }
            catch (IndexOutOfRangeException)
            {
                Debug.LogWarning("UpdateFatPossibleCommand::Execute no data in StatisticsDataModel");
            }

            try
            {
                ThresholdVO possibleHipThreshold = StatisticsModel.GetHipThresold(sex, height, minWeight, possibleWaist);
                dispatcher.Dispatch(Events.POSSIBLE_HIP_UPDATED, possibleHipThreshold.Default);
            }
            catch (IndexOutOfRangeException)
            {
                Debug.LogWarning("UpdateFatPossibleCommand::Execute no data in StatisticsDataModel");
            }
        }
    }
}
