/*
 * Tests that composing an indicator with parameter set files attached reads each file into a named
 * set of typed values and rejects malformed files. Each test writes its files into its own
 * temporary folder through WriteSet, and Dispose deletes that folder recursively afterwards.
 */
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Compose;
using Core.Domain.Primitives;
using static Core.AlgoFormat.Tests.Samples;

namespace Core.AlgoFormat.Tests;

public class ParameterSetTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets a fresh folder and no
    /// set file carries over to another test.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("sets").FullName;

    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// Returns the full path because MetaProvider.ParameterSets takes file paths rather than
    /// content.
    /// </summary>
    private string WriteSet(string name, string json)
    {
        var path = Path.Combine(_folder, name);
        File.WriteAllText(path, json);
        return path;
    }

    [Fact]
    public void ComposeTypes_AddsEachSetFileWithTheValuesAsParsed()
    {
        var path = WriteSet("Fast.cbotset", """
            {"Parameters": {"Period": 20, "Factor": "2.5", "Label": "x", "Enabled": false, "Source": "Low",
                            "Frame": "m5", "Mode": 0, "Tint": "#00FF00"}}
            """);

        // The set name is the file name without its extension, so "Fast.cbotset" becomes "Fast".
        // Having a set also adds SetsIncluded to the type's flags.
        var type = ComposeAssembly(new MetaProvider { ParameterSets = new[] { path } }, Indicator(AllParameters())).MetaTypes.Single();

        Assert.Equal(MetaFlags.Indicator | MetaFlags.SetsIncluded, type.Flags);
        var set = Assert.Single(type.Sets);
        Assert.Equal("Fast", set.Name);
        var values = set.Content.Parameters;
        // Values are parsed by each parameter's kind. The text "2.5" becomes double 2.5, the enum
        // Mode gives long 0L, and "#00FF00" gives an opaque green Color. Source and Frame are
        // compared by their names.
        Assert.Equal(new object[] { 20, 2.5, "x", false, "Low", "m5", 0L, new Color(0, 255, 0, 255) },
            new[] { values["Period"], values["Factor"], values["Label"], values["Enabled"], ((DataSeriesIdentity)values["Source"]).FriendlyName,
                ((FramePeriod)values["Frame"]).ToShortName(), values["Mode"], values["Tint"] });
    }

    [Theory]
    [InlineData("""{"Parameters": {}}""")]
    [InlineData("""{"Parameters": {"Period": 5, "Other": 1}}""")]
    [InlineData("""{"Parameters": {"Period": 500}}""")]
    [InlineData("not json")]
    public void ComposeTypes_RejectsABadSetFile(string json)
    {
        var provider = new MetaProvider { ParameterSets = new[] { WriteSet("Bad.cbotset", json) } };
        // Every case fails against one int parameter, Period, capped at 100: no value at all, an
        // extra unknown name "Other", 500 above the cap, and text that is not JSON. Each one
        // surfaces as a BundleException with SetFileFormatError.
        var type = Indicator(new PropertyProxy("Period", IntType, Parameter().With("MaxValue", 100)));

        var error = Assert.Throws<BundleException>(() => ComposeAssembly(provider, type));

        Assert.Equal(BundleErrorCode.SetFileFormatError, error.ErrorCode);
    }
}
