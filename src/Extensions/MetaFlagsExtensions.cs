namespace Core.AlgoFormat.Extensions;

/// <summary>
/// Flag tests that work on a combined flags value rather than a single metadata entry.
/// </summary>
public static class MetaFlagsExtensions
{
    /// <summary>
    /// Can a metadata file be a sample or a template for new robots/indicators?
    /// Used as a filtering param for robots/indicators list in GUI.
    /// </summary>
    /// <param name="this">A metadata flags value.</param>
    /// <returns>True if the sample flag is set, false otherwise.</returns>
    public static bool IsSample(this MetaFlags @this) => (@this & MetaFlags.Sample) != 0;
}
