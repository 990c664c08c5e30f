using System;
using System.Collections.Generic;
using System.Management;

namespace App.Storage
{
	// WmiQueries and EmbeddedLicenseProvider2.

	internal static class WmiSearcherFactory
	{
		internal static ManagementObjectSearcher qpq(string classOrQuery) { return new ManagementObjectSearcher(new SelectQuery(classOrQuery)); }
	}

	internal static class SingletonMarkerB
	{
		internal static ManagementObjectCollection zdi(ManagementObjectSearcher searcher) { return searcher.Get(); }
	}

	internal static class CollectionEnumeratorFactory
	{
		internal static ManagementObjectCollection.ManagementObjectEnumerator qpi(ManagementObjectCollection results) { return results.GetEnumerator(); }
	}

	internal static class EnumeratorMoveHelper2
	{
		internal static bool qpo(ManagementObjectCollection.ManagementObjectEnumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class EnumeratorAccess
	{
		internal static ManagementBaseObject qpk(ManagementObjectCollection.ManagementObjectEnumerator enumerator) { return enumerator.Current; }
	}

	internal static class ObjectPropertyReader
	{
		internal static object qpm(ManagementBaseObject item, string name) { return item.GetPropertyValue(name); }
	}

	internal static class ListAddHelper
	{
		internal static void rcq(List<string> list, string value) { list.Add(value); }

		internal static void Add(List<string> list, string value) { list.Add(value); }
	}

	internal static class ListSnapshotHelper
	{
		internal static string[] rcs(List<string> list) { return list.ToArray(); }
	}

	internal static class DictionaryListFactory
	{
		internal static List<Dictionary<string, object>> zdk() { return new List<Dictionary<string, object>>(); }
	}

	internal static class PropertyCollectionSource
	{
		internal static PropertyDataCollection qoy(ManagementBaseObject item) { return item.Properties; }
	}

	internal static class PropertyEnumeratorFactory
	{
		internal static PropertyDataCollection.PropertyDataEnumerator zdm(PropertyDataCollection properties) { return properties.GetEnumerator(); }
	}

	internal static class PropertyEnumeratorMover
	{
		internal static bool zdq(PropertyDataCollection.PropertyDataEnumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class PropertyDataReader
	{
		internal static PropertyData zdo(PropertyDataCollection.PropertyDataEnumerator enumerator) { return enumerator.Current; }
	}

	internal static class PropertyValueReader
	{
		internal static object qpc(PropertyData property) { return property.Value; }
	}

	internal static class PropertyNameReader
	{
		internal static string qry(PropertyData property) { return property.Name; }
	}

	internal static class SingletonHolder054
	{
		internal static void wdy(IDictionary<string, object> record, string name, object value) { record[name] = value; }
	}
}
