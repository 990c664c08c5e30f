/*
 * Builds a named byte block from a SourceStream: CreateBlock checks IsPrivate and either takes the
 * private path through ReadData or encodes KeyInfoCodec.PublicKeyInfo of the source. On the
 * private path, ReadData also chooses an extension from the algorithm, and CreateBlock puts that
 * extension in front of a resolved suffix to form the name.
 */
using System;

namespace App.Storage
{
    internal sealed class Envelope : PayloadBase
    {
        private SourceStream source;

        public Envelope(SourceStream source)
        {
            this.source = source;
        }

        /// <summary>
        /// Returns a Result pairing a name with the encoded bytes; the name is fixed for the public
        /// case and algorithm-dependent for the private case.
        /// </summary>
        public Result CreateBlock()
        {
            string name = null;
            byte[] data = null;
            string extension = null;
            if (source.IsPrivate)
            {
                // ReadData runs before the name is built because it is what assigns extension.
                data = ReadData(source, out extension);
                name = string.Concat(extension, StringResolver.tuz(ConstantsHelper.occ(16761), ResourceTables.GetIntAt(848)));
            }
            else
            {
                name = StringResolver.tuz(ConstantsHelper.occ(16788), ResourceTables.GetIntAt(849));
                data = KeyInfoCodec.PublicKeyInfo(source).GetEncoded();
            }
            return new Result(name, data);
        }

        private byte[] ReadData(SourceStream source, out string extension)
        {
            Envelope2 envelope = KeyInfoCodec.PrivateKeyInfo(source);
            Algorithm algorithm = envelope.Source.Algorithm;
            // Only three algorithm values are accepted, with the second and third sharing one
            // extension; any other algorithm throws and no bytes are returned.
            if (object.Equals(algorithm, yo.nkx))
            {
                extension = StringResolver.tuz(ConstantsHelper.occ(5492), ResourceTables.GetIntAt(497));
            }
            else if (object.Equals(algorithm, FieldKeys2.CloseKey) || object.Equals(algorithm, wh.ndf))
            {
                extension = StringResolver.tuz(ConstantsHelper.occ(16821), ResourceTables.GetIntAt(850));
            }
            else
            {
                throw new InvalidOperationException(string.Concat(StringResolver.tuz(ConstantsHelper.occ(16818), ResourceTables.GetIntAt(851)), source.GetType().FullName));
            }
            // The bytes come from the envelope's Owner, not from the source stream directly.
            return envelope.Owner.GetEncoded();
        }
    }
}
