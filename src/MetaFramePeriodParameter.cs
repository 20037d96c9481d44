/*
 * Turns a loosely typed parameter value into a FramePeriod, returning FramePeriod instances
 * unchanged and parsing anything else from its string form.
 */
using Core.Domain.Primitives;

namespace Core.AlgoFormat;

[Serializable]
public sealed record MetaFramePeriodParameter : MetaParameter<FramePeriod>
{
    public override FramePeriod ParseTypedValue(object value)
    {
        if (value is FramePeriod framePeriod)
        {
            return framePeriod;
        }

        var conversion = Convert.ToString(value) ?? string.Empty;
        // Text that does not parse throws, with PropertyName as the exception's parameter name and
        // the raw value attached.
        if (!FramePeriod.TryParse(conversion, out var result))
            throw new ArgumentOutOfRangeException(PropertyName, value, "Unexpected parameter value");
        return result;
    }
}
