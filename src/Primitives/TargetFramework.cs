namespace Core.Domain.Primitives;

/// <summary>
/// A target framework known by its moniker.
/// </summary>
[Serializable]
public readonly record struct TargetFramework
{
    public static readonly TargetFramework Unknown = new("unknown");
    public static readonly TargetFramework NetFramework4 = new("net40");
    public static readonly TargetFramework Net6 = new("net6.0");

    private static readonly TargetFramework[] Known = { Unknown, NetFramework4, Net6 };

    private TargetFramework(string moniker) => Moniker = moniker;

    public string Moniker { get; }

    /// <summary>
    /// True only for the monikers above, Unknown included.
    /// </summary>
    public static bool TryResolveByMoniker(string moniker, out TargetFramework targetFramework)
    {
        targetFramework = Array.Find(Known, t => t.Moniker == moniker);
        return targetFramework.Moniker is not null;
    }
}
