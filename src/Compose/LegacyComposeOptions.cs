using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.AlgoFormat.Compose.ReflectionProxy;
using Core.AlgoFormat.Extensions;

namespace Core.AlgoFormat.Compose
{
    /// <summary>
    /// Holds a shared null options instance for callers that have no legacy compose options.
    /// </summary>
    public static class LegacyComposeOptions
    {
        /// <summary>
        /// The Null object used to avoid unnecessary checks for null.
        /// </summary>
        public static readonly ILegacyComposeOptions Null = new NullOptions();

        /// <summary>
        /// The Null object implementation.
        /// </summary>
        private class NullOptions : ILegacyComposeOptions
        {
            /// <summary>
            /// Any use of the null options fails loudly instead of yielding empty metadata.
            /// </summary>
            public IMetaProvider MetaProvider => throw new NotSupportedException();

            public IReflectionContext CreateReflectionContext() => throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This reflection context adds legacy GAC assemblies.
    /// In old Type code, there were dependencies on assemblies from the GAC directories
    /// as a way of obtaining the necessary reflection pieces of data.
    /// With this new implementation, that is no longer a thing so we need a way to add these missing pieces.
    /// </summary>
    public abstract class LegacyComposeOptionsFromGac : ILegacyComposeOptions
    {
        /// <summary>
        /// Appended after the GAC paths, so it is the last entry of the reflection assembly list.
        /// </summary>
        public string ApiLibraryPath { get; set; } = string.Empty;
        private readonly MetaProvider _metaProvider;

        /// <summary>
        /// Each instance owns its own meta provider; the options below forward to it.
        /// </summary>
        protected LegacyComposeOptionsFromGac()
        {
            _metaProvider = new MetaProvider();
        }

        public bool AllowInternals
        {
            get => _metaProvider.AllowInternals;
            set => _metaProvider.AllowInternals = value;
        }

        public bool AllowStaticProperties
        {
            get => _metaProvider.AllowStaticProperties;
            set => _metaProvider.AllowStaticProperties = value;
        }

        IMetaProvider ILegacyComposeOptions.MetaProvider => _metaProvider;

        IReflectionContext ILegacyComposeOptions.CreateReflectionContext()
        {
            // Append returns a new list, so the shared cached GAC path array stays unchanged
            // between calls.
            return GetReflectionContext(ArrayExtensions.Append(LegacyGacAssemblySource.AssemblyPaths, ApiLibraryPath));
        }

        /// <summary>
        /// Subclasses decide how the given paths are loaded into a reflection context.
        /// </summary>
        protected abstract IReflectionContext GetReflectionContext(IList<string> assemblyPaths);

        /// <summary>
        /// Scans the GAC once per process and caches the resulting file list.
        /// </summary>
        private static class LegacyGacAssemblySource
        {
            public static string[] AssemblyPaths
            {
                get
                {
                    // Fast path without locking once the scan has finished.
                    if (_assemblyPaths is not null)
                        return _assemblyPaths;

                    // The scan runs outside the lock, so concurrent first callers may each scan,
                    // but only the first result is kept.
                    var paths = GetGacAssemblyPaths();
                    lock (Sync)
                    {
                        // Value was assigned between first check and obtaining the lock.
                        if (_assemblyPaths is not null)
                            return _assemblyPaths;

                        _assemblyPaths = paths;
                    }

                    return _assemblyPaths;
                }
            }

            private static string[] GetGacAssemblyPaths()
            {
                // Resource satellite assemblies are excluded since they hold no types to reflect
                // on; a GAC folder that does not exist, as off Windows, adds nothing.
                return (from gacDir in GetGacDirectories()
                        where Directory.Exists(gacDir)
                        from path in Directory.EnumerateFiles(gacDir, "*.dll", SearchOption.AllDirectories)
                        where !path.EndsWith(".resources.dll", StringComparison.OrdinalIgnoreCase)
                        select path)
                    .ToArray();
            }

            /// <summary>
            /// Yields the architecture-neutral GAC and then the one matching the OS bitness.
            /// </summary>
            private static IEnumerable<string> GetGacDirectories()
            {
                // Off Windows this folder path may be empty, so the combined paths are relative.
                var windowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                yield return Path.Combine(windowsDirectory, GacMsil);
                yield return Path.Combine(windowsDirectory, Environment.Is64BitOperatingSystem ? Gac64 : Gac32);
            }

            private const string GacMsil = "Microsoft.NET\\assembly\\GAC_MSIL";
            private const string Gac64 = "Microsoft.NET\\assembly\\GAC_64";
            private const string Gac32 = "Microsoft.NET\\assembly\\GAC_32";
            private static readonly object Sync = new();
            private static string[]? _assemblyPaths;
        }
    }
}
