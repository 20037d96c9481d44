/*
 * Builds the reflection proxies that the composing tests hand to MetaProvider, and runs the
 * composition. Indicator wraps properties in a type named "Demo.Sample" whose base type is the
 * indicator type. AllParameters supplies one property per parameter kind, configured through
 * attribute named arguments. FullIndicator adds two output lines plus cloud, levels and an
 * unrelated attribute. ComposeAssembly puts the types into an assembly and context proxy, and
 * ComposeOne expects exactly one composed type.
 */
using Core.AlgoFormat.Compose;

namespace Core.AlgoFormat.Tests;

/// <summary>
/// Type descriptions the tests compose: an indicator with one parameter of each kind, two lines,
/// a cloud and levels.
/// </summary>
internal static class Samples
{
    public static readonly TypeProxy IntType = new(MetaTypeNames.IntTypeFullName);

    /// <summary>
    /// Positional values become constructor arguments. Named arguments are chained on afterwards
    /// with With.
    /// </summary>
    public static AttributeProxy Parameter(params object?[] ctorValues) => new(MetaTypeNames.ParameterAttributeFullName, ctorValues);

    public static AttributeProxy OutputAttribute(params object?[] ctorValues) => new(MetaTypeNames.OutputAttributeFullName, ctorValues);

    public static PropertyProxy Output(string propertyName, AttributeProxy attribute)
        => new(propertyName, new TypeProxy(MetaTypeNames.IndicatorDataSeriesTypeFullName), attribute);

    /// <summary>
    /// Returns a new array on each call, so callers can concatenate it without sharing. Each
    /// property has a DefaultValue. Period also has a display name, the range 1..100, a step of 2
    /// and a group " Main " with surrounding spaces. Set files must respect these ranges: Period 20
    /// is accepted, while 500 is rejected in ParameterSetTests.
    /// </summary>
    public static PropertyProxy[] AllParameters() => new PropertyProxy[]
    {
        new("Period", IntType, Parameter("Period Length").With("DefaultValue", 14).With("MinValue", 1).With("MaxValue", 100).With("Step", 2).With("Group", " Main ")),
        new("Factor", new TypeProxy(MetaTypeNames.DoubleTypeFullName), Parameter().With("DefaultValue", 1.5).With("MinValue", 0.5).With("MaxValue", 3.0).With("Step", 0.5)),
        new("Label", new TypeProxy(MetaTypeNames.StringTypeFullName), Parameter().With("DefaultValue", "abc")),
        new("Enabled", new TypeProxy(MetaTypeNames.BoolTypeFullName), Parameter().With("DefaultValue", true)),
        new("Source", new TypeProxy(MetaTypeNames.DataSeriesTypeFullName), Parameter().With("DefaultValue", "High")),
        new("Frame", new TypeProxy(MetaTypeNames.TimeFrameTypeFullName), Parameter().With("DefaultValue", "Hour4")),
        new("Mode", new TypeProxy("Demo.Mode") { IsEnum = true, EnumValues = new KeyValuePair<long, string>[] { new(0, "Fast"), new(1, "Slow") } }, Parameter().With("DefaultValue", 1)),
        new("Tint", new TypeProxy(MetaTypeNames.ColorTypeFullName), Parameter().With("DefaultValue", "Red")),
    };

    /// <summary>
    /// Overload that supplies a bare indicator attribute with no arguments.
    /// </summary>
    public static TypeProxy Indicator(params PropertyProxy[] properties) => Indicator(new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName), properties);

    public static TypeProxy Indicator(AttributeProxy attribute, params PropertyProxy[] properties)
        => new("Demo.Sample", attribute) { BaseTypeFullName = MetaTypeNames.IndicatorTypeFullName, Properties = properties };

    /// <summary>The full sample: every parameter kind, two lines, a cloud and levels.</summary>
    public static TypeProxy FullIndicator()
    {
        // Named arguments cover overlay, percentage scale, precision, time zone and combined
        // access-rights flags.
        var indicator = new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName, "Sample Name")
            .With("IsOverlay", true).With("IsPercentage", true).With("ScalePrecision", 3).With("TimeZone", "Europe/Berlin")
            .With("AccessRights", MetaCapabilityType.Internet | MetaCapabilityType.FileSystem);
        // The second output gets its display name "Signal" through the constructor. The cloud
        // attribute below pairs that name with "Main".
        var lines = new[]
        {
            Output("Main", OutputAttribute().With("Thickness", 2f).With("LineStyle", MetaLineStyle.Dots).With("LineColor", "#336699")),
            Output("SignalLine", OutputAttribute("Signal").With("IsHistogram", true)),
        };
        // The with expression replaces Attributes because Indicator attaches only the indicator
        // attribute. The levels array is cast to object so that it stays a single constructor
        // argument instead of spreading into the params array.
        return Indicator(indicator, AllParameters().Concat(lines).ToArray()) with
        {
            Attributes = new[]
            {
                indicator,
                new AttributeProxy(MetaTypeNames.CloudAttributeFullName, "Main", "Signal").With("Opacity", 1.5).With("FirstColor", "Blue"),
                new AttributeProxy(MetaTypeNames.LevelsAttributeFullName, (object)new object[] { 30d, 70d }),
                new AttributeProxy("Demo.NoteAttribute", "hello").With("Level", 3),
            }
        };
    }

    public static ComposeResult ComposeAssembly(MetaProvider provider, params TypeProxy[] types)
        => provider.ComposeTypes(new ContextProxy(new AssemblyProxy("Demo", types)));

    /// <summary>
    /// Single throws unless exactly one type was composed.
    /// </summary>
    public static MetaType ComposeOne(params TypeProxy[] types) => ComposeAssembly(new MetaProvider(), types).MetaTypes.Single();
}
