using System;
using System.Collections.Generic;

namespace App.Storage
{
	internal class ResourceCache : IResourceHost, IBinarySerializable
	{
		public event EventHandler<MessageEventArgs> Saving;

		protected virtual void OnSaving(MessageEventArgs e)
		{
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
				bool flag = this.storage == null;
				if (flag)
				{
					this.storage = ContextSource.tyz(ServiceCache.Instance);
				}
				return this.storage;
			}
			set
			{
				this.storage = value;
			}
		}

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
				throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(25763), ResourceTables.GetIntAt(535)));
			}
			ConfigXmlReader reader = fdz.yky(new ResourceBinder(this, o, @as));
			fec.yle(reader, e);
			AsymmetricKey descriptor = this.Descriptor;
			bool flag2 = descriptor == null;
			if (flag2)
			{
				descriptor = fed.ylg(reader);
			}
			bool flag3 = descriptor == null;
			if (flag3)
			{
				throw SingletonHolder364.xbu(ResultCatalog.Cancelled, null);
			}
			this.Descriptor = fed.ylg(reader);
			byte[] hash = ffb.ync(fcs.yik(), e);
			SingletonHolder365.xbw(descriptor, o);
			bool flag4 = !SingletonHolder368.xcc(descriptor, hash, fee.yli(reader));
			if (flag4)
			{
				throw SingletonHolder364.xbu(ResultCatalog.Timeout, null);
			}
			LicenseContext2 context = this.Storage;
			List<OperationResult> failures = new List<OperationResult>();
			using (IEnumerator<License3> enumerator = SingletonHolder372.xck(fea.yla(reader), o).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					License2 license = (License2)enumerator.Current;
					OperationResult item = SingletonHolder375.xcq(license, context, o, @as);
					bool flag5 = !SingletonHolder376.xcs(item);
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
			bool flag6 = failures.Count == 1;
			if (flag6)
			{
				throw SingletonHolder364.xbu(failures[0], null);
			}
			bool flag7 = failures.Count > 1;
			if (flag7)
			{
				throw SingletonHolder380.xda(failures);
			}
			throw SingletonHolder364.xbu(ResultCatalog.Failed, null);
		}

		private LicenseContext2 storage;

		internal sealed class ResourceBinder : ManifestResolver, ConfigContext, LicenseSource, IResourceLocator, IResourceProvider
		{
			public ResourceBinder(ResourceCache e, Type o, object @as)
			{
				bool flag = e == null;
				if (flag)
				{
					throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(23758), ResourceTables.GetIntAt(906)));
				}
				this.owner = e;
				this.targetType = o;
				this.arguments = @as;
			}

			public Observable ResolveElement(string e, string o)
			{
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				Observable result;
				if (flag)
				{
					result = SingletonHolder103.whs(source, e);
				}
				else
				{
					result = null;
				}
				bool flag2 = result == null;
				if (flag2)
				{
					result = SingletonHolder522.xny(this, e);
				}
				bool flag3 = result == null;
				if (flag3)
				{
					bool flag4 = NullCheck.yni(this.targetType, null);
					if (flag4)
					{
						return ffg.ynm(o, fff.ynk(this.owner), this.targetType, this.arguments);
					}
				}
				return result;
			}

			public override Observable ResolveFallbackElement(string e)
			{
				MessageEventArgs args = SingletonHolder382.xde(e);
				this.owner.RaiseSaving(args);
				return SingletonHolder384.xdi(args);
			}

			public override AsymmetricKey ResolveFallbackDocument(string e)
			{
				AsymmetricKey result = null;
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				if (flag)
				{
					result = SingletonHolder106.why(source, e);
				}
				bool flag2 = result == null;
				if (flag2)
				{
					ChangedEventArgs args = SingletonHolder385.xdk(e);
					this.owner.RaiseChanged(args);
					result = SingletonHolder387.xdo(args);
				}
				return result;
			}

			public override Document ResolveAttribute(string e)
			{
				LicenseSource source = this.owner.Source;
				bool flag = source != null;
				Document result;
				if (flag)
				{
					result = SingletonHolder097.whg(source, e);
				}
				else
				{
					result = SingletonHolder098.whi(this, e);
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
					result = SingletonHolder100.whm(source, e);
				}
				else
				{
					result = SingletonHolder101.who(this, e);
				}
				return result;
			}

			private ResourceCache owner;

			private Type targetType;

			private object arguments;
		}
	}
}
