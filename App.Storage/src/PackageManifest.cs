/*
 * Holds a package manifest's text fields and a byte-array digest, each with a plain read/write
 * property and no validation. A copy constructor gives an independent duplicate, cloning the
 * digest so the two objects never share one array.
 */
using System;

namespace App.Storage
{
    internal sealed class PackageManifest
    {
        string publisher;
        string vendor;
        string url;
        string name;
        string channel;
        byte[] digest;

        public string Publisher
        {
            get { return publisher; }
            set { publisher = value; }
        }

        public string Vendor
        {
            get { return vendor; }
            set { vendor = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a caller that changes its bytes changes
        /// this manifest.
        /// </summary>
        public byte[] Digest
        {
            get { return digest; }
            set { digest = value; }
        }

        public PackageManifest()
        {
        }

        public PackageManifest(PackageManifest source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            publisher = source.Publisher;
            name = source.Name;
            channel = source.Channel;
            url = source.Url;
            vendor = source.Vendor;

            // A null digest stays null in the copy. Otherwise Clone makes a shallow copy, which is
            // a full copy for a byte array.
            if (source.Digest != null)
                digest = (byte[])source.Digest.Clone();
        }
    }
}
