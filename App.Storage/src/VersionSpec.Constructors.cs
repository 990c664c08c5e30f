using System;

namespace App.Storage
{
    internal sealed partial class VersionSpec
    {
        public VersionSpec(int major, int minor, int revision) : this(major, minor)
        {
            if (revision < -1)
                throw new ArgumentOutOfRangeException(nameof(revision));

            this.revision = revision;
        }

        public VersionSpec(int major, int minor, int revision, int specialRevision) : this(major, minor, revision)
        {
            if (specialRevision < -1)
                throw new ArgumentOutOfRangeException(nameof(specialRevision));

            this.specialRevision = specialRevision;
        }
    }
}
