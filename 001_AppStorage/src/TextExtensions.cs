namespace App.Storage
{
    internal static class TextExtensions
    {
        /// <summary>
        /// One cipher instance serves every call; only the key derived per call changes.
        /// </summary>
        private static Cipher cipher = SingletonHolder058.Invoke();

        public static string ProtectText(this string text, string password)
        {
            if (password == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            // A fresh hasher per call keeps digest state from leaking between calls, so the same
            // password always gives the same key.
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            // The key passed to the cipher is the hash of the encoded password, not the password
            // itself; text protected here must be unprotected with the same password.
            SingletonHolder038.Invoke(hasher, Encoder.GetBytes(EncodingSource.Get(), password), 0, LengthOf.Get(password));
            return SingletonHolder349.Invoke(cipher, text, SingletonHolder039.Invoke(hasher));
        }

        /// <summary>
        /// Same derivation as ProtectText; the codec is handed on to the cipher call, so
        /// unprotecting should use the matching codec.
        /// </summary>
        public static string ProtectTextWith(this string text, string password, CodecBase codec)
        {
            if (password == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            SingletonHolder038.Invoke(hasher, Encoder.GetBytes(EncodingSource.Get(), password), 0, LengthOf.Get(password));
            return SingletonHolder350.Invoke(cipher, text, SingletonHolder039.Invoke(hasher), codec);
        }

        public static string UnprotectText(this string text, string password)
        {
            if (password == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            SingletonHolder038.Invoke(hasher, Encoder.GetBytes(EncodingSource.Get(), password), 0, LengthOf.Get(password));
            return SingletonHolder351.Invoke(cipher, text, SingletonHolder039.Invoke(hasher));
        }

        public static string UnprotectTextWith(this string text, string password, CodecBase codec)
        {
            if (password == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            SingletonHolder038.Invoke(hasher, Encoder.GetBytes(EncodingSource.Get(), password), 0, LengthOf.Get(password));
            return SingletonHolder352.Invoke(cipher, text, SingletonHolder039.Invoke(hasher), codec);
        }

        /// <summary>
        /// Uses the same cipher call as ProtectText; only the bytes fed to the hasher differ, so a
        /// raw key here hashes the whole array.
        /// </summary>
        public static string ProtectBytes(this string text, byte[] key)
        {
            // An empty array is accepted and hashed like any other; only null is rejected.
            if (key == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            SingletonHolder038.Invoke(hasher, key, 0, key.Length);
            return SingletonHolder349.Invoke(cipher, text, SingletonHolder039.Invoke(hasher));
        }

        public static string UnprotectBytes(this string text, byte[] key)
        {
            if (key == null)
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = SingletonHolder037.Invoke(0);
            SingletonHolder038.Invoke(hasher, key, 0, key.Length);
            return SingletonHolder351.Invoke(cipher, text, SingletonHolder039.Invoke(hasher));
        }
    }
}
