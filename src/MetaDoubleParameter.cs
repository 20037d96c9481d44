namespace Core.AlgoFormat;

/// <summary>
/// A double parameter; the range starts as the whole double range until the provider reads it.
/// </summary>
[Serializable]
public sealed record MetaDoubleParameter : MetaParameter<double>
{
    public double Step { get; init; }
    public double MinValue { get; init; } = double.MinValue;
    public double MaxValue { get; init; } = double.MaxValue;

    /// <summary>
    /// A value outside MinValue..MaxValue is rejected.
    /// </summary>
    public override double ParseTypedValue(object value)
    {
        var typedValue = base.ParseTypedValue(value);
        if (typedValue < MinValue || typedValue > MaxValue)
        {
            throw new ArgumentOutOfRangeException(PropertyName, value, "Unexpected parameter value");
        }

        return typedValue;
    }
}
