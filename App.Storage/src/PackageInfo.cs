/*
 * Holds six optional text fields describing a package. Each field has a plain read/write property
 * with no validation, so any of them may be null. A copy constructor duplicates another instance
 * field by field.
 */
using System;

namespace App.Storage
{
    internal sealed class PackageInfo
    {
        string summary;
        string name;
        string author;
        string homepage;
        string license;
        string copyright;

        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public string Homepage
        {
            get { return homepage; }
            set { homepage = value; }
        }

        public string License
        {
            get { return license; }
            set { license = value; }
        }

        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        public PackageInfo()
        {
        }

        /// <summary>
        /// Throws on a null source. Strings are immutable, so sharing the references still gives a
        /// copy whose setters don't affect the source.
        /// </summary>
        public PackageInfo(PackageInfo source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            summary = source.Summary;
            name = source.Name;
            author = source.Author;
            homepage = source.Homepage;
            license = source.License;
            copyright = source.Copyright;
        }
    }
}
