/*
 * Describes a version pattern of one to four numeric components, where -1 stands for a wildcard
 * and "*" in text becomes -1. TryParse splits dotted text, parses each part with ParseComponent
 * and picks a constructor by the part count. MatchesVersion parses a System.Version and passes it
 * to Includes, which compares component by component and skips wildcards and unset components.
 */
using System;
using System.Globalization;

namespace App.Storage
{
    internal sealed partial class VersionSpec
    {
        /// <summary>
        /// -1 means any major. A null minor, revision or specialRevision is unspecified and matches
        /// anything, just as -1 does.
        /// </summary>
        int major;
        int? minor;
        int? revision;
        int? specialRevision;

        /// <summary>
        /// 지정된 버전 문자열의 형식이 올바르지 않을 경우 false 를 반환
        /// </summary>
        public static bool TryParse(string input, out VersionSpec versionString)
        {
            versionString = null;

            if (string.IsNullOrEmpty(input))
                return false;

            // Split keeps empty entries, so "1..2" yields an empty part that ParseComponent
            // rejects. Parts after the fourth are never read, so "1.2.3.4.5" parses as 1.2.3.4.
            // For example, "2.*" gives major 2 and minor -1.
            string[] strTemp = input.Split(new[] { '.' });
            int count = strTemp.Length;

            int? buf = ParseComponent(strTemp[0]);
            if (!buf.HasValue)
                return false;

            if (count <= 1)
            {
                versionString = new VersionSpec(buf.Value);
                return true;
            }

            int? elm = ParseComponent(strTemp[1]);
            if (!elm.HasValue)
                return false;

            if (count <= 2)
            {
                versionString = new VersionSpec(buf.Value, elm.Value);
                return true;
            }

            int? add = ParseComponent(strTemp[2]);
            if (!add.HasValue)
                return false;

            if (count > 3)
            {
                int? and = ParseComponent(strTemp[3]);
                if (!and.HasValue)
                    return false;

                versionString = new VersionSpec(buf.Value, elm.Value, add.Value, and.Value);
                return true;
            }

            versionString = new VersionSpec(buf.Value, elm.Value, add.Value);
            return true;
        }

        public bool MatchesVersion(string version)
        {
            if (version == null)
                throw new ArgumentNullException(nameof(version));

            Version parsed;
            // Version.TryParse needs two to four components, so "5" fails here and returns false
            // even though TryParse above accepts "5".
            if (!Version.TryParse(version, out parsed))
                return false;

            return Includes(parsed);
        }

        public bool Includes(Version version)
        {
            if (version == null)
                throw new ArgumentNullException(nameof(version));

            // Build is checked against revision and Version.Revision against specialRevision.
            // Example: the spec 1.* against 1.7.3 gives major equal, minor a wildcard and revision
            // null, so the result is true. The spec 1.2.0 against "1.2" gives false, because Build
            // there is -1.
            if (this.major != -1 && version.Major != this.major)
                return false;
            if (this.minor.HasValue && this.minor.Value != -1 && this.minor.Value != version.Minor)
                return false;
            if (this.revision.HasValue && this.revision.Value != -1 && this.revision.Value != version.Build)
                return false;
            if (this.specialRevision.HasValue && this.specialRevision.Value != -1 && this.specialRevision.Value != version.Revision)
                return false;

            return true;
        }

        /// <summary>
        /// -1 is allowed as the wildcard, and anything lower is rejected.
        /// </summary>
        public VersionSpec(int major)
        {
            if (major < -1)
                throw new ArgumentOutOfRangeException(nameof(major));

            this.major = major;
        }

        public VersionSpec(int major, int minor)
        {
            if (major < -1)
                throw new ArgumentOutOfRangeException(nameof(major));
            if (minor < -1)
                throw new ArgumentOutOfRangeException(nameof(minor));

            this.major = major;
            this.minor = minor;
        }

        static int? ParseComponent(string input)
        {
            if (input == "*")
                return -1;

            int value;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, so " 3" and
            // "+2" parse. Values beyond int.MaxValue fail and give null.
            if (!int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return null;

            // Rejects negatives such as "-1", so a wildcard can come only from "*".
            if (value < 0)
                return null;

            return value;
        }
    }
}
