namespace Core.Domain.Primitives;

/// <summary>
/// Names a data series; the standard ones are the bar series Open, High, Low, Close, Median,
/// Typical and Weighted.
/// </summary>
[Serializable]
public readonly record struct DataSeriesIdentity
{
    private static readonly string[] StandardNames = { "Open", "High", "Low", "Close", "Median", "Typical", "Weighted" };

    public static readonly DataSeriesIdentity CloseIdentity = new("Close");

    private DataSeriesIdentity(string friendlyName) => FriendlyName = friendlyName;

    public string FriendlyName { get; }

    /// <summary>
    /// True when name is one of the standard series; identity is null otherwise.
    /// </summary>
    public static bool TryGetStandard(string name, out DataSeriesIdentity? identity)
    {
        identity = StandardNames.Contains(name) ? new DataSeriesIdentity(name) : null;
        return identity.HasValue;
    }
}
