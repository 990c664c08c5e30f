using System;
using System.Collections.Generic;
namespace App.Storage
{
	/// <summary>
	/// Stored folder. As with a document, every property read notifies each attached entry.
	/// </summary>
	internal class Folder : ChangeArgs
	{
		private string title;
		private string name;
		private string key;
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
				// This reads the field rather than Name, so the notice does not re-enter this
				// getter.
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
				this.NotifyEntries(this.name, StringResolver.tuz(ConstantsHelper.occ(47676), ResourceTables.GetIntAt(1189)), null, null);
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}
		protected Folder()
		{
			this.entries = new List<Entry>();
		}
		public Folder(string name, string key) : this()
		{
			if (name == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
			}
			if (key == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(5270), ResourceTables.GetIntAt(491)));
			}
			this.name = name;
			this.key = key;
		}
		/// <summary>
		/// Key stays null here, unlike the two-argument constructor, which rejects a null key.
		/// </summary>
		public Folder(string name) : this()
		{
			if (name == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
			}
			this.name = name;
		}
		/// <summary>
		/// Only title, name and key are copied. Attached entries are not carried over.
		/// </summary>
		public Folder(Folder other) : this()
		{
			if (other == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(17851), ResourceTables.GetIntAt(876)));
			}
			this.title = other.title;
			this.name = other.name;
			this.key = other.key;
		}
		public virtual void AddEntry(Entry entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(47637), ResourceTables.GetIntAt(1188)));
			}
			// The same entry may be added more than once and is then notified once per addition.
			this.entries.Add(entry);
		}
		public virtual void RemoveEntry(Entry entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(47637), ResourceTables.GetIntAt(1188)));
			}
			this.entries.Remove(entry);
		}
		/// <summary>
		/// The entry list must not change during this loop, or the enumerator throws.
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
