namespace Core.AlgoFormat.Sets;

/// <summary>
/// The content of a set file: parameter values by property name.
/// </summary>
[Serializable]
public record CBotSettingsSetContent
{
    public Dictionary<string, object> Parameters { get; init; } = new();
}
