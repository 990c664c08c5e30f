/*
 * Declares a set of classes that each hold one static field of their own type, a stream wrapper
 * that can hand out one pending byte before reading on, a tagged value with explicit and implicit
 * subclasses, and a writer that dispatches objects by runtime type. The two tagged subclasses
 * first compare their own wrapped name and then call the base MatchesKey, so key and flag
 * comparison lives in one place. Their hash codes XOR the same inputs that their equality checks
 * compare. Several branch decisions and return values are read from ResourceTables by index rather
 * than written as literals, so those outcomes depend on that table's contents.
 */
namespace App.Storage
{
    /// <summary>
    /// Each of these sealed classes only declares a static field typed as the class itself; with no
    /// initializer the field is null until some code assigns it.
    /// </summary>
    internal sealed class InstanceHolder01
    {
        public static InstanceHolder01 Instance;
    }
    internal sealed class InstanceHolder02
    {
        public static InstanceHolder02 Instance;
    }
    internal sealed class InstanceHolder03
    {
        public static InstanceHolder03 Instance;
    }
    internal sealed class InstanceHolder04
    {
        public static InstanceHolder04 Instance;
    }
    internal sealed class InstanceHolder05
    {
        public static InstanceHolder05 Instance;
    }
    internal sealed class InstanceHolder06
    {
        public static InstanceHolder06 Instance;
    }
    internal sealed class InstanceHolder07
    {
        public static InstanceHolder07 Instance;
    }
    internal sealed class InstanceHolder08
    {
        public static InstanceHolder08 Instance;
    }
    internal sealed class InstanceHolder09
    {
        public static InstanceHolder09 Instance;
    }
    internal sealed class InstanceHolder10
    {
        public static InstanceHolder10 Instance;
    }
    internal sealed class InstanceHolder11
    {
        public static InstanceHolder11 Instance;
    }
    internal sealed class InstanceHolder12
    {
        public static InstanceHolder12 Instance;
    }
    internal sealed class InstanceHolder13
    {
        public static InstanceHolder13 Instance;
    }
    internal sealed class InstanceHolder14
    {
        public static InstanceHolder14 Instance;
    }
    internal sealed class InstanceHolder15
    {
        public static InstanceHolder15 Instance;
    }
    internal sealed class InstanceHolder16
    {
        public static InstanceHolder16 Instance;
    }
    internal sealed class InstanceHolder17
    {
        public static InstanceHolder17 Instance;
    }
    internal sealed class InstanceHolder18
    {
        public static InstanceHolder18 Instance;
    }
    internal sealed class InstanceHolder19
    {
        public static InstanceHolder19 Instance;
    }
    internal sealed class InstanceHolder20
    {
        public static InstanceHolder20 Instance;
    }
    internal sealed class InstanceHolder21
    {
        public static InstanceHolder21 Instance;
    }
    internal sealed class InstanceHolder22
    {
        /// <summary>
        /// This field is internal where most of its siblings are public, but the containing class
        /// is internal, so both forms are reachable only inside the assembly.
        /// </summary>
        internal static InstanceHolder22 Instance;
    }
    internal sealed class InstanceHolder23
    {
        public static InstanceHolder23 Instance;
    }
    internal sealed class InstanceHolder24
    {
        internal static InstanceHolder24 Instance;
    }
    internal sealed class InstanceHolder25
    {
        public static InstanceHolder25 Instance;
    }
    internal sealed class InstanceHolder26
    {
        public static InstanceHolder26 Instance;
    }
    internal sealed class InstanceHolder27
    {
        public static InstanceHolder27 Instance;
    }
    internal sealed class InstanceHolder28
    {
        public static InstanceHolder28 Instance;
    }
    internal sealed class InstanceHolder29
    {
        internal static InstanceHolder29 Instance;
    }
    internal sealed class InstanceHolder30
    {
        internal static InstanceHolder30 Instance;
    }
    internal sealed class InstanceHolder31
    {
        public static InstanceHolder31 Instance;
    }
    internal sealed class InstanceHolder32
    {
        internal static InstanceHolder32 Instance;
    }
    internal sealed class InstanceHolder33
    {
        internal static InstanceHolder33 Instance;
    }
    internal sealed class InstanceHolder34
    {
        public static InstanceHolder34 Instance;
    }
    internal sealed class InstanceHolder35
    {
        public static InstanceHolder35 Instance;
    }
    internal sealed class InstanceHolder36
    {
        internal static InstanceHolder36 Instance;
    }
    internal sealed class InstanceHolder37
    {
        public static InstanceHolder37 Instance;
    }
    internal sealed class InstanceHolder38
    {
        internal static InstanceHolder38 Instance;
    }
    internal sealed class InstanceHolder39
    {
        public static InstanceHolder39 Instance;
    }
}
namespace App.Storage
{
    using System;


