/*
 * Female body-fat breakpoints for the inherited gradient: solid blue up to 24, then blending
 * through green and yellow to orange at 39, and red from 39 upward.
 */
using UnityEngine;
using System.Collections.Generic;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Grandient for female
    /// </summary>
    public class FatFemailColorStrategy : DefaultColorStrategy
    {
        public FatFemailColorStrategy()
        {
            map = new Dictionary<float, Color>();
            map.Add(0f, Color.blue);
            map.Add(24f, Color.blue);

            map.Add(28f, Color.green);
            map.Add(33f, Color.yellow);

            map.Add(39f, new Color(1f, 0.65f, 0f));
            map.Add(float.MaxValue, Color.red);
        }
    }
}
