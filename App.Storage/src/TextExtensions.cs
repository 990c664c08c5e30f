/*
 * Extension methods that encrypt and decrypt strings with a shared Cipher. Each derives its key by
 * hashing the password's UTF-8 bytes, or a raw byte key, with a Hash128Hasher seeded with 0, and
 * passes ToByteArray to the cipher. Text is UTF-8 encoded before encryption and returned as
 * Base64, or through a caller-supplied CodecBase in the With variants. Each Unprotect method
 * reverses the matching steps, so a value must be unprotected with the same password or key and
 * the same encoding.
 */
using System;
using System.Text;

namespace App.Storage
{
    internal static class TextExtensions
    {
        /// <summary>
        /// A single static instance is shared by all six methods.
        /// </summary>
        private static Cipher cipher = new Cipher();

        public static string ProtectText(this string text, string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(Encoding.UTF8.GetBytes(password), 0, password.Length);
            // A null text throws ArgumentNullException from GetBytes, and an empty string encrypts
            // zero bytes.
            return Convert.ToBase64String(cipher.Encrypt(Encoding.UTF8.GetBytes(text), hasher.ToByteArray));
        }

        public static string ProtectTextWith(this string text, string password, CodecBase codec)
        {
            if (password == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(Encoding.UTF8.GetBytes(password), 0, password.Length);
            // The codec receives the raw ciphertext, so the same codec's Decode must be used in
            // UnprotectTextWith.
            return codec.Encode(cipher.Encrypt(Encoding.UTF8.GetBytes(text), hasher.ToByteArray));
        }

        public static string UnprotectText(this string text, string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(Encoding.UTF8.GetBytes(password), 0, password.Length);
            // FromBase64String throws FormatException when text is not valid Base64, before any
            // decryption happens.
            return Encoding.UTF8.GetString(cipher.Decrypt(Convert.FromBase64String(text), hasher.ToByteArray));
        }

        public static string UnprotectTextWith(this string text, string password, CodecBase codec)
        {
            if (password == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(Encoding.UTF8.GetBytes(password), 0, password.Length);
            return Encoding.UTF8.GetString(cipher.Decrypt(codec.Decode(text), hasher.ToByteArray));
        }

        public static string ProtectBytes(this string text, byte[] key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            // The raw key bytes are hashed in full in place of a password. The results match the
            // password variants only when these bytes equal the password bytes that those variants
            // hash.
            hasher.ComputeHash(key, 0, key.Length);
            return Convert.ToBase64String(cipher.Encrypt(Encoding.UTF8.GetBytes(text), hasher.ToByteArray));
        }

        public static string UnprotectBytes(this string text, byte[] key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(23719), ResourceTables.GetIntAt(905)));
            }
            Hash128Hasher hasher = new Hash128Hasher(0);
            hasher.ComputeHash(key, 0, key.Length);
            return Encoding.UTF8.GetString(cipher.Decrypt(Convert.FromBase64String(text), hasher.ToByteArray));
        }
    }
}
