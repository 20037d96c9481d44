namespace Core.AlgoFormat;

/// <summary>
/// An integer parameter; the range starts as the whole int range until the provider reads it.
/// </summary>
[Serializable]
public sealed record MetaIntParameter : MetaParameter<int>
{
    public int Step { get; init; }
    public int MinValue { get; init; } = int.MinValue;
    public int MaxValue { get; init; } = int.MaxValue;

    /// <summary>
    /// A value outside MinValue..MaxValue is rejected.
    /// </summary>
    public override int ParseTypedValue(object value)
    {
        var typedValue = base.ParseTypedValue(value);
        if (typedValue < MinValue || typedValue > MaxValue)
        {
            throw new ArgumentOutOfRangeException(PropertyName, value, "Unexpected parameter value");
        }

        return typedValue;
    }
}
