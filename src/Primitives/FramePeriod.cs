using System.Globalization;

namespace Core.Domain.Primitives;

/// <summary>
/// A chart period: a unit (minute, hour, day, week or month) and a count of at least 1.
/// </summary>
[Serializable]
public readonly record struct FramePeriod
{
    /// <summary>
    /// Short name letters: m minute, h hour, D day, W week, M month.
    /// </summary>
    private const string UnitLetters = "mhDWM";

    /// <summary>
    /// Unit words as an attribute's DefaultValue gives them, each with its short name letter;
    /// longer words come first so "Weekly" is not read as "Week" and "ly".
    /// </summary>
    private static readonly (string Word, char Unit)[] UnitWords =
    {
        ("Minute", 'm'), ("Hour", 'h'), ("Daily", 'D'), ("Day", 'D'),
        ("Weekly", 'W'), ("Week", 'W'), ("Monthly", 'M'), ("Month", 'M')
    };

    public static readonly FramePeriod Hour = new('h', 1);

    private readonly char _unit;
    private readonly int _count;

    private FramePeriod(char unit, int count)
    {
        _unit = unit;
        _count = count;
    }

    /// <summary>
    /// The unit letter followed by the count, for example "m5", "h1" or "D1".
    /// </summary>
    public string ToShortName() => $"{_unit}{_count}";

    /// <summary>
    /// Reads a short name as ToShortName writes it, or a unit word with an optional count, such as
    /// "Minute15", "Hour" or "Daily".
    /// </summary>
    public static bool TryParse(string text, out FramePeriod framePeriod)
    {
        framePeriod = default;
        foreach (var (word, unit) in UnitWords)
        {
            if (text.StartsWith(word, StringComparison.Ordinal))
            {
                return TryCreate(unit, text.Length > word.Length ? text[word.Length..] : "1", out framePeriod);
            }
        }

        return text.Length > 1 && UnitLetters.Contains(text[0]) && TryCreate(text[0], text[1..], out framePeriod);
    }

    private static bool TryCreate(char unit, string countText, out FramePeriod framePeriod)
    {
        framePeriod = default;
        if (!int.TryParse(countText, NumberStyles.None, CultureInfo.InvariantCulture, out var count) || count < 1)
        {
            return false;
        }

        framePeriod = new FramePeriod(unit, count);
        return true;
    }
}
