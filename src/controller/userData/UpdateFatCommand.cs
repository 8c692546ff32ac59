/*
 * Estimates body fat percentage by averaging two formulas, derives an uncertainty range from their
 * disagreement, and works out the fat mass to lose to reach a sex-specific target. Execute copies
 * the model into private fields that every helper reads, so those fields must be filled first. The
 * fat value is stored back into the model, and fat, range and threshold are dispatched in that
 * order.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using UnityEngine;
using calrabex.service;
using calrabex.vo;

namespace calrabex.controller.userData
{
    public class UpdateFatCommand : EventCommand
    {
        private string sex;
        private float height;
        private float weight;
        private float waist;
        private float neck;
        private float hip;

        #region [Inject]

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        #endregion


        public override void Execute()
        {
            sex = UserDataModel.Sex;
            height = UserDataModel.Height;
            weight = UserDataModel.Weight;
            waist = UserDataModel.Waist;
            neck = UserDataModel.Neck;
            hip = UserDataModel.Hip;

            // Every measurement must be non-zero; until then nothing is computed, stored or
            // dispatched.
            if (height != 0 && weight != 0 && waist != 0 && neck != 0 && hip != 0)
            {
                float fat;
                float range;
                CalculateFat(out fat, out range);

                ThresholdVO threshold;
                CalculateFatThreshold(out threshold, fat);

                UserDataModel.Fat = fat;
                dispatcher.Dispatch(Events.FAT_UPDATED, fat);
                dispatcher.Dispatch(Events.FAT_RANGE_UPDATED, range);
                dispatcher.Dispatch(Events.FAT_THRESHOLD_UPDATED, threshold);
            }
        }

        private void CalculateFat(out float fat, out float range)
        {
            float formulaCBody;
            float formulaSiri;
            // Any sex other than "m" uses the second set of constants, which also brings the hip
            // into the log term.
            if (sex == "m")
            {
                formulaCBody = 495f / (1.0324f - 0.19077f * Mathf.Log10(waist - neck) + 0.15456f * Mathf.Log10(height)) - 450f;
                formulaSiri = (74.11f * waist - 4464f) / weight - 8.2f;
            }
            else
            {
                formulaCBody = 495f / (1.29579f - 0.35004f * Mathf.Log10(waist + hip - neck) + 0.221f * Mathf.Log10(height)) - 450f;
                formulaSiri = (74.11f * waist - 3482f) / weight - 8.2f;
            }

            fat = (formulaCBody + formulaSiri) / 2f;
            // Since fat is the mean, this equals 0.6 times the gap between the estimates: 20 and
            // 24 give fat 22 and range 2.4.
            range = Mathf.Abs(formulaSiri - fat) * 1.2f;
        }

        private void CalculateFatThreshold(out ThresholdVO threshold, float fat)
        {
            // The target is 8 percent for "m" and 16 percent otherwise; Min and Default stay 0.
            if (sex == "m")
            {
                threshold = new ThresholdVO
                {
                    Min = 0f,
                    Max = GetFatWeightBy(8f, fat),
                    Default = 0f
                };
            }
            else
            {
                threshold = new ThresholdVO
                {
                    Min = 0f,
                    Max = GetFatWeightBy(16f, fat),
                    Default = 0f
                };
            }
        }

        /// <summary>
        /// Removes fat mass and body weight in equal 0.1 steps until the fat percentage falls below
        /// the target, then returns the fat mass removed. At weight 100 and 20 percent with target
        /// 8, removing 13.0 leaves 7/87 ≈ 8.05 percent and removing 13.1 leaves 6.9/86.9 ≈ 7.94
        /// percent, so about 13.1 is returned. A start already below the target skips the loop and
        /// returns 0.
        /// </summary>
        float GetFatWeightBy(float newProcent, float curProcent)
        {
            float curFat = curProcent / 100f * weight;
            float delta = 0.1f;

            float weightScore = 0;
            float newWightProcent = curProcent;

            float newWeightFat = curFat;

            while (newWightProcent >= newProcent)
            {
                float newWeight = weight - weightScore;
                newWeightFat = curFat - weightScore;
                newWightProcent = (newWeightFat) / newWeight * 100f;

                weightScore += delta;
            }
            return curFat - newWeightFat;
        }
    }
}
