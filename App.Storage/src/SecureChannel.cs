/*
 * Wraps a decoded block that serves as the source for key and message operations. The constructor
 * takes a random source from a shared holder, and BuildKeyPair uses it together with source to
 * derive endpoints, returning both halves as codec-encoded strings. Decrypt and VerifySignature
 * each decode their string argument, run the message through a Mac into a fixed-size digest and
 * combine it with values read from source.
 */
namespace App.Storage
{
    internal sealed class SecureChannel
    {
        /// <summary>
        /// Set in the constructor and read only by BuildKeyPair; Decrypt builds its own seeded byte
        /// source instead.
        /// </summary>
        private ByteSink random;
        private IDecodedBlock source;

        public IDecodedBlock Source
        {
            get
            {
                return source;
            }
        }

        public SecureChannel(IDecodedBlock source)
        {
            random = InstanceHolder144.uwn();
            this.source = source;
        }

        public KeyPair BuildKeyPair()
        {
            KeyContext context = fil.ytw();
            // The context is given a reference built from source and the random field before
            // endpoints are read from it.
            ResolvedReference reference = fim.yty(InstanceHolder075.urf(source), random);
            fin.yua(context, reference);
            EndpointPair endpoints = fio.yuc(context);

            // First and Second are each set from one half of the endpoints, cast to a model or
            // provider reference and rendered as a string through the Base64Codec.
            var pair = default(KeyPair);
            Base64Codec codec = InstanceHolder037.uoh();

            var model = (ModelReference)InstanceHolder199.vau(endpoints);
            pair.First = SingletonHolder060.wek(codec, SingletonHolder310.wxq(SingletonHolder309.wxo(model)));

            var provider = (ProviderReference)InstanceHolder198.vas(endpoints);
            pair.Second = SingletonHolder060.wek(codec, SingletonHolder312.wxu(SingletonHolder311.wxs(provider)));

            return pair;
        }

        public byte[] Decrypt(string data, byte[] message)
        {
            if (data == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(18031), ResourceTables.GetIntAt(879)));
            }

            if (LengthOf.ont(data) == 0)
            {
                throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(18031), ResourceTables.GetIntAt(879)));
            }

            Base64Codec codec = InstanceHolder037.uoh();

            // The seeded byte source is built from a single part read from source, so the cipher
            // draws its bytes from source data instead of the random field.
            var seeds = new byte[1][];
            seeds[0] = fip.yue(source);
            ByteSink seeded = fiq.yug(seeds);

            ModelReference model = InstanceHolder081.urr(InstanceHolder080.urp(InstanceHolder038.uoj(codec, data)), InstanceHolder075.urf(source));
            Cipher cipher = fis.yuk(model, seeded);

            global::Hasher hasher = InstanceHolder082.urt();
            InstanceHolder083.urv(hasher, true, cipher);
            Mac mac = InstanceHolder084.urx();
            InstanceHolder085.urz(mac, message, 0, message.Length);
            var digest = new byte[ResourceTables.GetIntAt(65)];
            InstanceHolder086.usb(mac, digest, 0);
            EntityName[] blocks = fir.yui(hasher, digest);

            // The first block is encoded as text and compared with a value read from source; when
            // NameMatcher returns true the method throws, otherwise the second block is returned
            // as raw bytes.
            if (NameMatcher.rnb(SingletonHolder060.wek(codec, SingletonHolder310.wxq(blocks[0])), InstanceHolder087.usd(source)))
            {
                throw amx.pcw(StringResolver.tuz(ConstantsHelper.occ(44949), ResourceTables.GetIntAt(1082)));
            }

            return SingletonHolder310.wxq(blocks[1]);
        }

        /// <summary>
        /// Null or empty data, a null message and a null signature are each rejected before any
        /// work is done; the result comes from the final call, which is given the digest, a value
        /// decoded from source and the signature.
        /// </summary>
        public bool VerifySignature(string data, byte[] message, byte[] signature)
        {
            if (data == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(5431), ResourceTables.GetIntAt(494)));
            }

            if (LengthOf.ont(data) == 0)
            {
                throw InstanceHolder036.uof(StringResolver.tuz(ConstantsHelper.occ(5431), ResourceTables.GetIntAt(494)));
            }

            if (message == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(5518), ResourceTables.GetIntAt(498)));
            }

            if (signature == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(5533), ResourceTables.GetIntAt(499)));
            }

            Base64Codec codec = InstanceHolder037.uoh();
            // The provider is built from a source value combined with the decoded data, then used
            // to set up the hasher in its false mode.
            ProviderReference provider = InstanceHolder076.urh(InstanceHolder074.urd(InstanceHolder073.urb(source), InstanceHolder038.uoj(codec, data)), InstanceHolder075.urf(source));

            global::Hasher hasher = InstanceHolder082.urt();
            InstanceHolder083.urv(hasher, false, provider);
            Mac mac = InstanceHolder084.urx();
            InstanceHolder085.urz(mac, message, 0, message.Length);
            var digest = new byte[ResourceTables.GetIntAt(65)];
            InstanceHolder086.usb(mac, digest, 0);

            return InstanceHolder088.usf(hasher, digest, InstanceHolder080.urp(InstanceHolder038.uoj(codec, InstanceHolder087.usd(source))), InstanceHolder080.urp(signature));
        }
    }
}
