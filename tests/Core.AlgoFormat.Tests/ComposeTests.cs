/*
 * Checks MetaProvider.ComposeTypes on reflection proxies built with the Samples helpers. The tests
 * check how indicator, robot, output, cloud and parameter attributes map onto MetaType fields,
 * lines, clouds and typed parameter records. They also check which malformed assemblies throw a
 * BundleException with which CT code, and the fallbacks for bad input: clamped cloud opacity, a
 * blank group, an out-of-range or unknown default and an unknown time zone.
 */
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Compose;
using Core.Domain.Primitives;
using static Core.AlgoFormat.Tests.Samples;

namespace Core.AlgoFormat.Tests;

public class ComposeTests
{
    [Fact]
    public void ComposeTypes_DescribesTheIndicator()
    {
        // Only the Guid is fixed here; every other expected value below comes from the
        // FullIndicator sample.
        var type = ComposeOne(FullIndicator() with { Guid = Guid.Parse("6b1f0e4e-25a1-4c1e-9d3c-8d1c2c0f2a11") });

        Assert.Equal(MetaFlags.Indicator, type.Flags);
        // The assembly name is expected in full display form, with version, culture and public key
        // token.
        Assert.Equal(("Demo.Sample", "Sample", "Demo, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"), (type.TypeName, type.FriendlyName, type.AssemblyName));
        Assert.Equal(("Europe/Berlin", true, true, 3), (type.TimeZone, type.IsOverlay, type.IsPercentage, type.ScalePrecision));
        Assert.Equal(new[] { MetaCapabilityType.FileSystem, MetaCapabilityType.Internet }, type.Capabilities.Select(c => c.CapabilityType));
        Assert.Equal(new[] { 30d, 70d }, type.Levels);
        // MetaLine is a record, so this compares every field of the first line, including the
        // flags and the colour's alpha byte.
        Assert.Equal(new MetaLine { PropertyName = "Main", Name = "Main", IsUsedInAutoScale = true, Thickness = 2f, Style = MetaLineStyle.Dots, Color = new Color(0x33, 0x66, 0x99, 0xFF), PlotType = MetaPlotType.Line, IsColorCustomizable = true }, type.Lines[0]);
        Assert.Equal(("SignalLine", "Signal", MetaPlotType.Histogram, new Color(0, 128, 0, 255)), (type.Lines[1].PropertyName, type.Lines[1].Name, type.Lines[1].PlotType, type.Lines[1].Color));
        // The cloud refers to lines by their display Name ("Signal"), not by PropertyName
        // ("SignalLine").
        Assert.Equal(new MetaCloud { Line1Name = "Main", Line2Name = "Signal", Color1 = new Color(0, 0, 255, 255), Opacity = 1 }, Assert.Single(type.Clouds));

        // Parameters come back in declaration order, each as the record that matches its property
        // type. The tuple checks kind, names, group, default 14, step 2 and range 1 to 100.
        var period = Assert.IsType<MetaIntParameter>(type.Parameters[0]);
        Assert.Equal((MetaParameterType.Integer, "Period", "Period Length", "Main", 14, 2, 1, 100), (period.ParameterType, period.PropertyName, period.FriendlyName, period.GroupName, period.DefaultValue, period.Step, period.MinValue, period.MaxValue));
        var factor = Assert.IsType<MetaDoubleParameter>(type.Parameters[1]);
        Assert.Equal((1.5, 0.5, 0.5, 3.0), (factor.DefaultValue, factor.Step, factor.MinValue, factor.MaxValue));
        Assert.Equal("abc", Assert.IsType<MetaParameter<string>>(type.Parameters[2]).DefaultValue);
        Assert.True(Assert.IsType<MetaParameter<bool>>(type.Parameters[3]).DefaultValue);
        Assert.Equal("High", Assert.IsType<MetaSeriesParameter>(type.Parameters[4]).DefaultValue.FriendlyName);
        // A time-frame default is held as a FramePeriod; "h4" is the hour unit with a count of 4.
        Assert.Equal("h4", Assert.IsType<MetaFramePeriodParameter>(type.Parameters[5]).DefaultValue.ToShortName());
        var mode = Assert.IsType<MetaEnumParameter>(type.Parameters[6]);
        // An enum default is the underlying long value, and EnumValues keep the declared order of
        // the names.
        Assert.Equal((1L, "Fast,Slow"), (mode.DefaultValue, string.Join(",", mode.EnumValues.Select(v => v.Name))));
        Assert.Equal(new Color(255, 0, 0, 255), Assert.IsType<MetaColorParameter>(type.Parameters[7]).DefaultValue);

        // Exactly one attribute that composing does not recognise is carried over, with both its
        // constructor and named arguments.
        var note = Assert.Single(type.CustomAttributes);
        Assert.Equal(("Demo.NoteAttribute", "hello", "Level", (object)3), (note.TypeFullName, note.CtorArguments[0].Value, note.NamedArguments[0].Name, note.NamedArguments[0].Value));
    }

