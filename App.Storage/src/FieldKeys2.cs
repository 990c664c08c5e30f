/*
 * Holds twenty-one shared Algorithm keys, each created once when the type is first used and then
 * read through the static fields. Every key is built the same way: a string fetched by number from
 * ConstantsHelper and an integer fetched from ResourceTables go to StringResolver.Resolve, and the
 * result is wrapped in a new Algorithm. Registry2 uses five of these keys (NameValueKey, IdKey,
 * NameKey, DataValueKey, TypeKey) to index its tables.
 */
namespace App.Storage
{
    //-----------------------------------------------------------------------------
    //  プログラム共通変数定義
    //-----------------------------------------------------------------------------
    internal abstract class FieldKeys2
    {
        public static readonly Algorithm ConnectKey;
        public static readonly Algorithm DisconnectKey;
        public static readonly Algorithm OpenKey;
        public static readonly Algorithm CloseKey;
        public static readonly Algorithm SaveKey;
        public static readonly Algorithm LoadKey;
        public static readonly Algorithm ResetKey;
        public static readonly Algorithm ClearKey;
        public static readonly Algorithm StartKey;
        public static readonly Algorithm StopKey;
        public static readonly Algorithm PauseKey;
        public static readonly Algorithm NextKey;
        public static readonly Algorithm PreviousKey;
        public static readonly Algorithm FirstKey;
        public static readonly Algorithm NameValueKey;
        public static readonly Algorithm NameKey;
        public static readonly Algorithm TypeKey;
        public static readonly Algorithm IdKey;
        public static readonly Algorithm DataValueKey;
        public static readonly Algorithm LabelKey;
        public static readonly Algorithm DescriptionKey;

        /// <summary>
        /// The class is abstract and this constructor is protected, so it can only be instantiated
        /// through a subclass; the class itself declares no instance state.
        /// </summary>
        protected FieldKeys2()
        {
        }

        /// <summary>
        /// Runs once, before the first access to any static field, so every key is set before a
        /// caller can read it. No assignment here reads another key. If any lookup or Resolve call
        /// throws, the runtime raises a TypeInitializationException, and every later access to the
        /// type fails the same way.
        /// </summary>
        static FieldKeys2()
        {
            // Each line's GetString index and GetIntAt index are consumed by a single Resolve
            // call, so the resulting key depends on both.
            ConnectKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115520), ResourceTables.GetIntAt(2025)));
            DisconnectKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116274), ResourceTables.GetIntAt(2038)));
            OpenKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116159), ResourceTables.GetIntAt(2035)));
            CloseKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116003), ResourceTables.GetIntAt(2033)));
            SaveKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116052), ResourceTables.GetIntAt(1438)));
            LoadKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116374), ResourceTables.GetIntAt(2040)));
            ResetKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116176), ResourceTables.GetIntAt(2036)));
            ClearKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116227), ResourceTables.GetIntAt(2037)));
            StartKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115952), ResourceTables.GetIntAt(657)));
            StopKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115862), ResourceTables.GetIntAt(2031)));
            PauseKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116108), ResourceTables.GetIntAt(2034)));
            NextKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115764), ResourceTables.GetIntAt(2029)));
            PreviousKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(116327), ResourceTables.GetIntAt(2039)));
            FirstKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115905), ResourceTables.GetIntAt(2032)));
            NameValueKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115627), ResourceTables.GetIntAt(2026)));
            NameKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115717), ResourceTables.GetIntAt(2028)));
            TypeKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115674), ResourceTables.GetIntAt(2027)));
            IdKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115815), ResourceTables.GetIntAt(2030)));
            DataValueKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115576), ResourceTables.GetIntAt(1632)));
            LabelKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115815), ResourceTables.GetIntAt(2030)));
            DescriptionKey = new Algorithm(StringResolver.Resolve(ConstantsHelper.GetString(115576), ResourceTables.GetIntAt(1632)));
        }
    }
}
