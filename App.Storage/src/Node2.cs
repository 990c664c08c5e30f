namespace App.Storage
{
    /// <summary>
    /// Anything that can be turned into an ASN.1 value (a Descriptor2). Subclasses override the
    /// one of Build, GetParts or BuildDescriptor they define; the three are the same step.
    /// </summary>
    internal abstract class Node2
    {
        public virtual Descriptor2 Build()
        {
            return GetParts();
        }

        public virtual Descriptor2 GetParts()
        {
            return BuildDescriptor();
        }

        public virtual Descriptor2 BuildDescriptor()
        {
            return Build();
        }

        /// <summary>DER encoding of the built value.</summary>
        public byte[] GetEncoded()
        {
            using (var writer = new IWriter())
            {
                writer.WriteObject(Build());
                return ((System.IO.MemoryStream)writer.Inner).ToArray();
            }
        }
    }
}