    [Fact]
    public void ComposeTypes_ReadsTheRobotAttribute()
    {
        var robot = new TypeProxy("Demo.Bot", new AttributeProxy(MetaTypeNames.RobotAttributeFullName)
                .With("AddIndicators", true).With("DefaultSymbolName", "EURUSD").With("DefaultTimeFrame", "Hour"))
            { BaseTypeFullName = MetaTypeNames.RobotTypeFullName };

        var type = ComposeOne(robot);

        Assert.Equal((MetaFlags.Robot, true, "EURUSD", "Hour"), (type.Flags, type.AddIndicatorsToChart, type.DefaultSymbolName, type.DefaultTimeFrame));
        // With no TimeZone or AccessRights given, the robot is expected to get the Custom group,
        // UTC and FullTrust as its only capability.
        Assert.Equal((MetaGroup.Custom, "UTC", MetaCapabilityType.FullTrust), (type.Group, type.TimeZone, Assert.Single(type.Capabilities).CapabilityType));
    }

    [Fact]
    public void ComposeTypes_WithInternals_ReadsInternalAttributesOfAnyNumberOfTypes()
    {
        // AllowInternals is what lets the Internal* attributes on first be read.
        var provider = new MetaProvider { AllowInternals = true };
        var first = Indicator(new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName, "Friendly")) with
        {
            Attributes = new[]
            {
                new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName, "Friendly"),
                new AttributeProxy(MetaTypeNames.InternalShortNameAttributeFullName, "FR"),
                new AttributeProxy(MetaTypeNames.InternalGroupTypeAttributeFullName, MetaGroup.Oscillators),
                new AttributeProxy(MetaTypeNames.InternalVideoAttributeFullName, "video", "list"),
            }
        };
        // Second has no internal attributes; its friendly name is expected from the last segment
        // of FullName, and its short name and video are expected to be null.
        var second = Indicator() with { FullName = "Demo.Second" };

        var types = ComposeAssembly(provider, first, second).MetaTypes;

        Assert.Equal(("Friendly", "FR", MetaGroup.Oscillators, new MetaVideo("video", "list")), (types[0].FriendlyName, types[0].ShortName, types[0].Group, types[0].Video));
        Assert.Equal(("Second", null, MetaGroup.Custom, null), (types[1].FriendlyName, types[1].ShortName, types[1].Group, types[1].Video));
        // An empty assembly gives no types here, while the same empty assembly with a default
        // provider throws CT0002 in BadAssemblies.
        Assert.Empty(ComposeAssembly(provider).MetaTypes);
    }

    /// <summary>
    /// CT0002 covers no usable type: empty, wrong base type or abstract. CT0003 is two algo types,
    /// CT0100 a static parameter, CT0111 an unsupported parameter type, CT0121 an output that is
    /// not a data series, CT0122 a repeated output name and CT0123 a cloud that names a missing
    /// line.
    /// </summary>
    public static TheoryData<TypeProxy[], string> BadAssemblies() => new()
    {
        { Array.Empty<TypeProxy>(), "CT0002" },
        { new[] { Indicator() with { BaseTypeFullName = MetaTypeNames.RobotTypeFullName } }, "CT0002" },
        { new[] { Indicator() with { IsAbstract = true } }, "CT0002" },
        { new[] { Indicator(), Indicator() with { FullName = "Demo.Other" } }, "CT0003" },
        { new[] { Indicator(new PropertyProxy("Period", IntType, Parameter()) { IsStatic = true }) }, "CT0100" },
        { new[] { Indicator(new PropertyProxy("When", new TypeProxy("System.DateTime"), Parameter())) }, "CT0111" },
        { new[] { Indicator(new PropertyProxy("Result", new TypeProxy(MetaTypeNames.DoubleTypeFullName), OutputAttribute())) }, "CT0121" },
        { new[] { Indicator(Output("Main", OutputAttribute()), Output("Other", OutputAttribute("Main"))) }, "CT0122" },
        { new[] { Indicator(Output("Main", OutputAttribute())) with { Attributes = new[] { new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName), new AttributeProxy(MetaTypeNames.CloudAttributeFullName, "Main", "Missing") } } }, "CT0123" },
    };

    [Theory]
    [MemberData(nameof(BadAssemblies))]
    public void ComposeTypes_RejectsBadAlgoTypes(TypeProxy[] types, string expectedCode)
    {
        var error = Assert.Throws<BundleException>(() => ComposeAssembly(new MetaProvider(), types));

        Assert.Equal(expectedCode, error.ErrorCode.Format());
    }

    [Fact]
    public void ComposeTypes_WarnsOfANonPublicParameterAndLeavesItOut()
    {
        // A non-public parameter is a warning rather than an error: composing still succeeds, with
        // one CT0112 warning and no parameters.
        var result = ComposeAssembly(new MetaProvider(), Indicator(new PropertyProxy("Hidden", IntType, Parameter()) { IsPublic = false }));

        Assert.Equal("CT0112", Assert.Single(result.Warnings).Code);
        Assert.Empty(Assert.Single(result.MetaTypes).Parameters);
    }

    /// <summary>
    /// FullTrust | Internet yields just FullTrust; Internet | Registry yields both flags, in that
    /// order.
    /// </summary>
    [Theory]
    [InlineData(MetaCapabilityType.FullTrust | MetaCapabilityType.Internet, new[] { MetaCapabilityType.FullTrust })]
    [InlineData(MetaCapabilityType.Internet | MetaCapabilityType.Registry, new[] { MetaCapabilityType.Internet, MetaCapabilityType.Registry })]
    public void ComposeTypes_ReportsFullTrustAloneElseEachNarrowerFlag(MetaCapabilityType accessRights, MetaCapabilityType[] expected)
    {
        var type = ComposeOne(Indicator(new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName).With("AccessRights", accessRights)));

        Assert.Equal(expected, type.Capabilities.Select(c => c.CapabilityType));
    }

    /// <summary>
    /// Only the lower bound is tested: -0.3 becomes 0, and 0.4 is kept.
    /// </summary>
    [Theory]
    [InlineData(-0.3, 0)]
    [InlineData(0.4, 0.4)]
    public void ComposeTypes_ClampsCloudOpacity(double opacity, double expected)
    {
        var type = Indicator(Output("A", OutputAttribute()), Output("B", OutputAttribute())) with
        {
            Attributes = new[] { new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName), new AttributeProxy(MetaTypeNames.CloudAttributeFullName, "A", "B").With("Opacity", opacity) }
        };

        Assert.Equal(expected, Assert.Single(ComposeOne(type).Clouds).Opacity);
    }

    [Fact]
    public void ComposeTypes_TakesAnExplicitPlotTypeOverIsHistogram()
    {
        // Both are set, and the explicit PlotType, Points, is the one expected.
        var type = ComposeOne(Indicator(Output("A", OutputAttribute().With("IsHistogram", true).With("PlotType", MetaPlotType.Points))));

        Assert.Equal(MetaPlotType.Points, Assert.Single(type.Lines).PlotType);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void ComposeTypes_ReadsAutoRescaleOnlyForAnOverlay(bool isOverlay, bool expectedAutoScale)
    {
        // AutoRescale false is expected to take a line out of auto-scaling only when IsOverlay is
        // true; a non-overlay line stays in.
        var attribute = new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName).With("IsOverlay", isOverlay).With("AutoRescale", false);

        Assert.Equal(expectedAutoScale, Assert.Single(ComposeOne(Indicator(attribute, Output("A", OutputAttribute()))).Lines).IsUsedInAutoScale);
    }

    [Fact]
    public void ComposeTypes_DropsABlankGroupAndFallsBackFromAnUnparsableDefault()
    {
        // A group of spaces is expected to become null. Default 50 lies above MaxValue 10, so it
        // is expected to fall back to 0. Enum default 7 is not a declared value, so the single
        // declared value, 2, is expected.
        var type = ComposeOne(Indicator(
            new PropertyProxy("Period", IntType, Parameter().With("Group", "   ").With("MaxValue", 10).With("DefaultValue", 50)),
            new PropertyProxy("Mode", new TypeProxy("Demo.Mode") { IsEnum = true, EnumValues = new KeyValuePair<long, string>[] { new(2, "Slow") } }, Parameter().With("DefaultValue", 7))));

        var period = Assert.IsType<MetaIntParameter>(type.Parameters[0]);
        Assert.Equal((null, 0, 10), (period.GroupName, period.DefaultValue, period.MaxValue));
        Assert.Equal(2L, Assert.IsType<MetaEnumParameter>(type.Parameters[1]).DefaultValue);
    }

    [Fact]
    public void ComposeTypes_TakesAnUnknownTimeZoneAsUtc()
    {
        // A time-zone id that cannot be resolved is expected to fall back to TimeZoneInfo.Utc.Id.
        var type = ComposeOne(Indicator(new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName).With("TimeZone", "Nowhere/Else")));

        Assert.Equal(TimeZoneInfo.Utc.Id, type.TimeZone);
    }
}
