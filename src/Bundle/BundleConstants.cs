using System;
using System.Text;

namespace Core.AlgoFormat.Bundle;

/// <summary>
/// </summary>
public static class BundleConstants
{
	/// <summary>
	/// </summary>
	internal const string BundleSourceFolder = "src";
	/// <summary>
	/// </summary>
	internal const string BundleRuntimeFolder = "lib";
	/// <summary>
	/// </summary>
	internal const string BundleImagesFolder = "images";

	/// <summary>
	///     Specifies dynamic-link library file extension.
	/// </summary>
	public const string DllExtension = ".dll";

	/// <summary>
	///     Specifies program debugging information file extension.
	/// </summary>
	public const string PdbExtension = ".pdb";

	/// <summary>
	///     Specifies program references information file extension.
	/// </summary>
	public const string XmlExtension = ".xml";

	/// <summary>
	///     Specifies program dependencies information file extension.
	/// </summary>
	public const string DepsExtension = ".deps.json";

	/// <summary>
	///     Specifies program resources information file extension.
	/// </summary>
	public const string ResXExtension = ".resx";

	/// <summary>
	///     Specifies program resources file extension.
	/// </summary>
	public const string ResourcesExtension = ".resources";

	/// <summary>
	///     Specifies package file extension.
	/// </summary>
	public const string AlgoExtension = ".algo";

	/// <summary>
	/// Written as ASCII bytes to mark the start of package files.
	/// </summary>
	private const string Declaration = "algo";

	/// <summary>
	///     Encryption key to use in the v2 file format.
	///     Please change this value to your own before using it in a real system.
	///     https://en.wikipedia.org/wiki/XTEA
	/// </summary>
	internal static readonly byte[] FormatV2Key = new byte[32];

	/// <summary>
	/// ASCII maps each character to one byte, so DeclarationAsBytes is four bytes long.
	/// </summary>
	private static readonly Encoding DeclarationEncoding = Encoding.ASCII;

	/// <summary>
	///     Formatting declaration of files.
	/// </summary>
	internal static readonly byte[] DeclarationAsBytes = DeclarationEncoding.GetBytes(Declaration);
}
