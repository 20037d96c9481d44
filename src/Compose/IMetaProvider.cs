using Core.AlgoFormat.Compose.ReflectionProxy;

namespace Core.AlgoFormat.Compose;

/// <summary>
///     Provides information about custom types inside assemblies
/// </summary>
public interface IMetaProvider
{
	/// <summary>
	///     Gets or sets whether to allow access to properties with internal visibility
	/// </summary>
	bool AllowInternals { get; set; }

	/// <summary>
	///     Gets or sets whether to allow access to static properties
	/// </summary>
	bool AllowStaticProperties { get; set; }

	/// <summary>
	///     Gets or sets names of parameter sets
	/// </summary>
	string[] ParameterSets { get; set; }

	/// <summary>
	///     Gets reflection data about custom types and members (properties) from it
	/// </summary>
	/// <param name="context" />
	/// <returns></returns>
	public ComposeResult ComposeTypes(IReflectionContext context);
}
