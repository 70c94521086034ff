/*
 * Names the seven color channels: red, green, blue, alpha, hue, saturation, value.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.ColorPicker
{
    public enum ColorValues
    {
        R,G,B,A, Hue, Saturation, Value
    }
}
