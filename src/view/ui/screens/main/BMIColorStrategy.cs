/*
 * Sets BMI breakpoints for the inherited gradient lookup, which blends between adjacent keys. A
 * BMI of 40 or more gets the float.MaxValue color directly, so the 40 color appears only as the
 * top end of the 35 to 40 blend.
 */
using UnityEngine;
using System.Collections.Generic;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Gradient color strategy for BMI
    /// </summary>
    public class BMIColorStrategy : DefaultColorStrategy
    {
        public BMIColorStrategy()
        {
            map = new Dictionary<float, Color>();
            map.Add(0f, new Color(0f, 0f, 0f));
            map.Add(16f, new Color(0.110f, 0.271f, 0.529f));

            map.Add(17f, new Color(0.235f, 0.471f, 0.847f));
            map.Add(18.5f, new Color(0.322f, 0.643f, 0.937f));

            map.Add(25f, new Color(0.427f, 0.667f, 0.325f));

            map.Add(30f, new Color(0.960f, 0.752f, 0.035f));
            map.Add(35f, new Color(0.906f, 0.584f, 0.251f));

            map.Add(40f, new Color(0.8f, 0.016f, 0.016f));
            map.Add(float.MaxValue, new Color(0.867f, 0.498f, 0.424f));
        }
    }
}
