// Composes one indicator, described through in-memory reflection proxies as a caller would hand
// them in, and writes its bundle's JSON to standard output. Set file paths given as arguments
// become the indicator's parameter sets.
using Core.AlgoFormat;
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Compose;
using Core.AlgoFormat.Serialization;
using Core.AlgoFormat.Tests;

// Builds a Parameter attribute proxy that takes the property's name as its positional argument.
static AttributeProxy Parameter(string name) => new(MetaTypeNames.ParameterAttributeFullName, name);
// Builds an output property typed as an indicator data series, whose Output attribute names the
// line and gives its colour as a colour name.
static PropertyProxy Output(string name, string color)
    => new(name, new TypeProxy(MetaTypeNames.IndicatorDataSeriesTypeFullName), new AttributeProxy(MetaTypeNames.OutputAttributeFullName, name).With("LineColor", color));

// An overlay indicator with a cloud between Upper and Lower at opacity 0.3. Both names must match
// output lines, because a cloud that names a missing line is rejected with CT0123.
var indicator = new TypeProxy(
    "Demo.Bands",
    new AttributeProxy(MetaTypeNames.IndicatorAttributeFullName).With("IsOverlay", true),
    new AttributeProxy(MetaTypeNames.CloudAttributeFullName, "Upper", "Lower").With("Opacity", 0.3))
{
    BaseTypeFullName = MetaTypeNames.IndicatorTypeFullName,
    Properties = new[]
    {
        new PropertyProxy("Period", new TypeProxy(MetaTypeNames.IntTypeFullName), Parameter("Period").With("DefaultValue", 20).With("MinValue", 1)),
        new PropertyProxy("Deviations", new TypeProxy(MetaTypeNames.DoubleTypeFullName), Parameter("Deviations").With("DefaultValue", 2.0)),
        new PropertyProxy("Source", new TypeProxy(MetaTypeNames.DataSeriesTypeFullName), Parameter("Source").With("DefaultValue", "Close")),
        Output("Upper", "Red"),
        Output("Lower", "Blue"),
    }
};

try
{
    // Command-line arguments pass straight through as set file paths, so running with no arguments
    // gives no parameter sets.
    var provider = new MetaProvider { ParameterSets = args };
    // The type sits alone in the assembly "Demo" because composing expects exactly one algo type.
    // The tests expect CT0002 when none qualifies and CT0003 when two do.
    var result = provider.ComposeTypes(new ContextProxy(new AssemblyProxy("Demo", indicator)));
    // Only the composed types go into the bundle; the warnings in result are not written.
    var bundle = new MetaBundle { ApiVersion = SemanticVersion.Parse("1.0.0"), Types = result.MetaTypes };
    MetaSerializer.Instance.Serialize(bundle, Console.OpenStandardOutput());
    return 0;
}
catch (BundleException error)
{
    // The error code prints as "CT" and four digits, for example "CT0123", ahead of the message.
    // Exceptions other than BundleException are not caught here.
    Console.Error.WriteLine($"{error.ErrorCode.Format()}: {error.Message}");
    return 1;
}
