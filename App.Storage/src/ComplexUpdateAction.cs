using System;
using System.Collections.Generic;

namespace App.Storage
{
    internal sealed class ComplexUpdateAction : QueryActionBase
    {
        public ComplexUpdateAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            string[] e = new string[] { "", "", "", "", "", "", "", "", "" };
            List<PropertyList> list = RunQuery(e, "");
            // With no rows, the host gets no entry.
            if (list.Count <= 0)
                return;

            PropertyList item = list[0];
            KeyValueNode first = null;
            KeyValueNode second = null;

            // Keys are renamed in place. The prefixed case drops four leading characters and
            // lowercases the rest.
            foreach (KeyValueNode node in item.Items)
            {
                if (node.Key == "")
                    node.Key = "";
                else if (node.Key.StartsWith(""))
                    node.Key = node.Key.Substring(4).ToLowerInvariant();
                else if (node.Key == "")
                    first = node;
                else if (node.Key == "")
                    second = node;
            }

            // The second value is appended to the first, then its node is removed.
            if (first != null)
            {
                first.Key = "";
                string value = first.Value.ToString();
                if (second != null)
                    value = string.Concat(value, "", second.Value.ToString());
                first.Value = value;
            }

            if (second != null)
                item.Items.Remove(second);

            // Stamps the time of collection.
            item[""] = DateTime.Now;
            Host.AddPair("", item);
        }
    }
}
