/*
 * Turns a loosely typed parameter value into a Color, returning Color instances unchanged and
 * parsing anything else from its string form.
 */
using Core.Domain.Primitives;

namespace Core.AlgoFormat;

[Serializable]
public sealed record MetaColorParameter : MetaParameter<Color>
{
    public override Color ParseTypedValue(object value)
    {
        if (value is Color color)
        {
            return color;
        }

        // The parse success flag is ignored, so result is returned whether or not parsing
        // succeeded.
        Color.TryParse(Convert.ToString(value) ?? string.Empty, null, out var result);
        return result;
    }
}
