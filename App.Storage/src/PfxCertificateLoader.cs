/*
 * Resolves an RSA provider from one of three sources: a PFX path passed to LoadFromPfx, a store
 * name passed to LoadFromStore, or a container path starting with \\.\ that is read as a PFX file
 * through the CryptoAPI imports declared here. For that last source, SelectCertificateFromCAPI
 * imports the file into a temporary store and keeps the first certificate carrying key provider
 * information, along with its container, provider and key spec. AcquireRsaProvider then takes that
 * certificate's private key and records it in _rsaWrapper, which Dispose checks before deleting
 * the container.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace App.Storage
{
    internal sealed partial class PfxCertificateLoader : IDisposable
    {

        #region CryptoApi

        private const int CERT_KEY_PROV_INFO_PROP_ID = 2;

        /// <summary>
        /// Laid out as CRYPT_DATA_BLOB: a byte count followed by a pointer to unmanaged bytes that
        /// the caller allocates and frees.
        /// </summary>
        public struct DataBlob
        {
            public int Size;
            public IntPtr Data;
        }


        /// <summary>
        /// Mirrors CRYPT_KEY_PROV_INFO field for field, with both names marshaled from UTF-16
        /// string pointers. PtrToStructure relies on this order and these types.
        /// </summary>
        public struct KeyProviderInfo
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ContainerName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ProviderName;
            public uint ProviderType;
            public uint Flags;
            public uint ParamCount;
            public IntPtr ProviderParams;
            public uint KeySpec;
        }

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertCloseStore(
        IntPtr hCertStore,
        uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertFreeCertificateContext(
             IntPtr pCertContext);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern IntPtr CertEnumCertificatesInStore(
        IntPtr hCertStore,
        IntPtr pPrevCertContext);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertGetCertificateContextProperty(
         IntPtr pCertContext,
        uint dwPropID,
        IntPtr pvData,
        ref uint pcbData);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern IntPtr PFXImportCertStore(
        ref DataBlob pPFX,
        IntPtr szPassword,
        uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool PFXIsPFXBlob(ref DataBlob pPFX);

        #endregion


        private X509Certificate2 _certificate;
        private string _containerName;
        private string _providerName;
        private uint _providerType;
        private uint _keySpec;
        private RSACryptoServiceProvider _rsaWrapper;
        private static uint _keySetFlags = (uint)ResourceTables.GetIntAt(1010);

        public string ContainerName
        {
            get { return _containerName; }
        }

        public string ProviderName
        {
            get { return _providerName; }
        }

        public uint ProviderType
        {
            get { return _providerType; }
        }

        public X509Certificate2 Certificate
        {
            get { return _certificate; }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Only the \\.\ path assigns _rsaWrapper, so providers returned by LoadFromPfx or
            // LoadFromStore leave containers untouched on dispose.
            if (disposing && _rsaWrapper != null)
                DeleteKeyContainer(ContainerName, ProviderName, (int)ProviderType);
        }

        public RSACryptoServiceProvider AcquireRsaProvider(string keyContainer, string certPath, SecureString passphrase)
        {
            if (!String.IsNullOrEmpty(certPath))
                return PfxCertificateLoader.LoadFromPfx(certPath);
            if (String.IsNullOrEmpty(keyContainer))
                throw new Exception("The CertificateProvider provides only certificates from a local PFX file and the Windows certificate store (including smart cards).");
            // The literal is the four characters \\.\, compared case-insensitively. Any other name
            // is treated as a store lookup.
            if (!keyContainer.StartsWith("\\\\.\\", StringComparison.OrdinalIgnoreCase))
                return PfxCertificateLoader.LoadFromStore(keyContainer);
            if (passphrase == null)
                throw new ArgumentException("Local certificate not found!");
            SelectCertificateFromCAPI(keyContainer, passphrase);
            // The cast throws InvalidCastException if the private key is not an
            // RSACryptoServiceProvider.
            _rsaWrapper = (RSACryptoServiceProvider)_certificate.PrivateKey;
            return _rsaWrapper;
        }

        private void SelectCertificateFromCAPI(String srcFilePath, SecureString secsPassPhrase)
        {
            DataBlob blob = new DataBlob();
            byte[] pfxByteArray = File.ReadAllBytes(srcFilePath);

            // Copying into unmanaged memory keeps DataBlob.Data pointing at bytes the garbage
            // collector will not move.
            blob.Data = Marshal.AllocHGlobal(pfxByteArray.Length);
            blob.Size = pfxByteArray.Length;

            Marshal.Copy(pfxByteArray, 0, blob.Data, pfxByteArray.Length);
            if (!PFXIsPFXBlob(ref blob))
                throw new ArgumentException(string.Concat("CPS file not found on ", srcFilePath));

            // The passphrase exists as an unmanaged UTF-16 copy only around the import. The
            // finally below frees it together with the PFX bytes, whether or not the import
            // succeeds.
            IntPtr pPassPhrase = Marshal.SecureStringToCoTaskMemUnicode(secsPassPhrase);
            IntPtr hStore = IntPtr.Zero;
            try
            {
                hStore = PFXImportCertStore(ref blob, pPassPhrase, (uint)ResourceTables.GetIntAt(1009));
                if (hStore == IntPtr.Zero)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                Marshal.FreeHGlobal(blob.Data);
                Marshal.FreeCoTaskMem(pPassPhrase);
            }

            IntPtr hCertCntxt = IntPtr.Zero;
            try
            {
                // Passing the previous context back lets CertEnumCertificatesInStore free it, so
                // only the context held when the loop stops needs freeing. At the end of the store
                // the call returns zero.
                while (IntPtr.Zero != (hCertCntxt = CertEnumCertificatesInStore(hStore, hCertCntxt)))
                {
                    uint cbData = 0;
                    // The first call passes no buffer and only asks for the property size.
                    // Certificates without key provider information fail here and are skipped.
                    if (!CertGetCertificateContextProperty(hCertCntxt, CERT_KEY_PROV_INFO_PROP_ID, IntPtr.Zero, ref cbData))
                        continue;

                    IntPtr buffer = Marshal.AllocHGlobal((int)cbData);
                    try
                    {
                        if (!CertGetCertificateContextProperty(hCertCntxt, CERT_KEY_PROV_INFO_PROP_ID, buffer, ref cbData))
                            continue;

                        // PtrToStructure copies the strings into managed memory, so the buffer can
                        // be freed below while the fields are kept.
                        KeyProviderInfo certificateKeyProvInfo = (KeyProviderInfo)Marshal.PtrToStructure(buffer, typeof(KeyProviderInfo));
                        _certificate = new X509Certificate2(hCertCntxt);
                        _containerName = certificateKeyProvInfo.ContainerName;
                        _providerName = certificateKeyProvInfo.ProviderName;
                        _providerType = certificateKeyProvInfo.ProviderType;
                        _keySpec = certificateKeyProvInfo.KeySpec;
                        return;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                }
            }
            finally
            {
                // This also runs on return, releasing the chosen certificate's context before the
                // temporary store is closed.
                if (hCertCntxt != IntPtr.Zero)
                    CertFreeCertificateContext(hCertCntxt);

                if (hStore != IntPtr.Zero)
                    CertCloseStore(hStore, 0);
            }
        }
    }
}
