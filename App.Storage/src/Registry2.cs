/*
 * Fills three lookup tables once, in the static constructor, for five of FieldKeys2's keys. Values
 * maps each key to a Credential built from parsed names and a ResourceSource. Defaults maps a
 * resolved string to a key, and Metadata maps that key back to the same string. GetValue reads
 * Values. First use of Registry2 also triggers FieldKeys2's initialization, because the
 * constructor reads its keys.
 */
using System.Collections;
using System.Collections.Generic;

namespace App.Storage {
	//-----------------------------------------------------------------------------
	// プログラム共通変数定義
	//-----------------------------------------------------------------------------
	internal sealed class Registry2 {
		//collection
		internal static readonly IDictionary Defaults;
		/// <summary>
		/// readonly fixes only these references; any code in the assembly can still change the
		/// Hashtables they point to.
		/// </summary>
		internal static readonly IDictionary Values;
        internal static readonly IDictionary Metadata;

        private Registry2() {
        }

        //-------------------------------------------------------------------------
        // 共通静的メンバー
        static Registry2() {
            // These four locals are reassigned for each of the five blocks below. Every block
            // builds new objects, so no two Values entries share a ResourceSource or Credential.
            EntityName baseName;
            EntityName name;
            ResourceSource source;
            Credential icon;

            Defaults = new Hashtable();
            Values = new Hashtable();
            Metadata = new Hashtable();

            // Each block parses a base name and a name, with argument 16. It builds a
            // ResourceSource from the base name and two more parsed names and asks it for a point
            // from Primary or Secondary plus one more parsed name. It then stores source, point
            // and name as a Credential under a FieldKeys2 key.
            baseName = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(116430), ResourceTables.GetIntAt(2041)), 16);
            name = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(116641), ResourceTables.GetIntAt(2042)), 16);
            source = new ResourceSource(baseName, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(120984), ResourceTables.GetIntAt(2043)), 16), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121203), ResourceTables.GetIntAt(2044)), 16));
            icon = new Credential(source, source.CreatePoint(EntityName.Primary, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121219), ResourceTables.GetIntAt(521)), 16)), name);
            Values[FieldKeys2.NameValueKey] = icon;

            baseName = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121466), ResourceTables.GetIntAt(2045)), 16);
            name = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121710), ResourceTables.GetIntAt(2046)), 16);
            source = new ResourceSource(baseName, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121922), ResourceTables.GetIntAt(2047)), 16), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(122166), ResourceTables.GetIntAt(836)), 16));
            icon = new Credential(source, source.CreatePoint(EntityName.Secondary, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(122184), ResourceTables.GetIntAt(2048)), 16)), name);
            Values[FieldKeys2.IdKey] = icon;

            // This block repeats the IdKey block's arguments, and the DataValueKey block repeats
            // the NameValueKey block's. Each pair holds two separately built Credentials from the
            // same inputs.
            baseName = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121466), ResourceTables.GetIntAt(2045)), 16);
            name = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121710), ResourceTables.GetIntAt(2046)), 16);
            source = new ResourceSource(baseName, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121922), ResourceTables.GetIntAt(2047)), 16), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(122166), ResourceTables.GetIntAt(836)), 16));
            icon = new Credential(source, source.CreatePoint(EntityName.Secondary, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(122184), ResourceTables.GetIntAt(2048)), 16)), name);
            Values[FieldKeys2.NameKey] = icon;

            baseName = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(116430), ResourceTables.GetIntAt(2041)), 16);
            name = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(116641), ResourceTables.GetIntAt(2042)), 16);
            source = new ResourceSource(baseName, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(120984), ResourceTables.GetIntAt(2043)), 16), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121203), ResourceTables.GetIntAt(2044)), 16));
            icon = new Credential(source, source.CreatePoint(EntityName.Primary, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(121219), ResourceTables.GetIntAt(521)), 16)), name);
            Values[FieldKeys2.DataValueKey] = icon;

            // The TypeKey block is the only one whose arguments appear in no other block.
            baseName = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(122750), ResourceTables.GetIntAt(2052)), 16);
            name = EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(118865), ResourceTables.GetIntAt(2053)), 16);
            source = new ResourceSource(baseName, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(119112), ResourceTables.GetIntAt(1193)), 16), EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(119331), ResourceTables.GetIntAt(2054)), 16));
            icon = new Credential(source, source.CreatePoint(EntityName.Secondary, EntityName.Parse(StringResolver.Resolve(ConstantsHelper.GetString(119578), ResourceTables.GetIntAt(2055)), 16)), name);
            Values[FieldKeys2.TypeKey] = icon;

            // Defaults is keyed by resolved string. A lookup finds an entry only when the string
            // passed in equals this resolved text under string's ordinal Equals.
            Defaults[StringResolver.Resolve(ConstantsHelper.GetString(122403), ResourceTables.GetIntAt(2049))] = FieldKeys2.NameKey;
            Defaults[StringResolver.Resolve(ConstantsHelper.GetString(122480), ResourceTables.GetIntAt(2050))] = FieldKeys2.TypeKey;
            Defaults[StringResolver.Resolve(ConstantsHelper.GetString(122561), ResourceTables.GetIntAt(2051))] = FieldKeys2.NameValueKey;
            Defaults[StringResolver.Resolve(ConstantsHelper.GetString(122646), ResourceTables.GetIntAt(1753))] = FieldKeys2.IdKey;
            Defaults[StringResolver.Resolve(ConstantsHelper.GetString(119821), ResourceTables.GetIntAt(2056))] = FieldKeys2.DataValueKey;

            // Each Metadata line uses the same argument pair as one Defaults line above, so
            // Metadata runs the reverse way, from key to string.
            Metadata[FieldKeys2.NameValueKey] = StringResolver.Resolve(ConstantsHelper.GetString(122561), ResourceTables.GetIntAt(2051));
            Metadata[FieldKeys2.NameKey] = StringResolver.Resolve(ConstantsHelper.GetString(122403), ResourceTables.GetIntAt(2049));
            Metadata[FieldKeys2.TypeKey] = StringResolver.Resolve(ConstantsHelper.GetString(122480), ResourceTables.GetIntAt(2050));
            Metadata[FieldKeys2.IdKey] = StringResolver.Resolve(ConstantsHelper.GetString(122646), ResourceTables.GetIntAt(1753));
            Metadata[FieldKeys2.DataValueKey] = StringResolver.Resolve(ConstantsHelper.GetString(119821), ResourceTables.GetIntAt(2056));
		}

        //-------------------------------------------------------------------------
        // ToolTip取得
        //
        public static Credential GetValue(Algorithm n) {
            // A key with no entry yields null, since Hashtable's indexer returns null for missing
            // keys and null casts to Credential; a null key throws ArgumentNullException. Lookup
            // relies on Algorithm's Equals and GetHashCode, so passing the FieldKeys2 fields
            // stored above finds their Credentials.
            return (Credential)Registry2.Values[n];
        }

	}
}
