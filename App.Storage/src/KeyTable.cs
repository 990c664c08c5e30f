/*
 * Builds a tree of shared Algorithm keys once, when the type is first used. RootKey wraps a
 * resolved string directly. Every other key calls Branch on an already built key with another
 * resolved segment and wraps the result in a new Algorithm. Six keys hang off RootKey, twenty-one
 * off SectionKey and four off GroupKey.
 */
namespace App.Storage
{
    //-----------------------------------------------------------------------------
    //  プログラム共通変数定義
    //-----------------------------------------------------------------------------
    internal sealed class KeyTable
    {
        public static readonly Algorithm RootKey;
        public static readonly Algorithm CacheKey;

        public static readonly Algorithm ModeKey;
        public static readonly Algorithm NameKey;
        public static readonly Algorithm PathKey;

        public static readonly Algorithm SectionKey;
        public static readonly Algorithm SubSectionKey;

        public static readonly Algorithm TitleKey;
        public static readonly Algorithm TitleTextKey;

        public static readonly Algorithm LabelKey;
        public static readonly Algorithm LabelTextKey;

        public static readonly Algorithm HeaderKey;
        public static readonly Algorithm HeaderTextKey;

        public static readonly Algorithm EntryKey;
        public static readonly Algorithm EntryNameKey;

        public static readonly Algorithm FooterKey;

        public static readonly Algorithm FooterTextKey;

        public static readonly Algorithm ValueKey;
        public static readonly Algorithm ValueTextKey;

        public static readonly Algorithm OptionKey;
        public static readonly Algorithm OptionTextKey;

        public static readonly Algorithm ColorKey;
        public static readonly Algorithm ColorTextKey;

        public static readonly Algorithm IconKey;
        public static readonly Algorithm ToolTipKey;
        public static readonly Algorithm SizeKey;
        public static readonly Algorithm WidthKey;

        public static readonly Algorithm GroupKey;
        public static readonly Algorithm GroupNameKey;

        public static readonly Algorithm SpanKey;

        public static readonly Algorithm SpanNameKey;

        public static readonly Algorithm ExtraKey;

        /// <summary>
        /// Private, and the class is sealed, so no instance can be created outside KeyTable;
        /// callers use only the static fields.
        /// </summary>
        private KeyTable()
        {
        }

        /// <summary>
        /// Runs once, before the first static access. Parents must be assigned before their
        /// children: Branch is called on RootKey, SectionKey and GroupKey, and each is null until
        /// assigned. Moving a child above its parent throws NullReferenceException during type
        /// initialization, and KeyTable then stays unusable.
        /// </summary>
        static KeyTable()
        {
            // RootKey is the only key not built through Branch; it wraps the resolved string
            // directly.
            RootKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115380), ResourceTables.GetIntAt(2018)));
            CacheKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(88465), ResourceTables.GetIntAt(693))));
            ModeKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(88484), ResourceTables.GetIntAt(1847))));
            NameKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(88418), ResourceTables.GetIntAt(1844))));
            PathKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115477), ResourceTables.GetIntAt(2021))));

            // SectionKey takes the same segment arguments as SubSectionKey and GroupNameKey; the
            // three differ only in the key Branch is called on.
            SectionKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67047), ResourceTables.GetIntAt(1761))));
            // SubSectionKey sits one level deeper: Branch on SectionKey, which itself came from
            // Branch on RootKey.
            SubSectionKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67047), ResourceTables.GetIntAt(1761))));

            // Title through Width below all branch from SectionKey, each with a segment pair not
            // used by any other SectionKey child.
            TitleKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(66970), ResourceTables.GetIntAt(514))));
            TitleTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67272), ResourceTables.GetIntAt(1770))));

            LabelKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67265), ResourceTables.GetIntAt(1771))));
            LabelTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67294), ResourceTables.GetIntAt(1772))));

            HeaderKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(66794), ResourceTables.GetIntAt(1754))));
            HeaderTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(66787), ResourceTables.GetIntAt(1755))));

            EntryKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115496), ResourceTables.GetIntAt(1985))));
            EntryNameKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118584), ResourceTables.GetIntAt(1616))));

            FooterKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118622), ResourceTables.GetIntAt(1996))));
            FooterTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118608), ResourceTables.GetIntAt(1997))));

            ValueKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118676), ResourceTables.GetIntAt(1148))));
            ValueTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118702), ResourceTables.GetIntAt(2000))));

            OptionKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(118578), ResourceTables.GetIntAt(1361))));
            OptionTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115490), ResourceTables.GetIntAt(2022))));

            ColorKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115508), ResourceTables.GetIntAt(2023))));
            ColorTextKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115534), ResourceTables.GetIntAt(2024))));

            IconKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115453), ResourceTables.GetIntAt(874))));
            ToolTipKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115447), ResourceTables.GetIntAt(1011))));
            SizeKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115465), ResourceTables.GetIntAt(2019))));
            WidthKey = new Algorithm(SectionKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(115459), ResourceTables.GetIntAt(2020))));

            // GroupKey sits directly under RootKey and reuses TitleTextKey's segment arguments
            // under a different parent. The four keys after it reuse, in order, the arguments of
            // SubSectionKey, TitleKey, TitleTextKey and LabelKey, but call Branch on GroupKey.
            GroupKey = new Algorithm(RootKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67272), ResourceTables.GetIntAt(1770))));
            GroupNameKey = new Algorithm(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67047), ResourceTables.GetIntAt(1761))));

            SpanKey = new Algorithm(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(66970), ResourceTables.GetIntAt(514))));

            SpanNameKey = new Algorithm(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67272), ResourceTables.GetIntAt(1770))));

            ExtraKey = new Algorithm(GroupKey.Branch(StringResolver.Resolve(ConstantsHelper.GetString(67265), ResourceTables.GetIntAt(1771))));
        }
    }
}
