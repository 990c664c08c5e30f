using System;
using System.Collections.Generic;

namespace App.Storage
{
    /// <summary>
    /// Base for actions that run a management query and record the rows under the host list.
    /// </summary>
    internal abstract class QueryActionBase : ActionBase
    {
        private PropertyList _host;
        private readonly List<PropertyList> _results;

        public abstract void Execute();

        public List<PropertyList> Results
        {
            get { return _results; }
        }

        public PropertyList Host
        {
            get { return _host; }
        }

        public QueryActionBase(PropertyList e)
        {
            _host = e;
            _results = new List<PropertyList>();
        }

        /// <summary>
        /// Attaches the results only when at least one exists, so an empty run adds no entry.
        /// </summary>
        protected void ReportIfEmpty(PropertyList e)
        {
            if (Results.Count != 0)
                e[""] = Results;
        }

        /// <summary>
        /// Stores the exception as a result row and swallows any failure, so logging never throws.
        /// </summary>
        protected void LogException(Exception e)
        {
            try
            {
                Results.Add(DataHelpers.BuildErrorReport(e, false, true));
            }
            catch (Exception)
            {
            }
        }

        protected virtual List<PropertyList> RunQuery(string[] e, string o)
        {
            List<PropertyList> results = new List<PropertyList>();
            string query = string.Concat("", string.Join("", e), "", o);

            // Null or empty rows are skipped. Each kept row holds only the requested columns, in
            // lower case, and a missing column is left out rather than stored.
            foreach (Dictionary<string, object> row in WmiQueries.QueryRecords(query))
            {
                IDictionary<string, object> values = row;
                if (values == null)
                    continue;
                if (values.Count == 0)
                    continue;

                PropertyList item = new PropertyList();
                foreach (string column in e)
                {
                    object value;
                    if (values.TryGetValue(column, out value))
                        item.AddPair(column.ToLowerInvariant(), value);
                }
                results.Add(item);
            }

            return results;
        }
    }
}
