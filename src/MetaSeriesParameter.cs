/*
 * Parses a raw value into a data series identity. An identity passes through unchanged, text must
 * name a standard series, and any other value throws.
 */
using Core.Domain.Primitives;

namespace Core.AlgoFormat;

/// <summary>
/// A data series parameter; text values name a standard series.
/// </summary>
[Serializable]
public sealed record MetaSeriesParameter : MetaParameter<DataSeriesIdentity>
{
    public override DataSeriesIdentity ParseTypedValue(object value)
    {
        if (value is DataSeriesIdentity identity)
        {
            return identity;
        }

        // The name match is case-sensitive, so "close" is rejected.
        if (value is string name && DataSeriesIdentity.TryGetStandard(name, out var standard))
        {
            return standard.Value;
        }

        throw new ArgumentOutOfRangeException(PropertyName, value, "Unexpected parameter value");
    }
}
