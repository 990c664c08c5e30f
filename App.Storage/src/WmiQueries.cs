/*
 * Runs WMI queries for a class name and turns the resulting ManagementObjects into plain .NET
 * data. QueryValues reduces each object to one string built from the named properties.
 * QueryRecords copies each object's non-null properties into a dictionary. Both open a
 * ManagementObjectSearcher, its ManagementObjectCollection and that collection's enumerator, and
 * release them in reverse order through nested finally blocks. Both finish all querying before
 * returning.
 */
namespace App.Storage {
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Text;

    internal static class WmiQueries {
        /// <summary>
        /// Returns one string per object: the non-empty text of each requested property in field
        /// order, separated by a table-derived separator.
        /// </summary>
        public static string[] QueryValues(string className, params string[] fields) {
            if (className == null) {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(47592), ResourceTables.GetIntAt(1150)));
            }
            if (fields == null) {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(18922), ResourceTables.GetIntAt(700)));
            }
            List<string> list = ListPool.rcm();
            ManagementObjectSearcher searcher = WmiSearcherFactory.qpq(className);
            try {
                ManagementObjectCollection results = SingletonMarkerB.zdi(searcher);
                try {
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = CollectionEnumeratorFactory.qpi(results);
                    try {
                        while (EnumeratorMoveHelper2.qpo(enumerator)) {
                            ManagementObject item = (ManagementObject) EnumeratorAccess.qpk(enumerator);
                            try {
                                StringBuilder builder = BuilderFactory.pio();
                                for (int i = 0; i < fields.Length; i++) {
                                    object value = ObjectPropertyReader.qpm(item, fields[i]);
                                    // Null values and empty text are skipped, so an object lacking
                                    // every field still yields an empty string entry.
                                    if (value == null) {
                                        continue;
                                    }
                                    string text = BuilderResult.pge(value);
                                    if (LengthOf.ont(text) <= 0) {
                                        continue;
                                    }
                                    // The separator depends on the field's index, not on whether
                                    // text was already written, so if field 0 is empty, field 1's
                                    // text still starts with a separator.
                                    if (i > 0) {
                                        StringBuilderWriter.qoo(builder, StringResolver.tuz(ConstantsHelper.occ(47608), ResourceTables.GetIntAt(1151)));
                                    }
                                    StringBuilderWriter.qoo(builder, text);
                                }
                                // Adding happens inside the try, so a ManagementException while
                                // reading an object drops that object's entry entirely, and the
                                // loop moves on to the next object.
                                ListAddHelper.rcq(list, BuilderResult.pge(builder));
                            } catch (ManagementException) {
                            }
                        }
                    } finally {
                        if (enumerator != null) {
                            DisposeHelper.pbw(enumerator);
                        }
                    }
                } finally {
                    if (results != null) {
                        DisposeHelper.pbw(results);
                    }
                }
            } finally {
                if (searcher != null) {
                    DisposeHelper.pbw(searcher);
                }
            }
            // The result comes from the list only after every disposal has run.
            return ListSnapshotHelper.rcs(list);
        }

        /// <summary>
        /// Although typed as IEnumerable, the result is a fully built list, so the query runs and
        /// all WMI objects are released before this method returns.
        /// </summary>
        public static IEnumerable<Dictionary<string, object>> QueryRecords(string className) {
            if (className == null) {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(47592), ResourceTables.GetIntAt(1150)));
            }
            List<Dictionary<string, object>> records = DictionaryListFactory.zdk();
            ManagementObjectSearcher searcher = WmiSearcherFactory.qpq(className);
            try {
                ManagementObjectCollection results = SingletonMarkerB.zdi(searcher);
                try {
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = CollectionEnumeratorFactory.qpi(results);
                    try {
                        while (EnumeratorMoveHelper2.qpo(enumerator)) {
                            ManagementObject item = (ManagementObject) EnumeratorAccess.qpk(enumerator);
                            // A fresh dictionary per object, so no properties from earlier objects
                            // carry over.
                            Dictionary<string, object> record = SingletonHolder040.wcw();
                            try {
                                PropertyDataCollection.PropertyDataEnumerator properties = PropertyEnumeratorFactory.zdm(PropertyCollectionSource.qoy(item));
                                try {
                                    while (PropertyEnumeratorMover.zdq(properties)) {
                                        PropertyData property = PropertyDataReader.zdo(properties);
                                        object value = PropertyValueReader.qpc(property);
                                        // Null-valued properties are left out, so a missing key
                                        // means the value was null or absent.
                                        if (value != null) {
                                            SingletonHolder054.wdy(record, PropertyNameReader.qry(property), value);
                                        }
                                    }
                                } finally {
                                    // The enumerator is disposed only if it implements
                                    // IDisposable, checked at run time.
                                    IDisposable disposable = (object) properties as IDisposable;
                                    if (disposable != null) {
                                        DisposeHelper.pbw(disposable);
                                    }
                                }
                            } catch (ManagementException) {
                            }
                            // The add sits outside the try, so after a ManagementException a
                            // record is still added, holding only the properties read before the
                            // failure.
                            records.Add(record);
                        }
                    } finally {
                        if (enumerator != null) {
                            DisposeHelper.pbw(enumerator);
                        }
                    }
                } finally {
                    if (results != null) {
                        DisposeHelper.pbw(results);
                    }
                }
            } finally {
                if (searcher != null) {
                    DisposeHelper.pbw(searcher);
                }
            }
            return records;
        }
    }
}
