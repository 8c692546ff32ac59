/*
 * Male body-fat breakpoints for the inherited gradient: solid blue up to 11, then blending through
 * green and yellow to orange at 25, and red from 25 upward.
 */
using UnityEngine;
using System.Collections.Generic;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Grandient for male
    /// </summary>
    public class FatMailColorStrategy : DefaultColorStrategy
    {
        public FatMailColorStrategy()
        {
            map = new Dictionary<float, Color>();
            map.Add(0f, Color.blue);
            map.Add(11f, Color.blue);

            map.Add(16f, Color.green);
            map.Add(20f, Color.yellow);

            map.Add(25f, new Color(1f, 0.65f, 0f));
            map.Add(float.MaxValue, Color.red);
        }
    }
}
