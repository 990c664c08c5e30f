using System;
using System.Collections.Generic;
namespace App.Storage
{
	/// <summary>
	/// Stored document. Every property read is reported to each attached entry before the value is
	/// returned.
	/// </summary>
	internal class Document : ChangeArgs
	{
		private string title;
		private string name;
		private string key;
		private DateTime? timestamp;
		private byte[] content;
		private byte[] preview;
		private List<Entry> entries;
		public virtual IEnumerable<Entry> Entries
		{
			get
			{
				return this.entries;
			}
		}
		public virtual string Title
		{
			get
			{
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(43767), ResourceTables.GetIntAt(637)), null, null);
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}
		public virtual string Name
		{
			get
			{
				// This reads the field, not Name, so the notice does not re-enter this getter and
				// recurse.
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(30982), ResourceTables.GetIntAt(601)), null, null);
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public virtual string Key
		{
			get
			{
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(30997), ResourceTables.GetIntAt(602)), null, null);
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}
		public virtual DateTime? Timestamp
		{
			get
			{
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(47604), ResourceTables.GetIntAt(1187)), null, null);
				return this.timestamp;
			}
			set
			{
				this.timestamp = value;
			}
		}
		public virtual byte[] Content
		{
			get
			{
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(24127), ResourceTables.GetIntAt(863)), null, null);
				return this.content;
			}
			set
			{
				this.content = value;
			}
		}
		public virtual byte[] Preview
		{
			get
			{
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(44158), ResourceTables.GetIntAt(1068)), null, null);
				return this.preview;
			}
			set
			{
				this.preview = value;
			}
		}
		/// <summary>
		/// This leaves name null. Only the public constructors reject a null name.
		/// </summary>
		protected Document()
		{
			this.entries = new List<Entry>();
		}
		public Document(string name) : this()
		{
			if (name == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
			}
			this.name = name;
		}
		public Document(string name, byte[] data) : this()
		{
			if (name == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
			}
			if (data == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5518), ResourceTables.GetIntAt(498)));
			}
			this.name = name;
			// The array is kept as passed, not copied, so later changes by the caller show through
			// Content.
			this.content = data;
		}
		/// <summary>
		/// Both byte arrays are cloned so the copy shares no buffers. Attached entries are not
		/// carried over, so the copy starts with none.
		/// </summary>
		public Document(Document other) : this()
		{
			if (other == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(17851), ResourceTables.GetIntAt(876)));
			}
			this.title = other.title;
			this.name = other.name;
			this.key = other.key;
			this.timestamp = other.timestamp;
			if (other.content != null)
			{
				this.content = (byte[])other.content.Clone();
			}
			if (other.preview != null)
			{
				this.preview = (byte[])other.preview.Clone();
			}
		}
		/// <summary>
		/// Duplicates are allowed. An entry added twice is notified twice per read.
		/// </summary>
		public virtual void AddEntry(Entry entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(47637), ResourceTables.GetIntAt(1188)));
			}
			this.entries.Add(entry);
		}
		public virtual void RemoveEntry(Entry entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(47637), ResourceTables.GetIntAt(1188)));
			}
			// Only the first match is removed. An entry that is not attached is ignored.
			this.entries.Remove(entry);
		}
		/// <summary>
		/// Entries must not be added or removed from inside a notification, because changing the
		/// list during this loop makes its enumerator throw.
		/// </summary>
		public virtual void NotifyEntries(params object[] args)
		{
			List<Entry>.Enumerator enumerator = this.entries.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Entry current = enumerator.Current;
					current.HandleNotification(this, args);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}
	}
}
