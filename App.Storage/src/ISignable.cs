using System.IO;

namespace App.Storage
{
    /// <summary>
    /// A signed document holding licences (SignedPayload, XmlStore): the key it is signed with,
    /// signing and checking, reading and writing, and the licences it carries.
    /// </summary>
    internal interface ISignable
    {
        AsymmetricKey Key { get; set; }

        void Sign();

        bool Verify();

        /// <summary>
        /// True when a key is set that is not this document itself, so signing does not recurse.
        /// </summary>
        bool CanSign();

        void LoadFromStream(Stream stream);

        void SaveToStream(Stream stream);

        void AddCertificate(License3 certificate);
    }
}
