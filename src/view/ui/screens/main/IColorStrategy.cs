using UnityEngine;

namespace calrabex.view.ui.screens.main
{
    /// <summary>
    /// Color for a value
    /// </summary>
    public interface IColorStrategy
    {
        Color GetColor(float value);
    }
}
