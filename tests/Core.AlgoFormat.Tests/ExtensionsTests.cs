/*
 * Tests the MetaType extensions and helpers: picking the publish folder from the types' combined
 * kind flags, classifying a type by its flags and Guid, filtering source archive paths, turning a
 * string into a 32-byte array, and formatting error codes.
 */
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Extensions;

namespace Core.AlgoFormat.Tests;

public class ExtensionsTests
{
    [Theory]
    [InlineData(MetaFlags.Robot | MetaFlags.Indicator, "Indicators")]
    [InlineData(MetaFlags.Plugin | MetaFlags.Robot, "Robots")]
    [InlineData(MetaFlags.Plugin, "Plugins")]
    public void TryGetPublishDir_PicksTheKindFolder(MetaFlags flags, string kindFolder)
    {
        // The Plugin bit goes on the second type and the other bits on the first, so the folder is
        // chosen from the union. Robot | Indicator gives Indicators, Plugin | Robot gives Robots,
        // and Plugin alone gives Plugins.
        var types = new[] { new MetaType { Flags = flags & ~MetaFlags.Plugin }, new MetaType { Flags = flags & MetaFlags.Plugin } };

        Assert.True(types.TryGetPublishDir(out var publishDir));
        // The publish directory is expected to end in Sources followed by the kind folder.
        Assert.Equal(("Sources", kindFolder), (Path.GetFileName(Path.GetDirectoryName(publishDir)), Path.GetFileName(publishDir)));
    }

    [Fact]
    public void TryGetPublishDir_FailsWithoutAKind()
    {
        // Sample is not a kind, so the call fails and leaves publishDir null.
        Assert.False(new[] { new MetaType { Flags = MetaFlags.Sample } }.TryGetPublishDir(out var publishDir));
        Assert.Null(publishDir);
    }

    [Fact]
    public void KindFlags_ClassifyTypes()
    {
        // Inbuilt is expected here with the Sample flag and a non-empty Guid; clearing only the
        // Guid makes it false.
        var inbuilt = new MetaType { Flags = MetaFlags.Indicator | MetaFlags.Sample, Guid = Guid.NewGuid() };
        var robot = new MetaType { Flags = MetaFlags.Robot | MetaFlags.Plugin };

        Assert.Equal(MetaFlags.Indicator | MetaFlags.Sample | MetaFlags.Robot | MetaFlags.Plugin, new[] { inbuilt, robot }.AggregateFlags());
        Assert.Equal((true, false, false, true), (inbuilt.IsIndicator(), inbuilt.IsRobot(), inbuilt.IsPlugin(), inbuilt.IsInbuilt()));
        Assert.Equal((false, true, true, false), (robot.IsIndicator(), robot.IsRobot(), robot.IsPlugin(), robot.IsInbuilt()));
        Assert.False((inbuilt with { Guid = Guid.Empty }).IsInbuilt());
        Assert.True(inbuilt.Flags.IsSample());
        Assert.False(robot.Flags.IsSample());
    }

    [Theory]
    [InlineData("Indicators/Sample.cs", true)]
    [InlineData("Sample.cs", true)]
    [InlineData("Sample/Bin/Sample.dll", false)]
    [InlineData("Sample/Sample.csproj.USER", false)]
    public void IsValidSourceEntry_SkipsBuildAndToolFolders(string path, bool expected)
    {
        // Build output under Bin and .csproj.USER files are expected to be skipped; loose or
        // Indicators-folder sources are kept.
        Assert.Equal(expected, PathUtils.IsValidSourceEntry(path));
    }

    [Fact]
    public void ToByteArray_TakesTheFirst32CharactersOrTheFormatKey()
    {
        // Null gives 32 zero bytes, a longer string gives its first 32 characters as UTF-8, and a
        // string shorter than 32 throws.
        Assert.Equal(new byte[32], ((string)null!).ToByteArray());
        Assert.Equal("0123456789abcdef0123456789ABCDEF"u8.ToArray(), "0123456789abcdef0123456789ABCDEF-tail".ToByteArray());
        Assert.Throws<ArgumentOutOfRangeException>(() => "short".ToByteArray());
    }

    [Fact]
    public void ErrorCodes_FormatAsCtAndFourDigits()
    {
        var error = new BundleException(BundleErrorCode.DuplicatedOutputName, "duplicate");

        // DuplicatedOutputName formats as CT0122, the code that ComposeTests expects for a
        // repeated output name.
        Assert.Equal("CT0122", error.ErrorCode.Format());
        Assert.NotEqual(BundleErrorCode.AlgoTypeNotFound, BundleErrorCode.TooManyAlgoTypesFound);
    }
}
