using System.Collections;
using System.Collections.Generic;
namespace App.Storage
{
    internal sealed class Envelope2 : Node2
    {
        readonly Descriptor2 outSerializedEvent;
        readonly Context inSerializedEvent;
        readonly Settings inOutSerializedEvent;
        public static Envelope2 FromObject(object obj)
        {
            // Null gives null, and an existing Envelope2 is returned as is; anything else is
            // parsed.
            if (obj == null || obj is Envelope2)
            {
                return (Envelope2)obj;
            }
            return InstanceHolder11.Create(ReaderFactory.Create(obj));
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
        internal Envelope2(Reader reader)
        {
            IEnumerator objects = SingletonHolder2792.GetEnumerator(reader);
            EnumeratorMoveHelper.MoveNext(objects);
            // The first element is the version and must be zero; any other value is rejected as a
            // format error before anything else is read.
            if (NumberConverter.ToInt32(SingletonHolder0542.GetValue((NameToken)EnumeratorHelper.GetCurrent(objects))) != 0)
            {
                throw InstanceHolder036.CreateException(MessageResource.InvalidScriptSerializeSettingFormat);
            }
            EnumeratorMoveHelper.MoveNext(objects);
            this.inSerializedEvent = SingletonHolder4762.GetContext(EnumeratorHelper.GetCurrent(objects));
            // An IOException while reading the descriptor is reported as the same format error as
            // a bad version.
            try
            {
                EnumeratorMoveHelper.MoveNext(objects);
                Header header = (Header)EnumeratorHelper.GetCurrent(objects);
                this.outSerializedEvent = InstanceHolder180.GetDescriptor(HeaderConverter.GetObject(header));
            }
            catch (System.IO.IOException)
            {
                throw InstanceHolder036.CreateException(MessageResource.InvalidScriptSerializeSettingFormat);
            }
            // With no fourth element, settings stay null.
            if (EnumeratorMoveHelper.MoveNext(objects))
            {
                this.inOutSerializedEvent = SingletonHolder3102.GetSettings((ReaderBase)EnumeratorHelper.GetCurrent(objects), false);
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
            // Version zero, as the reading constructor requires.
            children[0] = SingletonHolder4652.CreateNumber(0);
            children[1] = this.inSerializedEvent;
            children[2] = InstanceHolder12.CreateCopy(this.outSerializedEvent);
            Collection collection = SingletonHolder2232.CreateCollection(children);
            // Settings go out as a fourth element, tagged 0, only when present, matching the
            // optional fourth element the reader accepts.
            if (this.inOutSerializedEvent != null)
            {
                SingletonHolder2252.AddRange(collection, new Node2[] { SingletonHolder2992.CreateTagged(false, 0, this.inOutSerializedEvent) });
            }
            return SingletonHolder3892.CreateDescriptor(collection);
        }
    }
}
