using System;
using System.Collections.Generic;
using System.Text;

namespace App.Storage
{
    /// <summary>
    /// An object identifier: a dotted list of numbers naming an algorithm, a curve or a field.
    /// Keys with the same text are equal.
    /// </summary>
    internal sealed class Algorithm : Descriptor2
    {
        private static readonly Dictionary<string, Algorithm> interned = new Dictionary<string, Algorithm>();

        private readonly string id;

        public Algorithm(string id)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            this.id = id;
        }

        /// <summary>The identifier one level below this one.</summary>
        public string Branch(string segment)
        {
            return id + "." + segment;
        }

        /// <summary>One shared instance per identifier text.</summary>
        public static Algorithm Intern(string id)
        {
            lock (interned)
            {
                Algorithm found;
                if (!interned.TryGetValue(id, out found))
                {
                    found = new Algorithm(id);
                    interned[id] = found;
                }
                return found;
            }
        }

        internal static Algorithm FromContents(byte[] contents)
        {
            var text = new StringBuilder();
            ulong value = 0;
            bool first = true;
            foreach (byte b in contents)
            {
                value = (value << 7) | (ulong)(b & 0x7F);
                if ((b & 0x80) != 0)
                    continue;
                if (first)
                {
                    ulong top = value < 80 ? value / 40 : 2;
                    text.Append(top).Append('.').Append(value - top * 40);
                    first = false;
                }
                else
                {
                    text.Append('.').Append(value);
                }
                value = 0;
            }
            return new Algorithm(text.ToString());
        }

        internal override void LoadSection(IWriter writer)
        {
            string[] parts = id.Split('.');
            var body = new List<byte>();
            ulong firstValue = UInt64.Parse(parts[0]) * 40 + (parts.Length > 1 ? UInt64.Parse(parts[1]) : 0);
            for (int i = 1; i < parts.Length; i++)
            {
                ulong value = i == 1 ? firstValue : UInt64.Parse(parts[i]);
                var chunk = new List<byte>();
                chunk.Add((byte)(value & 0x7F));
                while ((value >>= 7) != 0)
                    chunk.Insert(0, (byte)((value & 0x7F) | 0x80));
                body.AddRange(chunk);
            }
            writer.WriteEncoded(0x06, body.ToArray());
        }

        public override bool Equals(object obj)
        {
            Algorithm other = obj as Algorithm;
            return other != null && other.id == id;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return id;
        }
    }
}
