namespace App.Storage
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Ordered list of name/value entries. Names are not required to be unique: name lookup and the
    /// string indexer act on the first match only.
    /// </summary>
    internal sealed class PropertyList : Node, IList<KeyValueNode>, ICollection<KeyValueNode>, IEnumerable<KeyValueNode>, IEnumerable
    {
        private List<KeyValueNode> m_lstProps;

        public PropertyList()
        {
            this.m_lstProps = new List<KeyValueNode>();
        }

        /// <summary>
        /// Exposes the backing list itself, so entries added through it skip the null checks below.
        /// </summary>
        public List<KeyValueNode> Items
        {
            get
            {
                return this.m_lstProps;
            }
        }

        /// <summary>
        /// Set by callers that change a loaded list, so it is known to need saving.
        /// </summary>
        public bool IsModified { get; set; }

        /// <summary>
        /// Parses settings text, or the text of the file of that name when such a file exists.
        /// </summary>
        public static Node Load(string source)
        {
            string text = System.IO.File.Exists(source) ? System.IO.File.ReadAllText(source) : source;
            return new TextParser2().ParseExpression(text);
        }

        public override bool IsAtomic
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A null value is ignored. A dictionary is expanded into one entry per string key. Any
        /// other type throws.
        /// </summary>
        public override void Add(object value)
        {
            if (value == null)
            {
                return;
            }
            KeyValueNode node = value as KeyValueNode;
            if (node != null)
            {
                this.Add(node);
                return;
            }
            if (value is IDictionary)
            {
                this.AddDictionary((IDictionary)value);
                return;
            }
            throw new ArgumentException(string.Format("Unsupported value type: {0}", value.GetType()));
        }

        public void Add(KeyValueNode property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            this.m_lstProps.Add(property);
        }

        /// <summary>
        /// Skips only null values. Empty strings and empty lists are still added.
        /// </summary>
        public void AddPair(string name, object value)
        {
            if (value == null)
            {
                return;
            }
            this.m_lstProps.Add(new KeyValueNode(name, value));
        }

        /// <summary>
        /// Skips null values, empty strings and empty lists, so that no empty entry is added.
        /// </summary>
        public void AddValue(string name, object value)
        {
            if (value == null)
            {
                return;
            }
            string text = value as string;
            if (text != null && string.IsNullOrEmpty(text))
            {
                return;
            }
            IList list = value as IList;
            if (list != null && list.Count == 0)
            {
                return;
            }
            this.m_lstProps.Add(new KeyValueNode(name, value));
        }

        /// <summary>
        /// Adds the entry even when the value is null or empty.
        /// </summary>
        public void AddUnchecked(string name, object value)
        {
            this.m_lstProps.Add(new KeyValueNode(name, value));
        }

        /// <summary>
        /// Entries follow the dictionary's enumeration order. Entries with non-string keys are
        /// dropped without an error.
        /// </summary>
        public void AddDictionary(IDictionary list)
        {
            if (list == null)
            {
                return;
            }
            IDictionaryEnumerator iDictionaryEnumerator = list.GetEnumerator();
            try
            {
                while (iDictionaryEnumerator.MoveNext())
                {
                    DictionaryEntry entry = ((DictionaryEntry)iDictionaryEnumerator.Current);
                    if (!(entry.Key is string))
                    {
                        continue;
                    }
                    this.m_lstProps.Add(new KeyValueNode((string)entry.Key, entry.Value));
                }
            }
            finally
            {
                IDisposable disposable = iDictionaryEnumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        public void AddString(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            this.m_lstProps.Add(new KeyValueNode(name, value));
        }

        private KeyValueNode Find(string propName)
        {
            int index = IndexOf(propName);
            if (index != -1)
                return this.m_lstProps[index];
            return null;
        }

        /// <summary>
        /// Linear scan with ordinal, case-sensitive name comparison. Null entries are skipped.
        /// </summary>
        private int IndexOf(string propName)
        {
            int index = 0;
            while (index < this.m_lstProps.Count)
            {
                KeyValueNode property = this.m_lstProps[index];
                if (!(property == null) && !(property.Name != propName))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public object this[string property]
        {
            // Returns null both for a missing name and for an entry whose value is null.
            get
            {
                KeyValueNode item = this.Find(property);
                if (item != null)
                    return item.Value;
                return null;
            }
            set
            {
                // An existing entry is overwritten even with null. For a missing name the value
                // goes through AddPair, so assigning null adds nothing.
                KeyValueNode item = this.Find(property);
                if (item == null)
                {
                    this.AddPair(property, value);
                    return;
                }
                item.Value = value;
            }
        }

        public KeyValueNode this[int index]
        {
            get
            {
                return this.m_lstProps[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.m_lstProps[index] = value;
            }
        }

        public void Clear()
        {
            this.m_lstProps.Clear();
        }

        public int Count
        {
            get
            {
                return this.m_lstProps.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override string ToString()
        {
            CodeWriter writer = new CodeWriter();
            writer.Write(this.GetType());
            writer.Write(this);
            return writer.ToString();
        }

        public IEnumerator<KeyValueNode> GetEnumerator()
        {
            return this.m_lstProps.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int IndexOf(KeyValueNode item)
        {
            return this.m_lstProps.IndexOf(item);
        }

        public void Insert(int index, KeyValueNode item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            this.m_lstProps.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.m_lstProps.RemoveAt(index);
        }

        public bool Remove(KeyValueNode item)
        {
            return this.m_lstProps.Remove(item);
        }

        public bool Contains(KeyValueNode item)
        {
            return this.m_lstProps.Contains(item);
        }

        public void CopyTo(KeyValueNode[] array, int arrayIndex)
        {
            this.m_lstProps.CopyTo(array, arrayIndex);
        }
    }
}
