using System;

namespace App.Storage
{
    /// <summary>
    /// Turns bytes into text and back; the base form is standard Base64.
    /// </summary>
    internal abstract class CodecBase
    {
        public virtual string Encode(byte[] data)
        {
            return Convert.ToBase64String(data);
        }

        public virtual byte[] Decode(string text)
        {
            return Convert.FromBase64String(text);
        }
    }
}
