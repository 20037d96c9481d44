using Core.AlgoFormat.Compose.ReflectionProxy;

namespace Core.AlgoFormat.Compose;

/// <summary>
/// </summary>
public interface ILegacyComposeOptions
{
	/// <summary>
	///     Gets meta provider
	/// </summary>
	IMetaProvider MetaProvider { get; }

	/// <summary>
	///     Creates reflection context
	/// </summary>
	/// <returns></returns>
	IReflectionContext CreateReflectionContext();
}
