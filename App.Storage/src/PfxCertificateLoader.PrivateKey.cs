using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace App.Storage
{
    internal sealed partial class PfxCertificateLoader
    {
        /// <summary>
        /// The private key of a PFX file that needs no password.
        /// </summary>
        internal static RSACryptoServiceProvider LoadFromPfx(string path)
        {
            return (RSACryptoServiceProvider)new X509Certificate2(path, (string)null, X509KeyStorageFlags.Exportable).PrivateKey;
        }

        /// <summary>
        /// The private key of the first certificate with that subject name in the current user's
        /// personal store that has one.
        /// </summary>
        internal static RSACryptoServiceProvider LoadFromStore(string subject)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (X509Certificate2 certificate in store.Certificates.Find(X509FindType.FindBySubjectName, subject, false))
                {
                    if (certificate.HasPrivateKey)
                        return (RSACryptoServiceProvider)certificate.PrivateKey;
                }
                throw new CryptographicException("No certificate with a private key was found for " + subject + ".");
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Removes an imported key container with its key material.
        /// </summary>
        private static void DeleteKeyContainer(string containerName, string providerName, int providerType)
        {
            var parameters = new CspParameters(providerType, providerName, containerName);
            using (var rsa = new RSACryptoServiceProvider(parameters))
            {
                rsa.PersistKeyInCsp = false;
                rsa.Clear();
            }
        }
    }
}
