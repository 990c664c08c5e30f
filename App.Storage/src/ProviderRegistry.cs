using System.Collections;

namespace App.Storage {
    /// <summary>
    /// Maps each element key to its display name and to the one descriptor that builds its rule.
    /// Register is private and only the static constructor calls it, so after type initialization
    /// the tables are only read. Hashtable allows many threads to read at once.
    /// </summary>
    internal sealed class ProviderRegistry {
        private static readonly IDictionary keysByName;
        private static readonly IDictionary descriptorsByKey;
        private static readonly IDictionary namesByKey;
        /// <summary>
        /// Indexer assignment overwrites instead of throwing, so a repeated name or key silently
        /// replaces the earlier entry. If a second key comes under an existing name, keysByName
        /// points only at the new key while namesByKey keeps both keys. A null name or key throws
        /// ArgumentNullException from Hashtable.
        /// </summary>
        private static void Register(string name, Algorithm key, RuleDescriptor descriptor) {
            keysByName[name] = key;
            namesByKey[key] = name;
            descriptorsByKey[key] = descriptor;
        }
        /// <summary>
        /// The three tables must be created before the first Register call. These are static
        /// readonly fields and stay null until assigned, so an earlier Register would throw inside
        /// the type initializer. Every later use of the class would then fail with
        /// TypeInitializationException.
        /// </summary>
        static ProviderRegistry() {
            keysByName = new Hashtable();
            namesByKey = new Hashtable();
            descriptorsByKey = new Hashtable();
            // Reading FieldKeys here runs its static constructor first, so each key is built
            // before it is stored. All fourteen keys registered here are children of ContainerKey.
            // RootKey, the group keys, the section keys and the parent keys get no descriptor.
            // This list alone pairs keys with descriptors, not matching names: DateKey gets
            // FlagListDescriptor, TimeKey gets RateDescriptor and ListKey gets TimeDescriptor.
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72221), ResourceTables.GetIntAt(1789)), FieldKeys.DateKey, FlagListDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72243), ResourceTables.GetIntAt(1790)), FieldKeys.TimeKey, RateDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72289), ResourceTables.GetIntAt(590)), FieldKeys.NameKey, NameDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72343), ResourceTables.GetIntAt(1791)), FieldKeys.BufferKey, TextDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72389), ResourceTables.GetIntAt(1792)), FieldKeys.LengthKey, LengthDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72443), ResourceTables.GetIntAt(443)), FieldKeys.PrimaryKey, GuidDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72489), ResourceTables.GetIntAt(1793)), FieldKeys.TertiaryKey, DateDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72543), ResourceTables.GetIntAt(1106)), FieldKeys.SecondaryKey, IntSource.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72589), ResourceTables.GetIntAt(664)), FieldKeys.SlotKey, BinaryDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72611), ResourceTables.GetIntAt(1794)), FieldKeys.AmountKey, AmountDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72657), ResourceTables.GetIntAt(1795)), FieldKeys.FlagKey, FlagDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72711), ResourceTables.GetIntAt(536)), FieldKeys.TagKey, TagDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72757), ResourceTables.GetIntAt(1796)), FieldKeys.ListKey, TimeDescriptor.Instance);
            Register(StringResolver.Resolve(ConstantsHelper.Lookup(72811), ResourceTables.GetIntAt(1797)), FieldKeys.RatioKey, RatioDescriptor.Instance);
        }
        /// <summary>
        /// Returns null for any key that was never registered, such as RootKey or GroupKey, because
        /// Hashtable's indexer yields null on a miss instead of throwing. Callers must check the
        /// result. A null key throws ArgumentNullException. Lookup goes through Algorithm's Equals
        /// and GetHashCode, so a key matches only if those methods treat it as equal to a
        /// registered one.
        /// </summary>
        public static CacheEntryRecord Find(Algorithm e) {
            RuleDescriptor descriptor = (RuleDescriptor)descriptorsByKey[e];
            if (descriptor != null) {
                // Each call goes back to the descriptor's create instead of handing out a rule
                // held by this class. Whether rule objects are shared depends on RuleDescriptor.
                return descriptor.create();
            }
            return null;
        }
        /// <summary>
        /// This class keeps no instance state; every member used here is static.
        /// </summary>
        public ProviderRegistry() {
        }
        /// <summary>
        /// Every descriptor has a private constructor and a static Instance, so there is exactly
        /// one object per class and the registry stores that one. The descriptors come in pairs
        /// that share the first symbol of the sequence and the symbol before the closing one: Text
        /// and Binary, Guid and IntSource, Date and Time, Length and Amount, Name and Tag, Flag and
        /// FlagList, Rate and Ratio.
        /// </summary>
        internal class TextDescriptor : RuleDescriptor {
            private TextDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Three symbols in a fixed order. The first one is the same lookup as in
                // BinaryDescriptor, so a change meant for both must be made in both.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(72857), ResourceTables.GetIntAt(1798)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(72960), ResourceTables.GetIntAt(1799)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73099), ResourceTables.GetIntAt(1341)), ResourceTables.GetIntAt(21)));
                // The same sequence object is passed twice: once as the leading part and once
                // inside Repeat with a separator symbol. Editing the sequence therefore changes
                // both places at once. The last argument is identical in all fourteen descriptors,
                // and every two-argument Symbol call passes the same second value.
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73202), ResourceTables.GetIntAt(1800)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73466), ResourceTables.GetIntAt(1801)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new TextDescriptor();
        }
        internal class BinaryDescriptor : RuleDescriptor {
            private BinaryDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with TextDescriptor. Only
                // the two later sequence symbols and the separator differ.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(72857), ResourceTables.GetIntAt(1798)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73594), ResourceTables.GetIntAt(1802)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73725), ResourceTables.GetIntAt(1476)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(69732), ResourceTables.GetIntAt(1803)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73466), ResourceTables.GetIntAt(1801)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new BinaryDescriptor();
        }
        internal class GuidDescriptor : RuleDescriptor {
            private GuidDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with IntSource.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(69996), ResourceTables.GetIntAt(1804)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70142), ResourceTables.GetIntAt(1805)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70280), ResourceTables.GetIntAt(1806)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70426), ResourceTables.GetIntAt(1807)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70706), ResourceTables.GetIntAt(1084)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new GuidDescriptor();
        }
        internal class IntSource : RuleDescriptor {
            private IntSource() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Matches GuidDescriptor except for the last two sequence symbols and the
                // separator.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(69996), ResourceTables.GetIntAt(1804)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70876), ResourceTables.GetIntAt(1808)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(71022), ResourceTables.GetIntAt(1809)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(71160), ResourceTables.GetIntAt(1133)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(70706), ResourceTables.GetIntAt(1084)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new IntSource();
        }
        internal class DateDescriptor : RuleDescriptor {
            private DateDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with TimeDescriptor.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(71440), ResourceTables.GetIntAt(1810)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(71626), ResourceTables.GetIntAt(1811)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(92284), ResourceTables.GetIntAt(1812)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(92438), ResourceTables.GetIntAt(1813)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(92798), ResourceTables.GetIntAt(1814)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new DateDescriptor();
        }
        internal class TimeDescriptor : RuleDescriptor {
            private TimeDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(71440), ResourceTables.GetIntAt(1810)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(92944), ResourceTables.GetIntAt(1104)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(93130), ResourceTables.GetIntAt(1815)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(93308), ResourceTables.GetIntAt(1816)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(92798), ResourceTables.GetIntAt(1814)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new TimeDescriptor();
        }
        internal class LengthDescriptor : RuleDescriptor {
            private LengthDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with AmountDescriptor.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(93636), ResourceTables.GetIntAt(1817)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(93830), ResourceTables.GetIntAt(1818)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(94016), ResourceTables.GetIntAt(1819)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(90114), ResourceTables.GetIntAt(1820)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(90522), ResourceTables.GetIntAt(1821)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new LengthDescriptor();
        }
        internal class AmountDescriptor : RuleDescriptor {
            private AmountDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(93636), ResourceTables.GetIntAt(1817)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(90708), ResourceTables.GetIntAt(1822)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(90902), ResourceTables.GetIntAt(1823)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(91088), ResourceTables.GetIntAt(1824)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(90522), ResourceTables.GetIntAt(1821)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new AmountDescriptor();
        }
        internal class NameDescriptor : RuleDescriptor {
            private NameDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with TagDescriptor.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(91496), ResourceTables.GetIntAt(1825)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(91738), ResourceTables.GetIntAt(1826)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(91972), ResourceTables.GetIntAt(1827)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(96310), ResourceTables.GetIntAt(1828)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(96814), ResourceTables.GetIntAt(1829)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new NameDescriptor();
        }
        internal class TagDescriptor : RuleDescriptor {
            private TagDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(91496), ResourceTables.GetIntAt(1825)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(97048), ResourceTables.GetIntAt(1830)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(97290), ResourceTables.GetIntAt(1831)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(97524), ResourceTables.GetIntAt(1832)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(96814), ResourceTables.GetIntAt(1829)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new TagDescriptor();
        }
        internal class FlagDescriptor : RuleDescriptor {
            private FlagDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with FlagListDescriptor.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(98028), ResourceTables.GetIntAt(1833)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(94222), ResourceTables.GetIntAt(1834)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(94504), ResourceTables.GetIntAt(515)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(94793), ResourceTables.GetIntAt(1835)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(95361), ResourceTables.GetIntAt(949)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new FlagDescriptor();
        }
        internal class FlagListDescriptor : RuleDescriptor {
            private FlagListDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(98028), ResourceTables.GetIntAt(1833)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(95651), ResourceTables.GetIntAt(1588)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(95965), ResourceTables.GetIntAt(1836)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(96255), ResourceTables.GetIntAt(1837)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(95361), ResourceTables.GetIntAt(949)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new FlagListDescriptor();
        }
        internal class RateDescriptor : RuleDescriptor {
            private RateDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                // Shares its first symbol and its third Build argument with RatioDescriptor.
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(84535), ResourceTables.GetIntAt(1150)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(84913), ResourceTables.GetIntAt(1838)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(85299), ResourceTables.GetIntAt(1839)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(85709), ResourceTables.GetIntAt(1403)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(82373), ResourceTables.GetIntAt(1840)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new RateDescriptor();
        }
        internal class RatioDescriptor : RuleDescriptor {
            private RatioDescriptor() {
            }
            protected override CacheEntryRecord CreateRule() {
                ResourceSource sequence = new ResourceSource(EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(84535), ResourceTables.GetIntAt(1150)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(82759), ResourceTables.GetIntAt(1841)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(83137), ResourceTables.GetIntAt(1842)), ResourceTables.GetIntAt(21)));
                return new CacheEntryRecord(sequence, sequence.DecodePoint(HexBytes.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(83523), ResourceTables.GetIntAt(1843)))), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(82373), ResourceTables.GetIntAt(1840)), ResourceTables.GetIntAt(21)), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.Lookup(73597), ResourceTables.GetIntAt(899)), ResourceTables.GetIntAt(21)));
            }
            internal static readonly RuleDescriptor Instance = new RatioDescriptor();
        }
    }
    /// <summary>
    /// Hierarchical keys, each made by appending one segment to its parent key. RootKey holds
    /// ChildKeyOne, ChildKeyTwo, ChildKeyThree, GroupKey, SectionKey and ParentKey. GroupKey holds
    /// Item, Alpha and Beta, and SectionKey holds Item and Alpha. ParentKey leads to ParentKeyChild
    /// and then to ContainerKey, which holds the fourteen leaf keys from BufferKey to RatioKey.
    /// </summary>
    internal sealed class FieldKeys {
        public static readonly Algorithm RootKey;
        public static readonly Algorithm ChildKeyOne;
        public static readonly Algorithm ChildKeyTwo;
        public static readonly Algorithm ChildKeyThree;
        public static readonly Algorithm GroupKey;
        public static readonly Algorithm GroupKeyItem;
        public static readonly Algorithm GroupKeyAlpha;
        public static readonly Algorithm GroupKeyBeta;
        public static readonly Algorithm SectionKey;
        public static readonly Algorithm SectionKeyItem;
        public static readonly Algorithm SectionKeyAlpha;
        public static readonly Algorithm ParentKey;
        public static readonly Algorithm ParentKeyChild;
        public static readonly Algorithm ContainerKey;
        public static readonly Algorithm BufferKey;
        public static readonly Algorithm SlotKey;
        public static readonly Algorithm PrimaryKey;
        public static readonly Algorithm SecondaryKey;
        public static readonly Algorithm TertiaryKey;
        public static readonly Algorithm ListKey;
        public static readonly Algorithm LengthKey;
        public static readonly Algorithm AmountKey;
        public static readonly Algorithm NameKey;
        public static readonly Algorithm TagKey;
        public static readonly Algorithm FlagKey;
        public static readonly Algorithm DateKey;
        public static readonly Algorithm TimeKey;
        public static readonly Algorithm RatioKey;
        private FieldKeys() {
        }
        /// <summary>
        /// Order matters here. Each line reads a parent field assigned above it, so moving a child
        /// above its parent would append to the field's default value instead of the parent key.
        /// </summary>
        static FieldKeys() {
            // RootKey is the only key not built with Append; every other key descends from it.
            RootKey = Algorithm.Intern(StringResolver.Resolve(ConstantsHelper.Lookup(88411), ResourceTables.GetIntAt(1639)));
            ChildKeyOne = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88465), ResourceTables.GetIntAt(693))));
            ChildKeyTwo = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88484), ResourceTables.GetIntAt(1847))));
            ChildKeyThree = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88418), ResourceTables.GetIntAt(1844))));
            GroupKey = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88433), ResourceTables.GetIntAt(1845))));
            // This segment is reused for SectionKeyAlpha and SlotKey. The three keys stay distinct
            // only because their parents differ, so telling keys apart needs the whole path, not
            // the last segment.
            GroupKeyItem = Algorithm.Intern(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(66970), ResourceTables.GetIntAt(514))));
            GroupKeyAlpha = Algorithm.Intern(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67272), ResourceTables.GetIntAt(1770))));
            GroupKeyBeta = Algorithm.Intern(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67265), ResourceTables.GetIntAt(1771))));
            SectionKey = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88507), ResourceTables.GetIntAt(1848))));
            SectionKeyItem = Algorithm.Intern(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67047), ResourceTables.GetIntAt(1761))));
            SectionKeyAlpha = Algorithm.Intern(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(66970), ResourceTables.GetIntAt(514))));
            ParentKey = Algorithm.Intern(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(88452), ResourceTables.GetIntAt(1846))));
            // ParentKeyChild, ContainerKey and BufferKey each append the same segment as
            // SectionKeyItem, one level deeper every time. Writing that segment as S, ContainerKey
            // is ParentKey then S, S, and BufferKey is ParentKey then S, S, S.
            ParentKeyChild = Algorithm.Intern(ParentKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67047), ResourceTables.GetIntAt(1761))));
            ContainerKey = Algorithm.Intern(ParentKeyChild.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67047), ResourceTables.GetIntAt(1761))));
            BufferKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67047), ResourceTables.GetIntAt(1761))));
            SlotKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(66970), ResourceTables.GetIntAt(514))));
            // PrimaryKey and SecondaryKey reuse the segments of GroupKeyAlpha and GroupKeyBeta
            // under a different parent, so they are distinct keys.
            PrimaryKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67272), ResourceTables.GetIntAt(1770))));
            SecondaryKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67265), ResourceTables.GetIntAt(1771))));
            TertiaryKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67294), ResourceTables.GetIntAt(1772))));
            ListKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(66794), ResourceTables.GetIntAt(1754))));
            LengthKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(66787), ResourceTables.GetIntAt(1755))));
            AmountKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67251), ResourceTables.GetIntAt(1769))));
            NameKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67333), ResourceTables.GetIntAt(1774))));
            TagKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67330), ResourceTables.GetIntAt(1775))));
            FlagKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67348), ResourceTables.GetIntAt(1776))));
            DateKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67220), ResourceTables.GetIntAt(1765))));
            TimeKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67246), ResourceTables.GetIntAt(1766))));
            RatioKey = Algorithm.Intern(ContainerKey.Branch(StringResolver.Resolve(ConstantsHelper.Lookup(67232), ResourceTables.GetIntAt(1767))));
        }
    }
}
