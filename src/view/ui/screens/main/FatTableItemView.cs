using TMPro;
using UnityEngine;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Table item of the fat share and its range, for future features and pro-free content
    /// </summary>
    public class FatTableItemView : TableItemView
    {
        /// <summary> Really present fat </summary>
        public virtual float Range
        {
            get { return rangeRaw; }

            set
            {
                rangeRaw = value;
                // Setting the real range also resets the draggable range to match, so
                // RangePossible must be set after Range.
                RangePossible = value;
                Localize();
            }
        }

        /// <summary> Draggable fat </summary>
        public float RangePossible
        {
            get { return rangePosRaw; }

            set
            {
                rangePosRaw = value;
                Localize();
            }
        }

        /// <summary>
        /// Switch component to Pro mode
        /// </summary>
        /// <param name="flag"></param>
        public virtual void SwitchToPro(bool flag)
        {
            if (valueTF != null)
            {
                valueTF.gameObject.SetActive(!flag);
            }

            if (valuePosTF != null)
            {
                valuePosTF.gameObject.SetActive(!flag);
            }
        }

        protected override string GetValueStr(float value)
        {
            // A value equal to the current Value shows the real range; any other value is taken as
            // a dragged one and shows the possible range.
            var rangeValue = value == Value ? Range : RangePossible;
            return string.Format(msrmTransFormat, ValueToString(value), ValueToString(rangeValue));
        }

        private float rangeRaw;
        private float rangePosRaw;
    }
}
