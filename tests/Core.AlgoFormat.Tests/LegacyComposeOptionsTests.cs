/*
 * Tests the legacy compose options. The Null options throw from both members. The GAC-backed
 * options forward the provider flags and build the assembly list from the GAC folders matching the
 * process bitness, with the API library last. The listing is captured through an override, so no
 * assembly is loaded.
 */
using Core.AlgoFormat.Compose;
using Core.AlgoFormat.Compose.ReflectionProxy;

namespace Core.AlgoFormat.Tests;

public class LegacyComposeOptionsTests
{
    /// <summary>
    /// Captures the path list and returns an empty context instead of loading anything, so the test
    /// files can be empty.
    /// </summary>
    private sealed class RecordingOptions : LegacyComposeOptionsFromGac
    {
        public IList<string> Paths { get; private set; } = Array.Empty<string>();

        protected override IReflectionContext GetReflectionContext(IList<string> assemblyPaths)
        {
            Paths = assemblyPaths;
            return new ContextProxy(new AssemblyProxy("Empty"));
        }
    }

    [Fact]
    public void NullOptions_FailLoudly()
    {
        // Both members of the Null options are expected to throw NotSupportedException.
        Assert.Throws<NotSupportedException>(() => LegacyComposeOptions.Null.MetaProvider);
        Assert.Throws<NotSupportedException>(() => LegacyComposeOptions.Null.CreateReflectionContext());
    }

    [Fact]
    public void OptionsFromGac_ForwardTheProviderOptionsAndListGacAssembliesThenTheApiLibrary()
    {
        // Off Windows the Windows folder is empty, so the GAC folders are relative folder names
        // that hold backslashes; the test lays them out in a temporary working directory.
        var workDir = Directory.CreateTempSubdirectory("gac").FullName;
        var msil = Path.Combine(workDir, @"Microsoft.NET\assembly\GAC_MSIL", "System.Core");
        // The folder of the other bitness is not scanned, and the matching one is missing.
        var otherGac = Path.Combine(workDir, Environment.Is64BitOperatingSystem ? @"Microsoft.NET\assembly\GAC_32" : @"Microsoft.NET\assembly\GAC_64");
        Directory.CreateDirectory(msil);
        Directory.CreateDirectory(otherGac);
        // The resources assembly and the file in the other-bitness folder are both expected to be
        // left out of the list.
        foreach (var file in new[] { Path.Combine(msil, "System.Core.dll"), Path.Combine(msil, "System.Core.resources.dll"), Path.Combine(otherGac, "mscorlib.dll") })
        {
            File.WriteAllBytes(file, Array.Empty<byte>());
        }

        var options = new RecordingOptions { AllowInternals = true, AllowStaticProperties = true, ApiLibraryPath = "/api/Algo.API.dll" };
        ILegacyComposeOptions legacy = options;
        var previousDir = Environment.CurrentDirectory;
        // The GAC folders resolve against the working directory, so it is switched for the call.
        // The finally block restores it and deletes the folder even if the call throws.
        Environment.CurrentDirectory = workDir;
        try
        {
            legacy.CreateReflectionContext();
        }
        finally
        {
            Environment.CurrentDirectory = previousDir;
            Directory.Delete(workDir, true);
        }

        var provider = legacy.MetaProvider;
        Assert.True(provider.AllowInternals && provider.AllowStaticProperties);
        // Only System.Core.dll comes from the GAC, followed by the API library, which is passed on
        // exactly as configured.
        Assert.Equal(new[] { "System.Core.dll", "Algo.API.dll" }, options.Paths.Select(Path.GetFileName));
        Assert.Equal("/api/Algo.API.dll", options.Paths[^1]);
    }
}
