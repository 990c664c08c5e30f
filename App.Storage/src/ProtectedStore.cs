/*
 * Turns one password into a cached encryptor and decryptor that convert strings to and from
 * protected text. Encrypt compresses the UTF-8 bytes, ciphers them with a key taken from the
 * Hash128Hasher result over the password bytes, and encodes the result as text. Decrypt undoes the
 * same steps in reverse order, so the two must stay in step.
 */
using System;
using System.Text;

namespace App.Storage {
  /// <summary>
  /// Выдает объекты шифрования и расшифровки для заданного пароля.
  /// </summary>
  internal sealed class ProtectedStore : IEncryptorProvider, IDecryptorProvider {
    private string _password;
    private IEncryptor _encryptor;
    private IDecryptor _decryptor;

    /// <summary>
    /// Null is rejected, but an empty password is accepted and makes both directions return their
    /// input unchanged.
    /// </summary>
    public ProtectedStore(string password) {
      if (password == null)
        throw new ArgumentNullException("password");
      this._password = password;
    }

    /// <summary>
    /// Created on the first call and reused afterwards, so repeated calls on one store return the
    /// same object; GetDecryptor works the same way.
    /// </summary>
    public IEncryptor GetEncryptor() {
      if (this._encryptor == null)
        this._encryptor = new Encryptor(this._password);
      return this._encryptor;
    }

    public IDecryptor GetDecryptor() {
      if (this._decryptor == null)
        this._decryptor = new Decryptor(this._password);
      return this._decryptor;
    }

    internal sealed class Encryptor : IEncryptor {
      private string _password;

      public Encryptor(string password) {
        this._password = password;
      }

      public string Encrypt(string text) {
        if (String.IsNullOrEmpty(text))
          return String.Empty;
        if (String.IsNullOrEmpty(this._password))
          return text;
        byte[] data = Compression.Compress(Encoding.UTF8.GetBytes(text));
        Cipher cipher = new Cipher();
        Hash128Hasher hasher = new Hash128Hasher(0);
        hasher.ComputeHash(Encoding.UTF8.GetBytes(this._password), 0, this._password.Length);
        byte[] result = cipher.Encrypt(data, hasher.ToByteArray);
        return TextCodec.Default.Encode(result);
      }
    }

    internal sealed class Decryptor : IDecryptor {
      private string _password;

      public Decryptor(string password) {
        this._password = password;
      }

      public string Decrypt(string text) {
        if (String.IsNullOrEmpty(text))
          return String.Empty;
        if (String.IsNullOrEmpty(this._password))
          return text;
        // Reverse of Encrypt: decode the text, decipher with the same password hash, decompress,
        // then read the bytes as UTF-8.
        byte[] data = TextCodec.Default.Decode(text);
        Cipher cipher = new Cipher();
        Hash128Hasher hasher = new Hash128Hasher(0);
        hasher.ComputeHash(Encoding.UTF8.GetBytes(this._password), 0, this._password.Length);
        byte[] result = Compression.Decompress(cipher.Decrypt(data, hasher.ToByteArray));
        return Encoding.UTF8.GetString(result);
      }
    }
  }
}
