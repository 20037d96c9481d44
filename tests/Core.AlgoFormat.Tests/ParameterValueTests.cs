/*
 * Checks how each MetaParameter kind turns a raw value into its typed value, and which values it
 * refuses. ParseValue is given raw objects such as a long or an int, and ParseTypedValue is given
 * text. A value outside the parameter throws ArgumentOutOfRangeException, but unreadable colour
 * text does not.
 */
using Core.Domain.Primitives;

namespace Core.AlgoFormat.Tests;

public class ParameterValueTests
{
    /// <summary>
    /// Shared enum parameter with only the values 0 and 1. Value 2 is rejected, and an int 1 reads
    /// back as long 1L.
    /// </summary>
    private static readonly MetaEnumParameter Mode = new() { PropertyName = "Mode", EnumValues = new[] { new MetaEnumValue { Name = "Fast", Value = 0 }, new MetaEnumValue { Name = "Slow", Value = 1 } } };

    [Fact]
    public void ParseValue_GivesEachKindItsValue()
    {
        // A long 7L comes back as int 7 for the int kind.
        Assert.Equal(7, new MetaIntParameter().ParseValue(7L));
        Assert.Equal(2.5, new MetaDoubleParameter().ParseTypedValue("2.5"));
        Assert.True(new MetaParameter<bool>().ParseTypedValue("True"));
        Assert.Equal("a", new MetaParameter<string>().ParseValue("a"));
        Assert.Equal(1L, Mode.ParseValue(1));
        Assert.Equal(new Color(0, 128, 0, 255), new MetaColorParameter().ParseTypedValue("green"));
        // The colour accepts a name or hex text. With eight hex digits the first pair is alpha, as
        // the expected Color(0x33, 0x66, 0x99, 0x80) shows.
        Assert.Equal(new Color(0x33, 0x66, 0x99, 0x80), new MetaColorParameter().ParseTypedValue("#80336699"));
        Assert.Equal("Typical", new MetaSeriesParameter().ParseTypedValue("Typical").FriendlyName);
        Assert.Equal("M1", new MetaFramePeriodParameter().ParseTypedValue("Monthly").ToShortName());
    }

    [Theory]
    [InlineData("Minute15", "m15")]
    [InlineData("Hour", "h1")]
    [InlineData("Weekly", "W1")]
    [InlineData("m1", "m1")]
    [InlineData("M1", "M1")]
    public void FramePeriodParameter_ReadsShortNamesAndUnitWords(string text, string expected)
    {
        // Short names keep their case, so "m1" and "M1" stay different periods. Unit words such as
        // "Hour" and "Weekly" map to h1 and W1.
        Assert.Equal(expected, new MetaFramePeriodParameter().ParseTypedValue(text).ToShortName());
    }

    /// <summary>
    /// Each pair is a value outside its parameter: 11 above a maximum of 10, 0.4 below a minimum of
    /// 0.5, an enum value that is not listed, and period or series text the parameter does not
    /// recognise.
    /// </summary>
    public static TheoryData<MetaParameter, object> RejectedValues() => new()
    {
        { new MetaIntParameter { MinValue = 1, MaxValue = 10 }, 11 },
        { new MetaDoubleParameter { MinValue = 0.5, MaxValue = 1 }, 0.4 },
        { Mode, 2 },
        { new MetaFramePeriodParameter(), "Hour0" },
        { new MetaFramePeriodParameter(), "Second" },
        { new MetaSeriesParameter(), "Volume" },
    };

    [Theory]
    [MemberData(nameof(RejectedValues))]
    public void ParseValue_RejectsAValueOutsideTheParameter(MetaParameter parameter, object value)
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => parameter.ParseValue(value));
    }

    [Fact]
    public void ColorParameter_GivesEmptyForUnreadableText()
    {
        // Text too short to read as a colour returns Color.Empty instead of throwing.
        Assert.Equal(Color.Empty, new MetaColorParameter().ParseTypedValue("#12"));
    }
}
