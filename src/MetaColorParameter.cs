using System.Text;
using Core.Domain.Primitives;

namespace Core.AlgoFormat;

/// <summary>
/// Record holding a colour setting; raw stored values are turned into a Color, and unreadable text
/// yields the default colour instead of an error.
/// </summary>
[Serializable]
public sealed record MetaColorParameter : MetaParameter<Color>
{
    protected override Type EqualityContract
    {
        get
        {
            return typeof(MetaColorParameter);
        }
    }

    public override Color ParseTypedValue(object value)
    {
        if (value is Color color)
        {
            return color;
        }

        // The TryParse result is ignored, so text that cannot be read returns default(Color)
        // rather than failing; a null value becomes an empty string first.
        Color.TryParse(Convert.ToString(value) ?? string.Empty, null, out var result);
        return result;
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("MetaColorParameter");
        stringBuilder.Append(" { ");
        if (PrintMembers(stringBuilder))
        {
            stringBuilder.Append(' ');
        }
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        return base.PrintMembers(builder);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// A reference match returns true at once, before the base comparison runs.
    /// </summary>
    public bool Equals(MetaColorParameter? other)
    {
        if (ReferenceEquals(this, other)) return true;
        return base.Equals(other);
    }

    private MetaColorParameter(MetaColorParameter original) : base(original)
    {
    }

    public MetaColorParameter() 
    {
    }
}
