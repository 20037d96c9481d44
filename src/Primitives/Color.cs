#nullable enable
using System.Globalization;

namespace Core.Domain.Primitives;

/// <summary>
/// A colour as its red, green, blue and alpha bytes; Empty is all zero.
/// </summary>
[Serializable]
public readonly record struct Color(byte R, byte G, byte B, byte A)
{
    public static readonly Color Empty = default;

    /// <summary>
    /// Reads a known colour name in any case, or hex "#RRGGBB" or "#AARRGGBB". When text does not
    /// parse, the fallback name is read the same way, else the colour is Empty; both give false.
    /// </summary>
    public static bool TryParse(string text, string? fallbackColorName, out Color color)
    {
        if (TryParseNameOrHex(text, out color))
        {
            return true;
        }

        if (fallbackColorName is null || !TryParseNameOrHex(fallbackColorName, out color))
        {
            color = Empty;
        }

        return false;
    }

    /// <summary>
    /// Writes the colour as "#RRGGBBAA".
    /// </summary>
    public string ToRgbaHex() => $"#{R:X2}{G:X2}{B:X2}{A:X2}";

    /// <summary>
    /// Reads the "#RRGGBBAA" text that ToRgbaHex writes.
    /// </summary>
    public static Color ParseRgbaHex(string text)
    {
        if (text is not { Length: 9 } || text[0] != '#' || !TryParseHex(text, out var rgba))
        {
            throw new FormatException($"Invalid RGBA colour \"{text}\"");
        }

        return new Color((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
    }

    private static bool TryParseNameOrHex(string text, out Color color)
    {
        color = Empty;
        if (text.StartsWith('#'))
        {
            if (text.Length is not (7 or 9) || !TryParseHex(text, out var argb))
            {
                return false;
            }

            var alpha = text.Length == 7 ? byte.MaxValue : (byte)(argb >> 24);
            color = new Color((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, alpha);
            return true;
        }

        var known = System.Drawing.Color.FromName(text);
        if (!known.IsKnownColor)
        {
            return false;
        }

        color = new Color(known.R, known.G, known.B, known.A);
        return true;
    }

    private static bool TryParseHex(string text, out uint value)
        => uint.TryParse(text.AsSpan(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
}
