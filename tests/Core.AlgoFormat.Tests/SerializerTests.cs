/*
 * Round-trips composed metadata through MetaSerializer, and pins how it types custom attribute
 * arguments, a nullable period and a JSON null. The round trip re-serializes the read-back bundle
 * and compares the text with the first output. It also compares parameter runtime types, parameter
 * values, lines and clouds.
 */
using System.Text;
using Core.AlgoFormat.Compose;
using Core.AlgoFormat.Serialization;
using Core.Domain.Primitives;
using static Core.AlgoFormat.Tests.Samples;

namespace Core.AlgoFormat.Tests;

public class SerializerTests
{
    [Fact]
    public void Bundle_ReadsBackToTheSameJsonAndRecords()
    {
        var setFile = Path.GetTempFileName();
        File.WriteAllText(setFile, """
            {"Parameters": {"Period": 20, "Factor": 2.5, "Label": "x", "Enabled": false, "Source": "Low",
                            "Frame": "m5", "Mode": 0, "Tint": "Blue"}}
            """);
        // Composition reads the set file, so the file can be deleted immediately afterwards.
        var type = ComposeAssembly(new MetaProvider { ParameterSets = new[] { setFile } }, FullIndicator()).MetaTypes.Single();
        File.Delete(setFile);
        var bundle = new MetaBundle { ApiVersion = SemanticVersion.Parse("1.2.3"), Timestamp = new DateTime(2026, 1, 2), Flags = type.Flags, Types = new[] { type } };

        var json = MetaSerializer.Instance.SerializeToBytes(bundle);
        var back = MetaSerializer.Instance.DeserializeFromBytes<MetaBundle>(json);

        // Identical text after a second serialization shows that one read-and-write cycle loses
        // and reorders nothing.
        Assert.Equal(Encoding.UTF8.GetString(json), Encoding.UTF8.GetString(MetaSerializer.Instance.SerializeToBytes(back)));
        Assert.Equal((bundle.ApiVersion, bundle.TargetFramework, bundle.Timestamp), (back.ApiVersion, back.TargetFramework, back.Timestamp));
        // Runtime types are checked separately from the values, so each parameter must come back
        // as the same MetaParameter subclass.
        Assert.Equal(type.Parameters.Select(p => p.GetType()), back.Types[0].Parameters.Select(p => p.GetType()));
        Assert.Equivalent(type.Parameters, back.Types[0].Parameters, strict: true);
        Assert.Equal(type.Lines, back.Types[0].Lines);
        Assert.Equal(type.Clouds, back.Types[0].Clouds);
    }

    [Fact]
    public void CustomAttributeArguments_AreTypedByTheirTypeName()
    {
        // A known type name types the value: Int32 gives 3, and Double[] gives a double array. An
        // unknown or missing type name turns the value into its text, so 4 becomes "4". An array
        // under a non-array type comes back as string[]. The named Int64 reads back as long 5L.
        var json = """
            {"TypeFullName": "Demo.NoteAttribute",
             "CtorArguments": [{"TypeFullName": "System.Int32", "Value": 3},
                               {"TypeFullName": "System.Double[]", "Value": [1.5, 2]},
                               {"TypeFullName": "Demo.Unknown", "Value": 4},
                               {"TypeFullName": "System.DateTime", "Value": ["a", "b"]},
                               {"Value": 6}],
             "NamedArguments": [{"Name": "Level", "TypeFullName": "System.Int64", "Value": 5}]}
            """;

        var attribute = MetaSerializer.Instance.DeserializeFromBytes<MetaCustomAttribute>(Encoding.UTF8.GetBytes(json));

        Assert.Equal(new object[] { 3, new[] { 1.5, 2 }, "4", new[] { "a", "b" }, "6" }, attribute.CtorArguments.Select(a => a.Value));
        Assert.IsType<string[]>(attribute.CtorArguments[3].Value);
        Assert.Equal(("Level", (object)5L), (attribute.NamedArguments[0].Name, attribute.NamedArguments[0].Value));
    }

    private sealed record Chart
    {
        /// <summary>
        /// The non-null default shows that an explicit null in the JSON is kept on reading, not
        /// replaced by Hour.
        /// </summary>
        public FramePeriod? Period { get; init; } = FramePeriod.Hour;
    }

    [Fact]
    public void FramePeriod_ReadsANullBackOverADefault()
    {
        var json = MetaSerializer.Instance.SerializeToBytes(new Chart { Period = null });

        Assert.Null(MetaSerializer.Instance.DeserializeFromBytes<Chart>(json).Period);
    }

    [Fact]
    public void Deserialize_ThrowsForAJsonNull()
    {
        // A JSON document that is just null throws InvalidOperationException instead of returning
        // null.
        Assert.Throws<InvalidOperationException>(() => MetaSerializer.Instance.DeserializeFromBytes<MetaBundle>("null"u8.ToArray()));
    }
}
