namespace Core.AlgoFormat.Store;

/// <summary>
///     Defines possible distribution types
/// </summary>
public static class DistributionTypeConstants
{
    /// <summary>
    ///     Paid distribution
    /// </summary>
    public const string Paid = "PAID";

    /// <summary>
    ///     Free distribution
    /// </summary>
    public const string Free = "FREE";
}