    internal sealed partial class LookaheadStream: FilterStream
    {
        /// <summary>
        /// A value of -1 in lookahead means no byte is pending. A byte read from a stream is 0 to
        /// 255, so -1 cannot collide with real data.
        /// </summary>
        public override int ReadByte()
        {
            if (lookahead != -1)
            {
                int value = lookahead;
                // Clearing lookahead before returning means the pending byte is handed out once,
                // and the next call reads from Inner.
                lookahead = -1;
                return value;
            }
            return Inner.ReadByte();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (lookahead != -1)
            {
                // Each pass XORs state with table entry 346 and subtracts entry 399 to pick a
                // case. The table values decide which cases run and in what order, and a step
                // matching no case resets state to entry 4 and loops again.
                int state = ResourceTables.GetIntAt(4);
                while (true)
                {
                    state = state ^ ResourceTables.GetIntAt(346);
                    int step = state - ResourceTables.GetIntAt(399);

                    switch (step)
                    {
                        case 0:
                            // This case can pass the whole request to Inner without using the
                            // pending byte when count is no larger than table entry 0. The byte
                            // then stays in lookahead for a later call.
                            if (count <= ResourceTables.GetIntAt(0))
                            {
                                return Inner.Read(buffer, offset, count);
                            }
                            state = ResourceTables.GetIntAt(0);
                            break;

                        case 1:
                            // Clearing lookahead here keeps the byte being placed from being
                            // delivered a second time.
                            lookahead = -1;
                            state = ResourceTables.GetIntAt(1);
                            break;

                        case 2:
                            // The cast keeps the low 8 bits of the pending value. It goes into the
                            // first slot of the caller's range, ahead of anything read later.
                            buffer[offset] = (byte) lookahead;
                            state = ResourceTables.GetIntAt(14);
                            break;

                        case 3:
                            // The count reported to the caller is itself a table value, not a sum
                            // with an inner read.
                            return ResourceTables.GetIntAt(1);

                        default:
                            state = ResourceTables.GetIntAt(4);
                            break;
                    }
                }
            }
            // With nothing pending, the call passes straight through to the wrapped stream.
            return Inner.Read(buffer, offset, count);
        }
    }
}
namespace App.Storage
{
    using System;



    internal partial class TaggedValue: SourceStream
    {
        public KeyValue Key
        {
            get
            {
                return key;
            }
        }

        /// <summary>
        /// A reference-equal object short-circuits. Null or a non-TaggedValue makes the cast yield
        /// null and takes the table-driven early return. Otherwise the comparison falls to
        /// MatchesKey.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == (object)this)
            {
                return ResourceTables.GetIntAt(1) != 0;
            }

            TaggedValue other = obj as TaggedValue;
            int found = other != null ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);

            if (found == 0)
            {
                return ResourceTables.GetIntAt(0) != 0;
            }
            return MatchesKey(other);
        }

        /// <summary>
        /// object.Equals is null-aware: two null keys count as equal, one null key is unequal, and
        /// otherwise the key's own Equals decides. The flags are compared only after the keys
        /// match. Both subclasses call this after checking their own field.
        /// </summary>
        protected bool MatchesKey(TaggedValue other)
        {
            int mismatch;
            if (object.Equals(key, other.key))
            {
                mismatch = 0;
            }
            else
            {
                mismatch = 1;
            }

            if (mismatch == 0)
            {
                return IsPrivate == other.IsPrivate;
            }
            return ResourceTables.GetIntAt(0) != 0;
        }

        /// <summary>
        /// This starts from the flag as 0 or 1 and XORs in the key's hash. For example, IsPrivate
        /// true with a key hash of 6 gives 1 ^ 6 = 7, and a null key leaves 1. It uses the same two
        /// inputs as MatchesKey.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = IsPrivate ? 1 : 0;

            if (key != null)
            {
                hash ^= key == null ? 0 : key.GetHashCode();
            }

            return hash;
        }
    }
}
namespace App.Storage
{
    using System;



    internal sealed partial class ExplicitTagged: TaggedValue
    {
        public EntityName Payload
        {
            get
            {
                return payload;
            }
        }

        /// <summary>
        /// ExplicitTagged and ImplicitTagged are sibling sealed classes, so this cast fails for an
        /// ImplicitTagged and the two kinds never reach the field comparison with each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == (object)this)
            {
                return ResourceTables.GetIntAt(1) != 0;
            }

            ExplicitTagged other = obj as ExplicitTagged;
            int found = other != null ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);

            if (found == 0)
            {
                return ResourceTables.GetIntAt(0) != 0;
            }
            return MatchesPayload(other);
        }

        /// <summary>
        /// The payload is compared first, null-aware, and only a match goes on to the base check of
        /// key and flag.
        /// </summary>
        protected bool MatchesPayload(ExplicitTagged other)
        {
            int mismatch;
            if (object.Equals(payload, other.payload))
            {
                mismatch = 0;
            }
            else
            {
                mismatch = 1;
            }

            if (mismatch == 0)
            {
                return MatchesKey(other);
            }
            return ResourceTables.GetIntAt(0) != 0;
        }

        /// <summary>
        /// This XORs the payload hash, key hash and flag. For example, payload hash 12, key hash 5
        /// and flag false give 12 ^ (5 ^ 0) = 9. Because XOR ignores order, two objects with
        /// payload and key hashes swapped get the same hash; Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return (payload == null ? 0 : payload.GetHashCode()) ^ ((Key == null ? 0 : Key.GetHashCode()) ^ (IsPrivate ? 1 : 0));
        }
    }
}
namespace App.Storage
{
    using System;



