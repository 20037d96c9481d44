#nullable enable
namespace Core.AlgoFormat
{
    using System;
    using System.Text;

    /// <summary>
    /// Ordering is by Major, then Minor, then Patch. default(SemanticVersion) equals Empty (0.0.0).
    /// Components may be negative here, which the .NET Version type does not allow.
    /// </summary>
    [Serializable]
    public readonly struct SemanticVersion : IComparable<SemanticVersion>, IComparable<Version>, IEquatable<Version>,
        IEquatable<SemanticVersion>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SemanticVersion"/> type.
        /// </summary>
        public SemanticVersion(int Major, int Minor, int Patch) {
            this.Major = Major;
            this.Minor = Minor;
            this.Patch = Patch;
        }
        
        /// <summary>
        /// Represents and empty <see cref="SemanticVersion"/> value.
        /// </summary>
        public static readonly SemanticVersion Empty = new(0, 0, 0);
        
        /// <summary>
        /// Both '.' and '-' split components, and empty entries are dropped. So "1..2" parses as
        /// 1.2.0, and "1.2.3-beta" parses as 1.2.3 because only the first three pieces are read.
        /// Referencing the const declared below is fine, since constants do not depend on static
        /// initializer order.
        /// </summary>
        private static readonly char[] ParseSeparatorAsArray = {IdentifierSeparator, '-'};
        
        private const char IdentifierSeparator = '.';

        /// <summary>
        /// Gets or initializes the major version
        /// </summary>
        public int Major { get; init; }
        
        /// <summary>
        /// Gets or initializes the minor version
        /// </summary>
        public int Minor { get; init; }
        
        /// <summary>
        /// Gets or initializes the patch version
        /// </summary>
        public int Patch { get; init; }

        /// <summary>
        /// Compares the current version with another semantic version
        /// </summary>
        public int CompareTo(SemanticVersion other) {
            int result = Major.CompareTo(other.Major);
            if (result != 0) return result;
            result = Minor.CompareTo(other.Minor);
            if (result != 0) return result;
            return Patch.CompareTo(other.Patch);
        }

        /// <summary>
        /// Compares a semantic version with an old style version
        /// </summary>
        public int CompareTo(Version? other)
        {
            if (other == null)
            {
                // A null Version throws here, while Equals(Version) returns false for null. The
                // Version comparison operators below throw as well.
                throw new ArgumentNullException();
            }
            
            int result = Major.CompareTo(other.Major);
            if (result != 0) return result;
            result = Minor.CompareTo(other.Minor);
            if (result != 0) return result;
            // Version.Build is -1 when a Version has only major and minor, so 1.2.0 compares
            // greater than new Version(1, 2). Revision is ignored.
            return Patch.CompareTo(other.Build);
        }

        /// <summary>
        /// Tries to parse a version info value
        /// </summary>
        /// <param name="value">Value to parse</param>
        /// <param name="version">Output variable</param>
        public static bool TryParse(string value, out SemanticVersion version)
        {
            // Every failure path leaves version as Empty (0.0.0). value must be non-null because
            // Split is called on it directly.
            version = Empty;
            var components = value.Split(ParseSeparatorAsArray, StringSplitOptions.RemoveEmptyEntries);

            // Reached for an empty string or one made only of separators, such as ".-".
            if (components.Length < 1)
            {
                return false;
            }
            
            // A component outside the int range, such as 3000000000, fails TryParse and fails the
            // whole parse.
            if (!int.TryParse(components[0], out int major))
            {
                return false;
            }
            
            // Missing components default to zero: "4" gives 4.0.0 and "4.1" gives 4.1.0.
            int minor = 0;
            if (components.Length > 1 && !int.TryParse(components[1], out minor))
            {
                return false;
            }
            
            int patch = 0;
            if (components.Length > 2 && !int.TryParse(components[2], out patch))
            {
                return false;
            }
            
            version = new SemanticVersion(major, minor, patch);
            return true;
        }

        /// <summary>
        /// Parses a semantic version
        /// </summary>
        /// <param name="value">Value to parse</param>
        /// <exception cref="FormatException">Value was not well formatted</exception>
        public static SemanticVersion Parse(string value)
        {
            if(!TryParse(value, out var version))
            {
                throw new FormatException($"Invalid version format of value \"{value}\"");
            }
            return version;
        }

