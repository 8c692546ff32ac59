/*
 * Maps a value to a color by blending the two map keys that bracket it; subclasses replace the map
 * with their own ascending breakpoints.
 */
using UnityEngine;
using System.Collections.Generic;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Gradient color strategy
    /// </summary>
    public class DefaultColorStrategy : IColorStrategy
    {
        protected Dictionary<float, Color> map { get; set; }

        public DefaultColorStrategy()
        {
            map = new Dictionary<float, Color>();
            map.Add(float.MinValue, Color.black);
            map.Add(float.MaxValue, Color.black);
        }

        /// <summary>
        /// Get color by value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual Color GetColor(float value)
        {
            float min = 0f;
            float max = 0f;

            // This relies on the map enumerating keys in their ascending insertion order; min ends
            // as the last key not above the value, and max as the first key above it.
            foreach (var pair in map)
            {
                if (value >= pair.Key)
                {
                    min = pair.Key;
                }
                else
                {
                    max = pair.Key;
                    break;
                }
            }

            // Above the last real breakpoint there is no blend, and the top color is returned as
            // is.
            if (max == float.MaxValue)
            {
                return map[max];
            }

            // With keys 18.5 and 25, a value of 21.75 gives k = 3.25 / 6.5 = 0.5, the midpoint
            // color.
            float k = (value - min) / (max - min);
            Color startColor = map[min];
            Color endColor = map[max];
            return Color.Lerp(startColor, endColor, k);
        }
    }
}
