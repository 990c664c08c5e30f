namespace App.Storage
{
    /// <summary>
    /// Turns a stored source into a named block of bytes.
    /// </summary>
    internal sealed class Envelope : PayloadBase
    {
        private SourceStream source;

        public Envelope(SourceStream source)
        {
            this.source = source;
        }

        public Result CreateBlock()
        {
            string name = null;
            byte[] data = null;
            string extension = null;
            // The two paths differ in naming: one builds the name from an extension produced while
            // reading, and the other uses a fixed name.
            if (SingletonHolder192.woo(this.source))
            {
                data = SingletonHolder193.woq(this, this.source, ref extension);
                name = NameFormatter.oxc(extension, StringResolver.tuz(ConstantsHelper.occ(16761), ResourceTables.GetIntAt(848)));
            }
            else
            {
                name = StringResolver.tuz(ConstantsHelper.occ(16788), ResourceTables.GetIntAt(849));
                data = InstanceHolder194.vaj(InstanceHolder193.vah(this.source));
            }
            return SingletonHolder194.wos(name, data);
        }

        /// <summary>
        /// The extension is chosen by the envelope's algorithm, and two algorithms share one
        /// extension. Any other algorithm throws with a value derived from the source, so extension
        /// is set on every path that returns.
        /// </summary>
        internal byte[] ReadData(SourceStream source, out string extension)
        {
            Envelope2 envelope = InstanceHolder195.val(source);
            Algorithm algorithm = SingletonHolder196.wow(SingletonHolder195.wou(envelope));
            if (ArrayEquality.rxb(algorithm, yo.nkx))
            {
                extension = StringResolver.tuz(ConstantsHelper.occ(5492), ResourceTables.GetIntAt(497));
            }
            else if (ArrayEquality.rxb(algorithm, FieldKeys2.CloseKey) || ArrayEquality.rxb(algorithm, wh.ndf))
            {
                extension = StringResolver.tuz(ConstantsHelper.occ(16821), ResourceTables.GetIntAt(850));
            }
            else
            {
                throw InstanceHolder036.uof(NameFormatter.oxc(StringResolver.tuz(ConstantsHelper.occ(16818), ResourceTables.GetIntAt(851)), anf.pdk(HashResolver.pea(source))));
            }
            return InstanceHolder197.vap(InstanceHolder196.van(envelope));
        }
    }
}
