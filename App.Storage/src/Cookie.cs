/*
 * Holds a cookie's name, path, domain and flags, turns them into a header string, and parses such
 * a string back into a Cookie. Header builds the string once and caches it in _header. Every
 * setter clears that cache, so the next read rebuilds the string from the current fields, and
 * ToString returns the same cached value. Parse splits the input into segments, uses the first as
 * the name, and passes later key/value segments to the matching setters.
 */
using System;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// Cookie with its attributes.
    /// </summary>
    internal sealed class Cookie
    {
        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <value>
        /// The Name value.
        /// </value>
        public string Name
        {
            get { return _name; }
            set
            {
                // Clearing _header makes the next Header read rebuild the string with the new
                // value. The Domain, Path and Flags setters do the same.
                _name = value;
                _header = null;
            }
        }

        /// <summary>
        /// Gets the Domain.
        /// </summary>
        /// <value>
        /// The Domain value.
        /// </value>
        public string Domain
        {
            get { return _domain; }
            set
            {
                _domain = value;
                _header = null;
            }
        }

        /// <summary>
        /// Gets the Path.
        /// </summary>
        /// <value>
        /// The Path value.
        /// </value>
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                _header = null;
            }
        }

        /// <summary>
        /// Gets the Flags.
        /// </summary>
        /// <value>
        /// The Flags value.
        /// </value>
        public string Flags
        {
            get { return _flags; }
            set
            {
                _flags = value;
                _header = null;
            }
        }

        public string Header
        {
            get
            {
                // A null _header means the string was never built or a setter has changed a field
                // since it was.
                if (_header != null)
                {
                    return _header;
                }

                var l = new StringBuilder();
                l.Append(_name);
                // Path is skipped when it is null or empty. Domain and flags are skipped only when
                // null, so an empty domain or empty flags still adds its attribute, with a
                // resolved fallback as the value.
                if (!string.IsNullOrEmpty(_path))
                {
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(41968), ResourceTables.GetIntAt(1097)));
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(41993), ResourceTables.GetIntAt(1098)));
                    l.Append(_path);
                }
                if (this._domain != null)
                {
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(41968), ResourceTables.GetIntAt(1097)));
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(42000), ResourceTables.GetIntAt(1099)));
                    l.Append(_domain.Length != 0
                        ? _domain
                        : StringResolver.Resolve(ConstantsHelper.Get(42043), ResourceTables.GetIntAt(1011)));
                }
                if (this._flags != null)
                {
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(41968), ResourceTables.GetIntAt(1097)));
                    l.Append(StringResolver.Resolve(ConstantsHelper.Get(42049), ResourceTables.GetIntAt(1100)));
                    l.Append(_flags.Length != 0
                        ? _flags
                        : StringResolver.Resolve(ConstantsHelper.Get(19686), ResourceTables.GetIntAt(821)));
                }

                // The result is cached until a setter clears it again.
                _header = l.ToString();
                return _header;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Cookie class.
        /// </summary>
        internal Cookie()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Cookie class.
        /// </summary>
        /// <param name="name"></param>
        public Cookie(string name)
        {
            // Only null is rejected, so an empty name is accepted.
            if (name == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(32017), ResourceTables.GetIntAt(621)));
            }

            _name = name;
        }

        /// <summary>
        /// A null path is allowed, and Header then leaves the path attribute out.
        /// </summary>
        public Cookie(string name, string path)
        {
            if (name == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(32017), ResourceTables.GetIntAt(621)));
            }

            _name = name;
            _path = path;
        }

        /// <summary>
        /// Returns a string representation of this Cookie.
        /// </summary>
        /// <returns>A string representation of this Cookie.</returns>
        public override string ToString()
        {
            return Header;
        }

        public static Cookie Parse(string header)
        {
            if (header == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(22237), ResourceTables.GetIntAt(1026)));
            }
            // An empty header throws InvalidOperationException, while a null header throws
            // ArgumentNullException.
            if (header.Length == 0)
            {
                throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(42103), ResourceTables.GetIntAt(1101)));
            }

            var cookie = new Cookie();
            // Each segment is trimmed before use, but the value taken from a key/value pair is not
            // trimmed again. A space after the inner separator therefore stays in the stored
            // value.
            var parts = header.Split(new char[] { (char)ResourceTables.GetIntAt(218) });

            for (var index = 0; index < parts.Length; index++)
            {
                var part = parts[index].Trim();
                // The first segment becomes the name as a whole, with no key/value split.
                if (index == 0)
                {
                    cookie.Name = part;
                    continue;
                }

                var pair = part.Split(new char[] { (char)ResourceTables.GetIntAt(33) });
                // Any later segment that does not split into exactly the required number of pieces
                // makes the whole parse throw. This includes a value that contains the inner
                // separator.
                if (pair.Length != ResourceTables.GetIntAt(4))
                {
                    throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Get(42217), ResourceTables.GetIntAt(1102)));
                }

                // Keys are compared with string.Equals, so the match is case-sensitive. An
                // unrecognised key is skipped without error. If a key repeats, the later value
                // overwrites the earlier one.
                var key = pair[0].Trim();
                if (string.Equals(key, StringResolver.Resolve(ConstantsHelper.Get(30168), ResourceTables.GetIntAt(672))))
                {
                    cookie.Path = pair[1];
                }
                else if (string.Equals(key, StringResolver.Resolve(ConstantsHelper.Get(43843), ResourceTables.GetIntAt(1058))))
                {
                    cookie.Domain = pair[1];
                }
                else if (string.Equals(key, StringResolver.Resolve(ConstantsHelper.Get(42272), ResourceTables.GetIntAt(1103))))
                {
                    cookie.Flags = pair[1];
                }
            }

            // The cookie is filled in through its setters, so its cache is empty and Header builds
            // the string fresh on first read.
            return cookie;
        }

        private string _name;
        private string _domain;
        private string _path;
        private string _flags;
        /// <summary>
        /// This holds the cached header string; null means Header must rebuild it.
        /// </summary>
        private string _header;
    }
}
