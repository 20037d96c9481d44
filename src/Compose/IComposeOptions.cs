using Core.AlgoFormat.Compose.ReflectionProxy;

namespace Core.AlgoFormat.Compose;

#pragma warning disable CA1825

/// <summary>
/// Named-argument names looked up on attributes; these must match the attribute property names
/// exactly, because the lookup compares strings.
/// </summary>
internal static class AttributePropertyNames
{
	/// <summary>
	/// Named arguments read from the cloud attribute.
	/// </summary>
	public static class CloudAttribute
	{
		public const string Opacity = "Opacity";
		public const string FirstColor = "FirstColor";
		public const string SecondColor = "SecondColor";
	}

	/// <summary>
	/// Named arguments read from the indicator attribute.
	/// </summary>
	public static class IndicatorAttribute
	{
		public const string IsPercentage = "IsPercentage";
		public const string ScalePrecision = "ScalePrecision";
		public const string IsOverlay = "IsOverlay";
		public const string AutoRescale = "AutoRescale";
		public const string AccessRights = "AccessRights";
		public const string TimeZone = "TimeZone";
	}

	/// <summary>
	/// Named arguments read from the output attribute.
	/// </summary>
	public static class OutputAttribute
	{
		public const string Thickness = "Thickness";
		public const string LineStyle = "LineStyle";
		public const string IsHistogram = "IsHistogram";
		public const string PlotType = "PlotType";
		public const string LineColor = "LineColor";
		public const string Color = "Color";
		public const string IsColorCustomizable = "IsColorCustomizable";
	}

	/// <summary>
	/// Named arguments read from the robot attribute.
	/// </summary>
	public static class RobotAttribute
	{
		public const string AddIndicators = "AddIndicators";
		public const string DefaultSymbolName = "DefaultSymbolName";
		public const string DefaultTimeFrame = "DefaultTimeFrame";
	}
}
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
