/*
 * Loads a license from signed text: a ConfigXmlReader parses the text through the nested
 * ResourceBinder, a key checks the signature over the text's UTF-8 bytes, and the parsed items are
 * tried in order until one resolves. The binder sends its lookups to the cache's Source when one
 * is set and otherwise to shared ManifestResolver defaults. It raises Saving or Changed so that
 * handlers can supply a missing element or key.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace App.Storage
{
	internal class ResourceCache : IResourceHost, IBinarySerializable
	{
		public event EventHandler<MessageEventArgs> Saving;

		protected virtual void OnSaving(MessageEventArgs e)
		{
			// Copying the delegate to a local first means a handler that unsubscribes after the
			// null check cannot cause a null invocation.
			EventHandler<MessageEventArgs> saving = this.Saving;
			bool flag = saving != null;
			if (flag)
			{
				saving(this, e);
			}
		}

		internal void RaiseSaving(MessageEventArgs e)
		{
			this.OnSaving(e);
		}

		public event EventHandler<ChangedEventArgs> Changed;

		protected virtual void OnChanged(ChangedEventArgs e)
		{
			EventHandler<ChangedEventArgs> changed = this.Changed;
			if (changed != null)
			{
				changed(this, e);
			}
		}

		internal void RaiseChanged(ChangedEventArgs e)
		{
			this.OnChanged(e);
		}

		public LicenseSource Source { get; set; }

		public AsymmetricKey Descriptor { get; set; }

		public LicenseContext2 Storage
		{
			get
			{
				// The context is fetched lazily on first read, and assigning null makes the next
				// read fetch it again.
				bool flag = this.storage == null;
				if (flag)
				{
					this.storage = ServiceCache.Instance.Context;
				}
				return this.storage;
			}
			set
			{
				this.storage = value;
			}
		}

		/// <summary>
		/// Any exception, including the one for a null argument, becomes false. LoadResource
		/// returns only non-null values or throws, so true means it returned.
		/// </summary>
		public bool TryLoadResource(string e, Type o = null, object @as = null)
		{
			bool result;
			try
			{
				result = (this.LoadResource(e, o, @as) != null);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public License2 LoadResource(string e, Type o = null, object @as = null)
		{
			bool flag = e == null;
			if (flag)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(25763), ResourceTables.GetIntAt(535)));
			}
			ConfigXmlReader reader = new ConfigXmlReader(new ResourceBinder(this, o, @as));
			reader.Read(e);
			// A Descriptor that is already set takes priority over the key read from the document.
			// If neither exists, Cancelled is thrown.
			AsymmetricKey descriptor = this.Descriptor;
			bool flag2 = descriptor == null;
			if (flag2)
			{
				descriptor = reader.Key;
			}
			bool flag3 = descriptor == null;
			if (flag3)
			{
				throw ResultCatalog.Cancelled.Unwrap(null);
			}
			// The document's key, which may be null, replaces Descriptor for later calls. This
			// call still verifies with the key chosen above.
			this.Descriptor = reader.Key;
			byte[] hash = Encoding.UTF8.GetBytes(e);
			LicenseResolver2.ApplyLicenseBlob(descriptor, o);
			// The signature in reader.Data must match the exact input text, so changing even one
			// character fails with Timeout.
			bool flag4 = !descriptor.Verify(hash, reader.Data);
			if (flag4)
			{
				throw ResultCatalog.Timeout.Unwrap(null);
			}
			LicenseContext2 context = this.Storage;
			List<OperationResult> failures = new List<OperationResult>();
			// The first filtered item that resolves successfully is returned at once. Earlier
			// failures are kept only for the error that is thrown when no item succeeds.
			using (IEnumerator<License3> enumerator = FilteredSequence.Filter(reader.Items, o).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					License2 license = (License2)enumerator.Current;
					OperationResult item = LicenseResolver2.ResolveSafely(license, context, o, @as);
					bool flag5 = !item.IsOk();
					if (flag5)
					{
						failures.Add(item);
					}
					else
					{
						License2 result = license;
						return result;
					}
				}
			}
			// With no failures, meaning no item survived the filter, Failed is thrown. One failure
			// rethrows its own error, and two or more are merged.
			bool flag6 = failures.Count == 1;
			if (flag6)
			{
				throw failures[0].Unwrap(null);
			}
			bool flag7 = failures.Count > 1;
			if (flag7)
			{
				throw LicenseResolver2.CombineErrors(failures);
			}
			throw ResultCatalog.Failed.Unwrap(null);
		}

		private LicenseContext2 storage;

		internal sealed class ResourceBinder : ManifestResolver, ConfigContext, LicenseSource, IResourceLocator, IResourceProvider
		{
			public ResourceBinder(ResourceCache e, Type o, object @as)
			{
				bool flag = e == null;
				if (flag)
				{
					throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(23758), ResourceTables.GetIntAt(906)));
				}
				this.owner = e;
				this.targetType = o;
				this.arguments = @as;
			}

			/// <summary>
			/// The order is Source fallback, then the shared element, then TypeCache. TypeCache is
			/// used only when no target type was given, so with a target type an unresolved name
			/// yields null.
			/// </summary>
			public Observable ResolveElement(string e, string o)
			{
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				Observable result;
				if (flag)
				{
					result = source.ResolveFallbackElement(e);
				}
				else
				{
					result = null;
				}
				bool flag2 = result == null;
				if (flag2)
				{
					result = ManifestResolver.SharedElement(e);
				}
				bool flag3 = result == null;
				if (flag3)
				{
					bool flag4 = this.targetType == null;
					if (flag4)
					{
						return TypeCache.ResolveObject(o, owner.Storage, targetType, arguments);
					}
				}
				return result;
			}

			public override Observable ResolveFallbackElement(string e)
			{
				// Saving handlers answer by setting Payload, which stays null if no handler sets
				// it.
				MessageEventArgs args = new MessageEventArgs(e);
				this.owner.RaiseSaving(args);
				return args.Payload;
			}

			public override AsymmetricKey ResolveFallbackDocument(string e)
			{
				AsymmetricKey result = null;
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				if (flag)
				{
					result = source.ResolveFallbackDocument(e);
				}
				// Changed is raised only when Source is missing or returns no key.
				bool flag2 = result == null;
				if (flag2)
				{
					ChangedEventArgs args = new ChangedEventArgs(e);
					this.owner.RaiseChanged(args);
					result = args.Result;
				}
				return result;
			}

			public override Document ResolveAttribute(string e)
			{
				// Unlike the element and document lookups, these raise no event, and a set Source
				// fully replaces the shared default.
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				Document result;
				if (flag)
				{
					result = source.ResolveAttribute(e);
				}
				else
				{
					result = ManifestResolver.SharedAttribute(e);
				}
				return result;
			}

			public override Folder ResolveValue(string e)
			{
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				Folder result;
				if (flag)
				{
					result = source.ResolveValue(e);
				}
				else
				{
					result = ManifestResolver.SharedValue(e);
				}
				return result;
			}

			private ResourceCache owner;

			private Type targetType;

			private object arguments;
		}
	}
}
