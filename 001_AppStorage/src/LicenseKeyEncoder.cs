namespace App.Storage
{
    internal class LicenseKeyEncoder
    {
        private byte[] keyBytes;
        private KeyAlgorithm algorithm;
        public byte[] KeyBytes
        {
            get
            {
                return this.keyBytes;
            }
            set
            {
                this.keyBytes = value;
            }
        }
        public KeyAlgorithm Algorithm
        {
            get
            {
                return this.algorithm;
            }
            set
            {
                this.algorithm = value;
            }
        }
        public LicenseKeyEncoder()
        {
            SetAlgorithmCall.Invoke(this, (KeyAlgorithm)ResourceTables.GetIntAt(45));
        }
        public LicenseKeyEncoder(KeyAlgorithm algorithm)
        {
            SetAlgorithmCall.Invoke(this, algorithm);
        }
        public LicenseKeyEncoder(KeyAlgorithm algorithm, byte[] keyBytes)
        {
            SetAlgorithmCall.Invoke(this, algorithm);
            SetKeyBytesCall.Invoke(this, keyBytes);
        }
        public string BuildLicenseKey(int e = 5)
        {
            return FormatKeyCall.Invoke(EncodeKeyCall.Invoke(this, GetAlgorithmCall.Invoke(this), GetKeyBytesCall.Invoke(this)), e);
        }
        public static bool VerifyLicenseKey(string e)
        {
            if (e == null)
            {
                throw ExceptionFactory.CreateArgumentNull(StringResolver.Resolve(ConstantsHelper.GetEntry(42344), ResourceTables.GetIntAt(1105)));
            }
            if (LengthOf.Get(e) == 0)
            {
                throw InstanceHolder036.CreateArgumentException(StringResolver.Resolve(ConstantsHelper.GetEntry(42344), ResourceTables.GetIntAt(1105)));
            }
            CryptoProvider provider = CryptoProviderCall.Invoke();
            KeyAlgorithm key = (KeyAlgorithm)ParseAlgorithmCall.Invoke(e);
            byte[] iv = ParseKeyBytesCall.Invoke(e);
            byte[] key2 = DeriveKeyCall.Invoke(provider, key, iv);
            return VerifyKeyCall.Invoke(e, key2, iv);
        }
        private string EncodeKey(KeyAlgorithm e, byte[] o)
        {
            byte[] key = DeriveKeyCall.Invoke(CryptoProviderCall.Invoke(), e, o);
            return ComposeKeyCall.Invoke((int)e, key, o);
        }
        private static CryptoProvider GetCryptoProvider()
        {
            CryptoProvider provider = (CryptoProvider)ServiceLocator.GetService(ServiceCache.Instance, TypeHandleHelper.GetTypeFromHandle(typeof(CryptoProvider).TypeHandle));
            bool flag;
            if (provider != null)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            if (flag)
            {
                throw ServiceErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.GetEntry(42338), ResourceTables.GetIntAt(1106)));
            }
            return provider;
        }
    }
}
