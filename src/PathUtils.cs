using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.AlgoFormat
{
    public static class PathUtils
    {
        /// <summary>
        /// Directory names that should be treated as source control noise.
        /// </summary>
        private static readonly HashSet<string> SourceIgnoreDirectoryNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "obj",
            "bin",
            ".vs",
            ".git",
            ".backup",
            ".idea",
            ".vscode",
        };

        private static readonly HashSet<string> SourceIgnoreFileExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".user",
            ".suo",
            ".tmp",
            ".backup",
            ".algo",
        };

        private static readonly char[] DirectorySeparators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        /// <summary>
        /// Checks whether a source path is safe to include in source control.
        /// </summary>
        public static bool IsValidSourceEntry(string relativePath)
        {
            string extension = Path.GetExtension(relativePath);
            // Matching is case-insensitive, so "App.USER" is rejected like "app.user".
            if (SourceIgnoreFileExtensions.Contains(extension))
                return false;

            // A path with no directory part yields an empty segment, which is never in the set, so
            // only the extension check applies.
            return (Path.GetDirectoryName(relativePath) ?? string.Empty)
                .Split(DirectorySeparators)
                .All(d => !SourceIgnoreDirectoryNames.Contains(d));
        }

        internal static string GetRelativePath(string relativeTo, string path)
        {
            // The base is a directory: without a trailing separator Uri would take its last segment
            // as a file name.
            var baseUri = new Uri(Path.EndsInDirectorySeparator(relativeTo) ? relativeTo : relativeTo + Path.DirectorySeparatorChar);
            var targetUri = new Uri(path);
            var relative = baseUri.MakeRelativeUri(targetUri);
            // Paths with no common root, such as different drives, give an absolute URI, so the
            // original path is returned unchanged.
            if (relative.IsAbsoluteUri)
                return path;
            // MakeRelativeUri yields '/'-separated, percent-escaped text, so it is unescaped and
            // switched to the platform separator; "a b/c.cs" comes back as "a b\c.cs" on Windows.
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
