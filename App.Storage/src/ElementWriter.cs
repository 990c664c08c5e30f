using System;
using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// Builds one property-list tree per licence session and stores the whole list on this action's
    /// target under a single key.
    /// </summary>
    internal sealed class ElementWriter : QueryActionBase
    {
        private ImportOptions _options;
        /// <summary>
        /// Assigned only in Execute, after the service lookup succeeds; the Write methods rely on
        /// it being set.
        /// </summary>
        private LicenseLoader _loader;

        public ElementWriter(PropertyList element, ImportOptions options) : base(element)
        {
            _options = options;
        }

        public override void Execute()
        {
            var loader = (LicenseLoader)ServiceCache.Instance.GetService(Type.GetTypeFromHandle(typeof(LicenseLoader).TypeHandle));
            // With no loader registered, nothing is written at all, not even an empty session
            // list.
            if (loader == null)
                return;

            _loader = loader;

            var sessions = new List<PropertyList>();
            WriteSessions(sessions);
            // The list is stored even when it is empty, which happens when there are no sessions
            // or every session failed.
            Host.AddPair(StringResolver.tuz(ConstantsHelper.occ(29988), ResourceTables.GetIntAt(665)), sessions);
        }

        private void WriteSessions(List<PropertyList> sessions)
        {
            foreach (SessionState session in _loader.EntryValues)
            {
                // The element is created outside the try so that a session that throws part-way is
                // dropped whole rather than stored half-written.
                var element = new PropertyList();
                try
                {
                    WriteSession(element, session);
                    sessions.Add(element);
                }
                catch (Exception ex)
                {
                    // A failure is reported and the loop moves on, so one bad session never stops
                    // the others.
                    LogException(ex);
                }
            }
        }

        private void WriteSession(PropertyList element, SessionState session)
        {
            // Sessions without a licence produce no properties; their empty element is still added
            // to the list by the caller.
            if (session.License == null)
                return;

            License3 license = session.License;

            element.AddValue(StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), license.ActivationDate);
            element.AddString(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), license.CompanyName);
            // Edition is read here but written below as its own nested element.
            PackageManifest edition = license.ProductEdition;
            element.AddValue(StringResolver.tuz(ConstantsHelper.occ(30053), ResourceTables.GetIntAt(668)), license.LastValidated);
            element.AddString(StringResolver.tuz(ConstantsHelper.occ(7961), ResourceTables.GetIntAt(255)), license.UserName);

            if (license != null)
            {
                var editionElement = new PropertyList();
                editionElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), edition.Name);
                editionElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30089), ResourceTables.GetIntAt(669)), edition.Publisher);
                editionElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30103), ResourceTables.GetIntAt(670)), edition.Vendor);
                editionElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), edition.Channel);
                element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30129), ResourceTables.GetIntAt(671)), editionElement);
            }

            PackageInfo restrictions = license.Restrictions;
            if (restrictions != null)
            {
                var restrictionsElement = new PropertyList();
                restrictionsElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), restrictions.Summary);
                restrictionsElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), restrictions.Name);
                restrictionsElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30168), ResourceTables.GetIntAt(672)), restrictions.Homepage);
                element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30182), ResourceTables.GetIntAt(673)), restrictionsElement);
            }

            // Unlike documents and modules, this collection is used without a null check, so the
            // reader must return a collection; an empty one writes no limits property.
            ICollection<Observable> limits = license.Limits;
            if (limits.Count != 0)
            {
                var limitElements = new List<PropertyList>();
                foreach (Observable limit in limits)
                {
                    var limitElement = new PropertyList();
                    // Each vsm call is matched by a vta call in the finally block, so the pairing
                    // holds even when writing the element throws.
                    ApplyResolvers(limit.Listeners);
                    try
                    {
                        limitElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), limit.Label);
                        limitElement.AddPair(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), limit.Name);
                        limitElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), limit.Timestamp);
                        // Records are looked up by the same name that was just written. Limits and
                        // documents share one option flag, and modules use another.
                        if (_options.Verbose)
                            WriteRecords(limitElement, limit.Name, session.Limits);
                        // Added only after every property is written; if anything throws, the
                        // exception reaches WriteSessions and the whole session is dropped.
                        limitElements.Add(limitElement);
                    }
                    finally
                    {
                        ReleaseResolvers(limit.Listeners);
                    }
                }

                if (limitElements.Count != 0)
                    element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30220), ResourceTables.GetIntAt(674)), limitElements);
            }

            ICollection<Document> documents = license.Features;
            if (documents != null)
            {
                if (documents.Count != 0)
                {
                    var documentElements = new List<PropertyList>();
                    foreach (Document document in documents)
                    {
                        var documentElement = new PropertyList();
                        ApplyResolvers(document.Entries);
                        try
                        {
                            documentElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), document.Title);
                            documentElement.AddPair(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), document.Name);
                            documentElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), document.Timestamp);
                            if (_options.Verbose)
                                WriteRecords(documentElement, document.Name, session.Features);
                        }
                        finally
                        {
                            ReleaseResolvers(document.Entries);
                        }
                        // Runs after the release in finally. Because an exception skips it, only
                        // fully written documents are added.
                        documentElements.Add(documentElement);
                    }

                    if (documentElements.Count != 0)
                        element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30251), ResourceTables.GetIntAt(675)), documentElements);
                }
            }

            ICollection<Folder> modules = license.Modules;
            // Modules are the last section, so returning here only skips the modules property.
            if (modules == null)
                return;
            if (modules.Count == 0)
                return;

            var moduleElements = new List<PropertyList>();
            foreach (Folder module in modules)
            {
                var moduleElement = new PropertyList();
                ApplyResolvers(module.Entries);
                try
                {
                    moduleElement.AddValue(StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), module.Title);
                    moduleElement.AddPair(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), module.Name);
                    // The value comes from vue, passed through vug with a resource integer, not
                    // the module's raw data.
                    moduleElement.AddPair(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)), DataHelpers.Truncate(module.Key, ResourceTables.GetIntAt(39)));
                    if (_options.Recursive)
                        WriteRecords(moduleElement, module.Name, session.Modules);
                    moduleElements.Add(moduleElement);
                }
                finally
                {
                    ReleaseResolvers(module.Entries);
                }
            }

            if (moduleElements.Count != 0)
                element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30258), ResourceTables.GetIntAt(676)), moduleElements);
        }

        private void WriteRecords(PropertyList element, string name, IDictionary<KeyPair, TimedRecord> records)
        {
            // An empty dictionary returns before the filter list is built.
            if (records.Count == 0)
                return;

            // The filter list starts empty and is filled only when the options supply one.
            var filter = new List<string>();
            if (_options.Filters != null)
                filter.AddRange(_options.Filters);

            var recordElements = new List<PropertyList>();
            // Record order follows the dictionary's enumeration order, which IDictionary does not
            // fix.
            foreach (var pair in records)
            {
                KeyPair key = pair.Key;
                // Entries for which the matcher returns true against this element's name are
                // skipped.
                if (string.Equals(key.First, name))
                    continue;

                // An empty filter lets every remaining entry through; otherwise only entries whose
                // second key is in the filter are kept.
                if (filter.Count != 0)
                {
                    if (!filter.Contains(key.Second))
                        continue;
                }

                TimedRecord record = pair.Value;
                var recordElement = new PropertyList();
                WriteRecord(recordElement, record);
                recordElements.Add(recordElement);
            }

            // No records property is written when every entry was filtered out.
            if (recordElements.Count != 0)
                element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30303), ResourceTables.GetIntAt(677)), recordElements);
        }

        /// <summary>
        /// Writes five fixed properties per record, alternating the two writer calls by value kind.
        /// </summary>
        private void WriteRecord(PropertyList element, TimedRecord record)
        {
            element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30309), ResourceTables.GetIntAt(678)), record.First);
            element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30326), ResourceTables.GetIntAt(679)), record.Second);
            element.AddValue(StringResolver.tuz(ConstantsHelper.occ(30352), ResourceTables.GetIntAt(680)), record.Count);
            element.AddPair(StringResolver.tuz(ConstantsHelper.occ(30385), ResourceTables.GetIntAt(681)), record.FirstUsed);
            element.AddValue(StringResolver.tuz(ConstantsHelper.occ(30419), ResourceTables.GetIntAt(682)), record.LastUsed);
        }

        /// <summary>
        /// Only ScopeResolver entries are acted on; all other entry types are ignored.
        /// </summary>
        private void ApplyResolvers(IEnumerable<Entry> entries)
        {
            foreach (Entry entry in entries)
            {
                var resolver = entry as ScopeResolver;
                if (resolver == null)
                    continue;

                resolver.Activate();
            }
        }

        /// <summary>
        /// Mirrors ApplyResolvers over the same kind of sequence; non-ScopeResolver entries are
        /// again skipped.
        /// </summary>
        private void ReleaseResolvers(IEnumerable<Entry> entries)
        {
            foreach (Entry entry in entries)
            {
                var resolver = entry as ScopeResolver;
                if (resolver == null)
                    continue;

                resolver.Deactivate();
            }
        }
    }
}
