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
            var loader = (LicenseLoader)ServiceLocator.txp(ServiceCache.Instance, TypeHandleHelper.oij(typeof(LicenseLoader).TypeHandle));
            // With no loader registered, nothing is written at all, not even an empty session
            // list.
            if (loader == null)
                return;

            _loader = loader;

            var sessions = new List<PropertyList>();
            WriteSessions(sessions);
            // The list is stored even when it is empty, which happens when there are no sessions
            // or every session failed.
            InstanceHolder349.vmi(InstanceHolder344.vly(this), StringResolver.tuz(ConstantsHelper.occ(29988), ResourceTables.GetIntAt(665)), sessions);
        }

        private void WriteSessions(List<PropertyList> sessions)
        {
            foreach (SessionState session in InstanceHolder412.vre(_loader))
            {
                // The element is created outside the try so that a session that throws part-way is
                // dropped whole rather than stored half-written.
                var element = InstanceHolder359.vnc();
                try
                {
                    WriteSession(element, session);
                    sessions.Add(element);
                }
                catch (Exception ex)
                {
                    // A failure is reported and the loop moves on, so one bad session never stops
                    // the others.
                    InstanceHolder386.vpe(this, ex);
                }
            }
        }

        private void WriteSession(PropertyList element, SessionState session)
        {
            // Sessions without a licence produce no properties; their empty element is still added
            // to the list by the caller.
            if (InstanceHolder416.vrm(session) == null)
                return;

            License3 license = InstanceHolder416.vrm(session);

            InstanceHolder400.vqg(element, StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), ActivationDateReader.tvj(license));
            InstanceHolder347.vme(element, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), CompanyNameReader.tvv(license));
            // Edition is read here but written below as its own nested element.
            PackageManifest edition = EditionReader.twd(license);
            InstanceHolder400.vqg(element, StringResolver.tuz(ConstantsHelper.occ(30053), ResourceTables.GetIntAt(668)), LastValidatedReader.tvz(license));
            InstanceHolder347.vme(element, StringResolver.tuz(ConstantsHelper.occ(7961), ResourceTables.GetIntAt(255)), UserNameReader.twp(license));

            if (license != null)
            {
                var editionElement = InstanceHolder359.vnc();
                InstanceHolder400.vqg(editionElement, StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), InstanceHolder417.vro(edition));
                InstanceHolder400.vqg(editionElement, StringResolver.tuz(ConstantsHelper.occ(30089), ResourceTables.GetIntAt(669)), InstanceHolder418.vrq(edition));
                InstanceHolder400.vqg(editionElement, StringResolver.tuz(ConstantsHelper.occ(30103), ResourceTables.GetIntAt(670)), InstanceHolder419.vrs(edition));
                InstanceHolder400.vqg(editionElement, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), InstanceHolder420.vru(edition));
                InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30129), ResourceTables.GetIntAt(671)), editionElement);
            }

            PackageInfo restrictions = RestrictionsReader.twj(license);
            if (restrictions != null)
            {
                var restrictionsElement = InstanceHolder359.vnc();
                InstanceHolder400.vqg(restrictionsElement, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), InstanceHolder421.vrw(restrictions));
                InstanceHolder400.vqg(restrictionsElement, StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), InstanceHolder422.vry(restrictions));
                InstanceHolder400.vqg(restrictionsElement, StringResolver.tuz(ConstantsHelper.occ(30168), ResourceTables.GetIntAt(672)), InstanceHolder423.vsa(restrictions));
                InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30182), ResourceTables.GetIntAt(673)), restrictionsElement);
            }

            // Unlike documents and modules, this collection is used without a null check, so the
            // reader must return a collection; an empty one writes no limits property.
            ICollection<Observable> limits = LicenseLimitsReader.twn(license);
            if (limits.Count != 0)
            {
                var limitElements = new List<PropertyList>();
                foreach (Observable limit in limits)
                {
                    var limitElement = InstanceHolder359.vnc();
                    // Each vsm call is matched by a vta call in the finally block, so the pairing
                    // holds even when writing the element throws.
                    InstanceHolder429.vsm(this, InstanceHolder428.vsk(limit));
                    try
                    {
                        InstanceHolder400.vqg(limitElement, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), InstanceHolder430.vso(limit));
                        InstanceHolder349.vmi(limitElement, StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), InstanceHolder431.vsq(limit));
                        InstanceHolder400.vqg(limitElement, StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), InstanceHolder432.vss(limit));
                        // Records are looked up by the same name that was just written. Limits and
                        // documents share one option flag, and modules use another.
                        if (InstanceHolder433.vsu(_options))
                            WriteRecords(limitElement, InstanceHolder431.vsq(limit), InstanceHolder434.vsw(session));
                        // Added only after every property is written; if anything throws, the
                        // exception reaches WriteSessions and the whole session is dropped.
                        limitElements.Add(limitElement);
                    }
                    finally
                    {
                        InstanceHolder436.vta(this, InstanceHolder428.vsk(limit));
                    }
                }

                if (limitElements.Count != 0)
                    InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30220), ResourceTables.GetIntAt(674)), limitElements);
            }

            ICollection<Document> documents = ElementLookup.tvr(license);
            if (documents != null)
            {
                if (documents.Count != 0)
                {
                    var documentElements = new List<PropertyList>();
                    foreach (Document document in documents)
                    {
                        var documentElement = InstanceHolder359.vnc();
                        InstanceHolder429.vsm(this, InstanceHolder440.vti(document));
                        try
                        {
                            InstanceHolder400.vqg(documentElement, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), InstanceHolder441.vtk(document));
                            InstanceHolder349.vmi(documentElement, StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), InstanceHolder442.vtm(document));
                            InstanceHolder400.vqg(documentElement, StringResolver.tuz(ConstantsHelper.occ(30031), ResourceTables.GetIntAt(666)), InstanceHolder443.vto(document));
                            if (InstanceHolder433.vsu(_options))
                                WriteRecords(documentElement, InstanceHolder442.vtm(document), InstanceHolder444.vtq(session));
                        }
                        finally
                        {
                            InstanceHolder436.vta(this, InstanceHolder440.vti(document));
                        }
                        // Runs after the release in finally. Because an exception skips it, only
                        // fully written documents are added.
                        documentElements.Add(documentElement);
                    }

                    if (documentElements.Count != 0)
                        InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30251), ResourceTables.GetIntAt(675)), documentElements);
                }
            }

            ICollection<Folder> modules = LicenseModulesReader.tvt(license);
            // Modules are the last section, so returning here only skips the modules property.
            if (modules == null)
                return;
            if (modules.Count == 0)
                return;

            var moduleElements = new List<PropertyList>();
            foreach (Folder module in modules)
            {
                var moduleElement = InstanceHolder359.vnc();
                InstanceHolder429.vsm(this, InstanceHolder448.vty(module));
                try
                {
                    InstanceHolder400.vqg(moduleElement, StringResolver.tuz(ConstantsHelper.occ(30060), ResourceTables.GetIntAt(667)), InstanceHolder449.vua(module));
                    InstanceHolder349.vmi(moduleElement, StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)), InstanceHolder450.vuc(module));
                    // The value comes from vue, passed through vug with a resource integer, not
                    // the module's raw data.
                    InstanceHolder349.vmi(moduleElement, StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)), InstanceHolder452.vug(InstanceHolder451.vue(module), ResourceTables.GetIntAt(39)));
                    if (InstanceHolder453.vui(_options))
                        WriteRecords(moduleElement, InstanceHolder450.vuc(module), InstanceHolder454.vuk(session));
                    moduleElements.Add(moduleElement);
                }
                finally
                {
                    InstanceHolder436.vta(this, InstanceHolder448.vty(module));
                }
            }

            if (moduleElements.Count != 0)
                InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30258), ResourceTables.GetIntAt(676)), moduleElements);
        }

        private void WriteRecords(PropertyList element, string name, IDictionary<KeyPair, TimedRecord> records)
        {
            // An empty dictionary returns before the filter list is built.
            if (records.Count == 0)
                return;

            // The filter list starts empty and is filled only when the options supply one.
            var filter = ListPool.rcm();
            if (InstanceHolder424.vsc(_options) != null)
                ListAppender2.rlx(filter, InstanceHolder424.vsc(_options));

            var recordElements = new List<PropertyList>();
            // Record order follows the dictionary's enumeration order, which IDictionary does not
            // fix.
            foreach (var pair in records)
            {
                KeyPair key = pair.Key;
                // Entries for which the matcher returns true against this element's name are
                // skipped.
                if (NameMatcher.rnb(key.First, name))
                    continue;

                // An empty filter lets every remaining entry through; otherwise only entries whose
                // second key is in the filter are kept.
                if (PropertyCounter.shs(filter) != 0)
                {
                    if (!filter.Contains(key.Second))
                        continue;
                }

                TimedRecord record = pair.Value;
                var recordElement = InstanceHolder359.vnc();
                WriteRecord(recordElement, record);
                recordElements.Add(recordElement);
            }

            // No records property is written when every entry was filtered out.
            if (recordElements.Count != 0)
                InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30303), ResourceTables.GetIntAt(677)), recordElements);
        }

        /// <summary>
        /// Writes five fixed properties per record, alternating the two writer calls by value kind.
        /// </summary>
        private void WriteRecord(PropertyList element, TimedRecord record)
        {
            InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30309), ResourceTables.GetIntAt(678)), InstanceHolder461.vuy(record));
            InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30326), ResourceTables.GetIntAt(679)), InstanceHolder462.vva(record));
            InstanceHolder400.vqg(element, StringResolver.tuz(ConstantsHelper.occ(30352), ResourceTables.GetIntAt(680)), InstanceHolder463.vvc(record));
            InstanceHolder349.vmi(element, StringResolver.tuz(ConstantsHelper.occ(30385), ResourceTables.GetIntAt(681)), InstanceHolder464.vve(record));
            InstanceHolder400.vqg(element, StringResolver.tuz(ConstantsHelper.occ(30419), ResourceTables.GetIntAt(682)), InstanceHolder465.vvg(record));
        }

        /// <summary>
        /// Only ScopeResolver entries are acted on; all other entry types are ignored.
        /// </summary>
        internal void ApplyResolvers(IEnumerable<Entry> entries)
        {
            foreach (Entry entry in entries)
            {
                var resolver = entry as ScopeResolver;
                if (resolver == null)
                    continue;

                InstanceHolder468.vvm(resolver);
            }
        }

        /// <summary>
        /// Mirrors ApplyResolvers over the same kind of sequence; non-ScopeResolver entries are
        /// again skipped.
        /// </summary>
        internal void ReleaseResolvers(IEnumerable<Entry> entries)
        {
            foreach (Entry entry in entries)
            {
                var resolver = entry as ScopeResolver;
                if (resolver == null)
                    continue;

                InstanceHolder469.vvo(resolver);
            }
        }
    }
}
