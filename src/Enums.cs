using System;

namespace Core.AlgoFormat;

/// <summary>
///     Defines capabilities that a robot or indicator can request
/// </summary>
[Flags]
public enum MetaCapabilityType
{
	/// <summary>
	///     No access to the computer file system
	/// </summary>
	None = 0,
	/// <summary>
	/// Bit values that can be combined; FullTrust uses bit 30, apart from the low bits.
	/// </summary>
	FileSystem = 1,
	Internet = 2,
	Registry = 4,
	FullTrust = 1073741824,
}

/// <summary>
///     Specifies a set of flags, which give additional information about Robot or Indicator
/// </summary>
[Flags]
public enum MetaFlags : short
{
	/// <summary>
	///     No flags
	/// </summary>
	None = 0,

	/// <summary>
	///     Indicator is robot
	/// </summary>
	Robot = 1,

	/// <summary>
	///     Indicator is indicator
	/// </summary>
	Indicator = 2,

	/// <summary>
	///     Informs support that source code is included
	/// </summary>
	SourceIncluded = 4,

	/// <summary>
	///     Informs support that debug symbols are included
	/// </summary>
	SymbolsIncluded = 8,

	/// <summary>
	///     Indicator is legacy of version 0
	/// </summary>
	[Obsolete("Legacy flag. Check history for details", true)]
	Legacy0 = 16,

	/// <summary>
	///     Informs support that source code preview is included
	/// </summary>
	SourcePreviewIncluded = 32,

	/// <summary>
	///     Informs support that declaration of input data series are included
	/// </summary>
	SetsIncluded = 64,

	/// <summary>
	///     Informs support that package icon is included
	/// </summary>
	IconIncluded = 128,

	/// <summary>
	///     Informs support that robot or indicator is plugin
	/// </summary>
	Plugin = 256,

	/// <summary>
	///     Informs support that robot or indicator is sample
	/// </summary>
	Sample = 512,
}

/// <summary>
///     Specifies groups of indicators, grouped together in the indicators list in the algorithm management dialog box
/// </summary>
public enum MetaGroup
{
	/// <summary>
	///     Trend group
	/// </summary>
	Trend = 0,

	/// <summary>
	///     Oscillator group
	/// </summary>
	Oscillators = 1,

	/// <summary>
	///     Volatility group
	/// </summary>
	Volatility = 2,

	/// <summary>
	///     Miscellaneous group
	/// </summary>
	Other = 3,

	/// <summary>
	///     Indicator has own custom group
	/// </summary>
	Custom = 4,

	/// <summary>
	///     Volume group
	/// </summary>
	Volume = 5,

	/// <summary>
	///     Indicator is hidden
	/// </summary>
	Hidden = 6,
}

/// <summary>
///     Specifies a line style of output value presentation in the Chart Window
/// </summary>
public enum MetaLineStyle
{
	/// <summary>
	///     Solid line
	/// </summary>
	Solid = 0,

	/// <summary>
	///     Line consisting of dots
	/// </summary>
	Dots = 1,

	/// <summary>
	///     Dotted line with rare dots
	/// </summary>
	DotsRare = 2,

	/// <summary>
	///     Dotted line with very rare dots
	/// </summary>
	DotsVeryRare = 3,

	/// <summary>
	///     Alternating dots and lines
	/// </summary>
	LinesDots = 4,

	/// <summary>
	///     Lines
	/// </summary>
	Lines = 5,
}

/// <summary>
///     Specifies numeric input parameter type
/// </summary>
[Serializable]
public enum MetaParameterType
{
	/// <summary>
	///     Specifies an Integer parameter type
	/// </summary>
	Integer = 1,

	/// <summary>
	///     Specifies a Double parameter type
	/// </summary>
	Double = 2,

	/// <summary>
	///     Obsolete
	/// </summary>
	String = 3,

	/// <summary>
	///     Specifies a Boolean parameter type
	/// </summary>
	Boolean = 4,

	/// <summary>
	///     Specifies a DataSeriesIdentity parameter type
	/// </summary>
	DataSeries = 6,

	/// <summary>
	///     Specifies a time frame parameter type
	/// </summary>
	TimeFrame = 7,

	/// <summary>
	///     Specifies an Enum parameter type
	/// </summary>
	Enum = 8,

	/// <summary>
	///     Specifies a Color parameter type
	/// </summary>
	Color = 9,
}

/// <summary>
///     Specifies an output result graphical representation type
/// </summary>
public enum MetaPlotType
{
	/// <summary>
	///     Specifies a line graphical mode
	/// </summary>
	Line = 0,

	/// <summary>
	///     Specifies a histogram graphical mode
	/// </summary>
	Histogram = 1,

	/// <summary>
	///     Specifies a points graphical mode
	/// </summary>
	Points = 2,

	/// <summary>
	///     Specifies a discontinuous line graphical mode
	/// </summary>
	DiscontinuousLine = 3,
}
