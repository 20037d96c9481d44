using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Core.AlgoFormat.Extensions
{
    /// <summary>
    /// Resolves where sources of each kind are published and classifies single metadata entries by
    /// their flags.
    /// </summary>
    public static class MetaExtensions
    {
        private const string PlatformName = "cAlgo";
        private const string SourcesFolderName = "Sources";
        private const string IndicatorsFolderName = "Indicators";
        private const string RobotsFolderName = "Robots";
        private const string PluginsFolderName = "Plugins";

        /// <summary>
        /// Try to retrieve the publish directory from the metadata.
        /// It uses the type of the metadata and the documents directory (the user profile directory on macOS),
        /// where the <see cref="PlatformName"/> directory is situated, to construct the publish directory.
        /// </summary>
        /// <param name="this">The metadata collection. Usually generated during the compose operation.</param>
        /// <param name="publishDir">The output result publish directory.</param>
        /// <returns>True if publish directory value could be evaluated from the <paramref name="this"/> parameter.
        /// False otherwise.</returns>
        public static bool TryGetPublishDir(this IEnumerable<MetaType> @this,
            [NotNullWhen(true)] out string? publishDir)
        {
            // Assigned up front so the out parameter is null on the false path.
            publishDir = null;
            // An empty collection aggregates to no flags, so the method returns false.
            var flags = AggregateFlags(@this);
            var userProfileDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // On macOS the platform folder sits under the user profile rather than the documents
            // folder.
            if (OperatingSystem.IsMacOS())
            {
                userProfileDir =
                    Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }

            // For example "<documents>/cAlgo/Sources"; the kind folder is appended below.
            var sourcesPath = Path.Combine(userProfileDir, PlatformName, SourcesFolderName);
            // Order sets precedence when several kind flags are combined: Indicator beats Robot,
            // which beats Plugin.
            if ((flags & MetaFlags.Indicator) != 0)
                publishDir = Path.Combine(sourcesPath, IndicatorsFolderName);
            else if ((flags & MetaFlags.Robot) != 0)
                publishDir = Path.Combine(sourcesPath, RobotsFolderName);
            else if ((flags & MetaFlags.Plugin) != 0)
                publishDir = Path.Combine(sourcesPath, PluginsFolderName);
            else return false;

            // Reached only after one of the three branches assigned publishDir.
            return true;
        }

        /// <summary>
        /// Aggregate all flags by using <see cref="Enumerable.Aggregate{TSource,TAccumulate}(System.Collections.Generic.IEnumerable{TSource},TAccumulate,System.Func{TAccumulate,TSource,TAccumulate})"/>
        /// </summary>
        /// <param name="this">The metadata collection.</param>
        /// <returns>Computed flags.</returns>
        public static MetaFlags AggregateFlags(this IEnumerable<MetaType> @this)
            => @this.Aggregate(default(MetaFlags),
                (flags, metadata) => flags | metadata.Flags);

        /// <summary>
        /// Checks wether the meta collection is an indicator.
        /// </summary>
        /// <param name="this">The meta collection.</param>
        /// <returns>True if the collection is an indicator, false otherwise.</returns>
        public static bool IsIndicator(this MetaType @this)
            => (@this.Flags & MetaFlags.Indicator) != 0;

        /// <summary>
        /// Checks wether the meta collection is a robot.
        /// </summary>
        /// <param name="this">The meta collection.</param>
        /// <returns>True if the collection is a robot, false otherwise.</returns>
        public static bool IsRobot(this MetaType @this)
            => (@this.Flags & MetaFlags.Robot) != 0;

        /// <summary>
        /// Checks wether the meta collection is a plugin.
        /// </summary>
        /// <param name="this">The meta collection.</param>
        /// <returns>True if the collection is a plugin, false otherwise.</returns>
        public static bool IsPlugin(this MetaType @this)
            => (@this.Flags & MetaFlags.Plugin) != 0;

        /// <summary>
        /// Checks wether the meta collection belongs to a 
        /// built-in indicator.
        /// </summary>
        /// <param name="this">The meta collection.</param>
        /// <returns>True if the collection is a built-in indicator, false otherwise.</returns>
        public static bool IsInbuilt(this MetaType @this)
            => @this.IsIndicator() && @this.Guid != Guid.Empty;
    }
}
