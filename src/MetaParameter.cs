#nullable enable
namespace Core.AlgoFormat;

/// <summary>
/// An input parameter of an algo type; each parameter kind parses its own values.
/// </summary>
[Serializable]
public abstract record MetaParameter
{
    public MetaParameterType ParameterType { get; init; }
    public string PropertyName { get; init; } = string.Empty;
    public string FriendlyName { get; init; } = string.Empty;
    public string? GroupName { get; init; }

    /// <summary>
    /// Parses a raw value, such as one read from a set file, into this parameter's value type.
    /// </summary>
    public abstract object ParseValue(object value);
}
