/*
 * Groups attribute property names by attribute kind in nested static classes, each const holding a
 * string equal to its own identifier; the outer class is internal, so the names are visible only
 * inside this assembly.
 */
namespace Core.AlgoFormat.Compose;

/// <summary>
/// Where such a name is compared with a named argument's MemberName, as GetNamedArgumentValue does
/// with ==, the comparison is ordinal and case-sensitive, so spelling and casing must match
/// exactly.
/// </summary>
internal static class AttributePropertyNames
{
	public static class CloudAttribute
	{
		public const string Opacity = "Opacity";
		public const string FirstColor = "FirstColor";
		public const string SecondColor = "SecondColor";
	}

	public static class IndicatorAttribute
	{
		public const string IsPercentage = "IsPercentage";
		public const string ScalePrecision = "ScalePrecision";
		public const string IsOverlay = "IsOverlay";
		public const string AutoRescale = "AutoRescale";
		public const string AccessRights = "AccessRights";
		public const string TimeZone = "TimeZone";
	}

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

	public static class RobotAttribute
	{
		public const string AddIndicators = "AddIndicators";
		public const string DefaultSymbolName = "DefaultSymbolName";
		public const string DefaultTimeFrame = "DefaultTimeFrame";
	}
}
