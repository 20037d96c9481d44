using System.Globalization;

namespace Core.AlgoFormat;

/// <summary>
/// A parameter whose values are of type T.
/// </summary>
[Serializable]
public record MetaParameter<T> : MetaParameter
{
    public T DefaultValue { get; init; } = default!;

    /// <summary>
    /// A T comes back as it is; anything else is converted with the invariant culture.
    /// </summary>
    public virtual T ParseTypedValue(object value)
        => value is T typedValue ? typedValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);

    public override object ParseValue(object value) => ParseTypedValue(value)!;
}
