using Core.AlgoFormat.Sets;

namespace Core.AlgoFormat;

/// <summary>
/// A named set of parameter values, read from a set file.
/// </summary>
[Serializable]
public record MetaSet
{
    public string Name { get; init; } = string.Empty;
    public CBotSettingsSetContent Content { get; init; } = new();
}
