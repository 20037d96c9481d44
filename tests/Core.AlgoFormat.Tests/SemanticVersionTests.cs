/*
 * Pins how SemanticVersion parses text, compares with and converts to and from System.Version,
 * deconstructs, and rejects bad text. TryParse reports failure and yields Empty, while Parse
 * throws FormatException for the same text.
 */
namespace Core.AlgoFormat.Tests;

public class SemanticVersionTests
{
    [Fact]
    public void Version_ParsesComparesConvertsAndPrints()
    {
        var version = SemanticVersion.Parse("1.2.3");

        // "1.10" is newer than "1.2.3" because parts compare as numbers, not as text.
        Assert.True(SemanticVersion.TryParse("1.10", out var newer));
        Assert.True(version < newer && newer >= version && version != newer);
        Assert.True(version > new Version(1, 2, 2) && version <= new Version(1, 2, 3));
        Assert.True(version.Equals(new Version(1, 2, 3)));
        Assert.Equal(new Version(1, 2, 3), (Version)version);
        Assert.Equal(version, (SemanticVersion)new Version(1, 2, 3, 4));
        Assert.Equal("1.10.0", newer.ToString());
        var (major, minor, patch) = version;
        Assert.Equal((1, 2, 3), (major, minor, patch));
    }

    [Theory]
    [InlineData("1..2", "1.2.0")]
    [InlineData("1.2.3-beta", "1.2.3")]
    [InlineData("4", "4.0.0")]
    public void Parse_SplitsOnDotsAndDashesAndSkipsEmptyParts(string text, string expected)
    {
        // Empty parts are skipped, and the text after a dash does not appear in the result: "1..2"
        // gives 1.2.0, and "1.2.3-beta" gives 1.2.3.
        Assert.Equal(expected, SemanticVersion.Parse(text).ToString());
    }

    /// <summary>
    /// Rejected text: a non-numeric part, nothing but separators, and a part too large to parse.
    /// </summary>
    [Theory]
    [InlineData("x.1")]
    [InlineData(".-")]
    [InlineData("1.3000000000")]
    public void TryParse_FailsAndLeavesEmpty(string text)
    {
        Assert.False(SemanticVersion.TryParse(text, out var version));
        Assert.Equal(SemanticVersion.Empty, version);
        Assert.Throws<FormatException>(() => SemanticVersion.Parse(text));
    }

    [Fact]
    public void CompareTo_TakesATwoPartVersionAsLowerThanPatchZero()
    {
        // A two-part System.Version has a Build of -1. As a result, "1.2", which parses to 1.2.0,
        // is greater than and not equal to Version(1, 2).
        Assert.True(SemanticVersion.Parse("1.2") > new Version(1, 2));
        Assert.False(SemanticVersion.Parse("1.2").Equals(new Version(1, 2)));
    }
}
