/*
 * Picks a dark or light text color for a hex background color, and returns "#000" for empty,
 * wrongly sized or non-hex input.
 */
using System.Globalization;

namespace ValreFen.Components.Helper;

public static class ContrastColorHelper
{
    public static string GetContrastColor(string hexColor)
    {
        if (string.IsNullOrEmpty(hexColor)) return "#000";
        hexColor = hexColor.TrimStart('#');
        // Three-digit shorthand is widened by doubling each digit, so "abc" becomes "aabbcc".
        if (hexColor.Length == 3)
            hexColor = string.Concat(hexColor.Select(c => $"{c}{c}"));
        if (hexColor.Length != 6) return "#000";

        try
        {
            var r = int.Parse(hexColor.Substring(0, 2), NumberStyles.HexNumber);
            var g = int.Parse(hexColor.Substring(2, 2), NumberStyles.HexNumber);
            var b = int.Parse(hexColor.Substring(4, 2), NumberStyles.HexNumber);
            // Weighted sum with integer division: for "ff0000", 255*299/1000 = 76, which is not
            // above 128, so "#fff" is returned.
            var brightness = (r * 299 + g * 587 + b * 114) / 1000;
            return brightness > 128 ? "#222" : "#fff";
        }
        catch (FormatException) { return "#000"; }
    }
}
