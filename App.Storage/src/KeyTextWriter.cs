using System;
using System.IO;

namespace App.Storage
{
    /// <summary>
    /// Writes a key in PEM form: the BEGIN line, the bytes in Base64 lines of 64 characters, the
    /// END line.
    /// </summary>
    internal sealed class KeyTextWriter
    {
        private readonly TextWriter writer;

        public KeyTextWriter(TextWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            this.writer = writer;
        }

        public void Write(PayloadBase source)
        {
            Result block = source.CreateBlock();
            string text = Convert.ToBase64String(block.Content);
            writer.WriteLine("-----BEGIN " + block.Name + "-----");
            for (int i = 0; i < text.Length; i += 64)
                writer.WriteLine(text.Substring(i, Math.Min(64, text.Length - i)));
            writer.WriteLine("-----END " + block.Name + "-----");
        }
    }
}