    internal sealed partial class ImplicitTagged: TaggedValue
    {
        public EntityName Content
        {
            get
            {
                return content;
            }
        }

        /// <summary>
        /// This mirrors ExplicitTagged.Equals, comparing content instead of payload. Because the
        /// cast fails for any other type, the two subclasses never compare equal to each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == (object)this)
            {
                return ResourceTables.GetIntAt(1) != 0;
            }

            ImplicitTagged other = obj as ImplicitTagged;
            int found = other != null ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);

            if (found == 0)
            {
                return ResourceTables.GetIntAt(0) != 0;
            }
            return MatchesContent(other);
        }

        /// <summary>
        /// The content is compared first, null-aware, and only a match goes on to the base check of
        /// key and flag.
        /// </summary>
        protected bool MatchesContent(ImplicitTagged other)
        {
            int mismatch;
            if (object.Equals(content, other.content))
            {
                mismatch = 0;
            }
            else
            {
                mismatch = 1;
            }

            if (mismatch == 0)
            {
                return MatchesKey(other);
            }
            return ResourceTables.GetIntAt(0) != 0;
        }

        public override int GetHashCode()
        {
            // ImplicitTagged always passes true as its flag, so the final XOR always flips the
            // lowest bit. For example, content hash 4 with a null key gives 4 ^ (0 ^ 1) = 5.
            return (content == null ? 0 : content.GetHashCode()) ^ ((Key == null ? 0 : Key.GetHashCode()) ^ (IsPrivate ? 1 : 0));
        }
    }
}
namespace App.Storage
{
    using System;


    using System.Text;

    /// <summary>
    /// WriteObject picks how to write an object by its runtime type: null, Descriptor2, Node2, or
    /// an error for anything else.
    /// </summary>
    internal sealed class ObjectWriter: IWriter
    {
        [System.Obsolete("Use version taking an Asn1Encodable arg instead")]
        public override void WriteObject(object obj)
        {
            // A null object is written through WriteNull; the presence flag tested here is taken
            // from the table.
            int present = obj != null ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0);

            if (present == 0)
            {
                WriteNull();
                return;
            }

            Descriptor2 descriptor = obj as Descriptor2;
            int missing = descriptor == null ? 1 : 0;

            // This branch runs when the table entry selected by missing is zero. It lets the
            // Descriptor2 drive its own output by passing this writer to LoadSection.
            if ((missing != 0 ? ResourceTables.GetIntAt(1) : ResourceTables.GetIntAt(0)) == 0)
            {
                ((Descriptor2) obj).LoadSection(this);
                return;
            }

            // Objects that are not Descriptor2 are next checked for Node2, again through a
            // table-selected flag.
            int notNode = obj is Node2 ? ResourceTables.GetIntAt(0) : ResourceTables.GetIntAt(1);

            if (notNode == 0)
            {
                // A Node2 is turned into something LoadSection accepts before it is
                // written.
                ((Node2) obj).Build().LoadSection(this);
                return;
            }

            // Any other type raises an IOException whose message StringResolver builds from stored
            // resources.
            throw new System.IO.IOException(StringResolver.Resolve(ConstantsHelper.GetString(63076), ResourceTables.GetIntAt(1607)));
        }
    }
}
namespace App.Storage
{
    using System.IO;

    // The other halves of the partial classes above: their fields and constructors.

    internal sealed partial class LookaheadStream
    {
        /// <summary>
        /// Starting at -1 means a new stream has no byte pending.
        /// </summary>
        private int lookahead = -1;

        public LookaheadStream(Stream stream) : base(stream)
        {
        }
    }

    internal partial class TaggedValue
    {
        private readonly KeyValue key;

        /// <summary>
        /// isPrivate goes to the base constructor and key is stored here; equality and hashing
        /// compare both.
        /// </summary>
        protected TaggedValue(bool isPrivate, KeyValue key) : base(isPrivate)
        {
            this.key = key;
        }
    }

    internal sealed partial class ExplicitTagged
    {
        private readonly EntityName payload;

        /// <summary>
        /// ExplicitTagged always fixes the flag to false.
        /// </summary>
        public ExplicitTagged(EntityName payload, KeyValue key) : base(false, key)
        {
            this.payload = payload;
        }
    }

    internal sealed partial class ImplicitTagged
    {
        private readonly EntityName content;

        /// <summary>
        /// ImplicitTagged always fixes the flag to true, which keeps it apart from ExplicitTagged
        /// in MatchesKey and in the hash.
        /// </summary>
        public ImplicitTagged(EntityName content, KeyValue key) : base(true, key)
        {
            this.content = content;
        }
    }
}
