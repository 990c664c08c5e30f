using System;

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
        internal string EncodeKey(KeyAlgorithm e, byte[] o)
        {
            byte[] key = DeriveKeyCall.Invoke(CryptoProviderCall.Invoke(), e, o);
            return ComposeKeyCall.Invoke((int)e, key, o);
        }
        internal static CryptoProvider GetCryptoProvider()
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

        /// <summary>
        /// Key text: the algorithm number, the length of the key bytes, the key bytes and the code
        /// derived from them, in Base32.
        /// </summary>
        internal static string ComposeKey(int algorithm, byte[] code, byte[] keyBytes)
        {
            byte[] data = new byte[2 + keyBytes.Length + code.Length];
            data[0] = (byte)algorithm;
            data[1] = (byte)keyBytes.Length;
            keyBytes.CopyTo(data, 2);
            code.CopyTo(data, 2 + keyBytes.Length);
            return new Base32Codec().Encode(data);
        }

        internal static KeyAlgorithm ParseAlgorithm(string key)
        {
            return (KeyAlgorithm)DecodeKey(key)[0];
        }

        internal static byte[] ParseKeyBytes(string key)
        {
            byte[] data = DecodeKey(key);
            byte[] keyBytes = new byte[data[1]];
            Array.Copy(data, 2, keyBytes, 0, keyBytes.Length);
            return keyBytes;
        }

        /// <summary>
        /// The code binding the key bytes to this machine: an HMAC-SHA256 over the algorithm number
        /// and the key bytes, keyed with the provider's fingerprint, cut to CodeLength bytes.
        /// </summary>
        internal static byte[] DeriveKey(CryptoProvider provider, KeyAlgorithm algorithm, byte[] keyBytes)
        {
            byte[] input = new byte[keyBytes.Length + 1];
            input[0] = (byte)algorithm;
            keyBytes.CopyTo(input, 1);
            using (var hmac = new System.Security.Cryptography.HMACSHA256(System.Text.Encoding.UTF8.GetBytes(provider.Fingerprint)))
            {
                byte[] code = new byte[CodeLength];
                Array.Copy(hmac.ComputeHash(input), code, CodeLength);
                return code;
            }
        }

        /// <summary>
        /// True when the code in the key text equals the code derived for this machine.
        /// </summary>
        internal static bool VerifyKey(string key, byte[] code, byte[] keyBytes)
        {
            byte[] data = DecodeKey(key);
            int offset = 2 + keyBytes.Length;
            if (data.Length != offset + code.Length)
            {
                return false;
            }
            int difference = 0;
            for (int i = 0; i < code.Length; i++)
            {
                difference |= data[offset + i] ^ code[i];
            }
            return difference == 0;
        }

        private const int CodeLength = 10;

        /// <summary>
        /// The key text without its group separators, decoded; too short a text is refused.
        /// </summary>
        private static byte[] DecodeKey(string key)
        {
            byte[] data = new Base32Codec().Decode(TextWrapper.WrapText(key, 0));
            if (data.Length < 2 || data.Length < 2 + data[1])
            {
                throw new FormatException("The licence key is not valid.");
            }
            return data;
        }
    }
}
