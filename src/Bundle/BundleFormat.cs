namespace Core.AlgoFormat.Bundle;

/// <summary>
///     Bundle integration version.
/// </summary>
/// <remarks>
///     Useful for hash functions and encryptions where compatibility with earlier bundles must be retained.
/// </remarks>
public enum BundleFormat : byte
{
	/// <summary>
	///     Initial version mainly for trading bots.
	/// </summary>
	/// <remarks>
	///     Not sanctioned for new packaging.
	/// </remarks>
	V0 = 0,

	/// <summary>
	///     Second version expanding the file system (indicators).
	/// </summary>
	/// <remarks>
	///     Uses a legacy non-encrpytion.
	///     Available since 4.0
	/// </remarks>
	V1 = 1,

	/// <summary>
	///     First encrypted version
	/// </summary>
	/// <remarks>
	///     Uses XTEA. Available since (See git history for exact date).
	/// </remarks>
	V2 = 2,

	/// <summary>
	///     Latest supported version
	/// </summary>
	Latest = V2
}
