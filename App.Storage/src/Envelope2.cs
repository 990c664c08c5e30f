/*
 * Holds a Context, a Descriptor2 and optional Settings, and converts them to and from a Reader
 * sequence. Parsing expects, in order, a NameToken equal to zero, the Context, a Header whose
 * octets decode to a Descriptor2, and an optional trailing Settings element. BuildDescriptor
 * writes the same order back, so the two must change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace App.Storage
{
    internal sealed class Envelope2 : Node2
    {
        readonly Descriptor2 outSerializedEvent;
        readonly Context inSerializedEvent;
        readonly Settings inOutSerializedEvent;
        /// <summary>
        /// Null and existing instances are returned unchanged. Any other object must be a Reader,
        /// or a byte array that decodes to one, or a cast throws.
        /// </summary>
        public static Envelope2 FromObject(object obj)
        {
            if (obj == null || obj is Envelope2)
            {
                return (Envelope2)obj;
            }
            return new Envelope2(obj as Reader ?? (Reader)Descriptor2.FromBytes((byte[])obj));
        }
        public Envelope2(Context inSerializedEvent, Descriptor2 outSerializedEvent)
            : this(inSerializedEvent, outSerializedEvent, null)
        {
        }
        public Envelope2(Context inSerializedEvent, Descriptor2 outSerializedEvent, Settings inOutSerializedEvent)
        {
            this.outSerializedEvent = outSerializedEvent;
            this.inOutSerializedEvent = inOutSerializedEvent;
            this.inSerializedEvent = inSerializedEvent;
        }
        Envelope2(Reader reader)
        {
            IEnumerator objects = reader.GetEnumerator();
            objects.MoveNext();
            // The first element is a zero marker, and any other value rejects the input.
            if (NumberConverter.ToInt32(((NameToken)objects.Current).Value) != 0)
            {
                throw new InvalidOperationException(MessageResource.InvalidScriptSerializeSettingFormat);
            }
            objects.MoveNext();
            this.inSerializedEvent = Context.FromObject(objects.Current);
            try
            {
                // An IOException while decoding the header bytes is reported as the same format
                // error as a bad marker.
                objects.MoveNext();
                Header header = (Header)objects.Current;
                this.outSerializedEvent = Descriptor2.FromBytes(header.Octets);
            }
            catch (System.IO.IOException)
            {
                throw new InvalidOperationException(MessageResource.InvalidScriptSerializeSettingFormat);
            }
            if (objects.MoveNext())
            {
                // A trailing value that is not already Settings is wrapped as a one-element
                // Collection to build Settings.
                this.inOutSerializedEvent = ((ReaderBase)objects.Current).Value as Settings ?? new Settings(new Collection(new Node2[] { ((ReaderBase)objects.Current).Value }));
            }
        }

        public Context Source
        {
            get
            {
                return this.inSerializedEvent;
            }
        }

        public Descriptor2 Owner
        {
            get
            {
                return this.outSerializedEvent;
            }
        }
        public override Descriptor2 BuildDescriptor()
        {
            Node2[] children = new Node2[3];
            children[0] = new NameToken(new EntityName(0));
            children[1] = this.inSerializedEvent;
            children[2] = new Header(outSerializedEvent.GetEncoded());
            Collection collection = new Collection(children);
            if (this.inOutSerializedEvent != null)
            {
                // Settings go last, wrapped with flag false and tag 0, matching the optional
                // fourth element that the parsing constructor reads.
                collection.AddRange(new Node2[] { new ChunkReader(false, 0, inOutSerializedEvent) });
            }
            return new Reader(collection);
        }
    }
}