        /// <summary>
        /// Determines whether the value on the left side is lower than the value on the right side
        /// </summary>
        public static bool operator <(SemanticVersion left, SemanticVersion right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is greater than the value on the right side
        /// </summary>
        public static bool operator >(SemanticVersion left, SemanticVersion right)
        {
            return left.CompareTo(right) > 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is lower or equal than the value on the right side
        /// </summary>
        public static bool operator <=(SemanticVersion left, SemanticVersion right)
        {
            return left.CompareTo(right) <= 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is greater or equal than the value on the right side
        /// </summary>
        public static bool operator >=(SemanticVersion left, SemanticVersion right)
        {
            return left.CompareTo(right) >= 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is lower than the value on the right side
        /// </summary>
        public static bool operator <(SemanticVersion left, Version right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is greater than the value on the right side
        /// </summary>
        public static bool operator >(SemanticVersion left, Version right)
        {
            return left.CompareTo(right) > 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is lower or equal than the value on the right side
        /// </summary>
        public static bool operator <=(SemanticVersion left, Version right)
        {
            return left.CompareTo(right) <= 0;
        }

        /// <summary>
        /// Determines whether the value on the left side is greater or equal than the value on the right side
        /// </summary>
        public static bool operator >=(SemanticVersion left, Version right)
        {
            return left.CompareTo(right) >= 0;
        }
        
        /// <summary>
        /// Explicitly converts a <see cref="SemanticVersion"/> type to a .NET type.
        /// </summary>
        public static explicit operator Version(SemanticVersion version) {
            // Version's constructor throws ArgumentOutOfRangeException for any negative component.
            // A SemanticVersion built directly, or converted from a two-part Version, can hold
            // one.
            return new Version(version.Major, version.Minor, version.Patch);
        }
        
        /// <summary>
        /// Implicitly converts a <see cref="Version"/> type to a <see cref="SemanticVersion"/>.
        /// </summary>
        public static implicit operator SemanticVersion(Version version) {
            // Patch takes Version.Build, which is -1 for a two-part Version, so new Version(1, 2)
            // becomes 1.2.-1 and cannot be converted back. Revision is dropped, and a null Version
            // throws NullReferenceException.
            return new SemanticVersion(version.Major, version.Minor, version.Build);
        }

        /// <summary>
        /// Determines whether the current version is equal to another .NET Version
        /// </summary>
        /// <param name="other">Other version</param>
        public bool Equals(Version? other)
        {
            if (other == null)
            {
                return false;
            }

            return Major == other.Major && Minor == other.Minor && Patch == other.Build;
        }
        
        /// <summary>
        /// Returns a string representation of the object
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder(11);
            sb.Append(Major);
            sb.Append(IdentifierSeparator);
            sb.Append(Minor);
            sb.Append(IdentifierSeparator);
            sb.Append(Patch);
            return sb.ToString();
        }

        /// <summary>
        /// Determines whether the current version is not equal to another <see cref="SemanticVersion"/>
        /// </summary>
        /// <param name="left">Version to compare with</param>
        /// <param name="right">Version to compare to</param>
        /// <returns></returns>
        public static bool operator !=(SemanticVersion left, SemanticVersion right)
        {
            return !(left == right);
        }
        
        /// <summary>
        /// Determines whether the current version is equal to another <see cref="SemanticVersion"/>
        /// </summary>
        /// <param name="left">Version to compare with</param>
        /// <param name="right">Version to compare to</param>
        /// <returns></returns>
        public static bool operator ==(SemanticVersion left, SemanticVersion right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Gets the hash code of the instance
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked {
                // Hashes the same three fields that Equals compares, so equal versions hash alike.
                // unchecked lets the multiplication wrap instead of throwing in a checked build.
                var hashCode = Major;
                hashCode = hashCode * -1521134295 + Minor;
                hashCode = hashCode * -1521134295 + Patch;
                return hashCode;
            }
        }

        /// <summary>
        /// Determines whether the current version is equal to given object
        /// </summary>
        /// <param name="obj">Version to compare to</param>
        public override bool Equals(object? obj)
        {
            // A boxed Version is not matched here, so this returns false for it even where
            // Equals(Version) would return true.
            return obj is SemanticVersion version && Equals(version);
        }
        
        /// <summary>
        /// Determines whether the current version is equal to given object
        /// </summary>
        /// <param name="other">Version to compare to</param>
        public bool Equals(SemanticVersion other)
        {
            return Major == other.Major && Minor == other.Minor && Patch == other.Patch;
        }

        /// <summary>
        /// Deconstructs the version into its components
        /// </summary>
        public void Deconstruct(out int Major, out int Minor, out int Patch)
        {
            Major = this.Major;
            Minor = this.Minor;
            Patch = this.Patch;
        }
    }
}
