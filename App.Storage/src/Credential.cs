/*
 * Represents a value built from an issuer, subject, domain and scope, plus an optional byte
 * payload, and compares these values by content. The shorter constructors chain down to the
 * five-argument form, which checks the four references for null and copies the payload. CloneData
 * hands out a fresh copy of that payload. Equals and GetHashCode both cover all five parts.
 */
using System;
using System.Linq;

namespace App.Storage
{
	internal sealed class Credential
	{
		/// <summary>
		/// Chains with EntityName.DefaultCofactor as the scope, so this form never passes a null scope.
		/// </summary>
		public Credential(ByteSource2 issuer, CertificateInfo subject, EntityName domain) : this(issuer, subject, domain, EntityName.DefaultCofactor)
		{
		}

		/// <summary>
		/// Passes null data, so a credential built this way has no payload.
		/// </summary>
		public Credential(ByteSource2 issuer, CertificateInfo subject, EntityName domain, EntityName scope) : this(issuer, subject, domain, scope, null)
		{
		}

		public Credential(ByteSource2 issuer, CertificateInfo subject, EntityName domain, EntityName scope, byte[] data)
		{
			if (issuer == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(40065), ResourceTables.GetIntAt(1355)));
			}
			if (subject == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(58649), ResourceTables.GetIntAt(1448)));
			}
			if (domain == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(40773), ResourceTables.GetIntAt(1365)));
			}
			if (scope == null)
			{
				throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(58645), ResourceTables.GetIntAt(1449)));
			}
			this.IssuerKey = issuer;
			// Copying means later writes to the caller's array do not change the stored bytes, and
			// a null payload stays null.
			this.Data = data == null ? null : (byte[])data.Clone();
			this.SubjectKey = subject;
			this.DomainKey = domain;
			this.ScopeKey = scope;
		}

		public ByteSource2 Issuer
		{
			get
			{
				return this.IssuerKey;
			}
		}

		public CertificateInfo Subject
		{
			get
			{
				return this.SubjectKey;
			}
		}

		public EntityName Domain
		{
			get
			{
				return this.DomainKey;
			}
		}

		public EntityName Scope
		{
			get
			{
				return this.ScopeKey;
			}
		}

		public byte[] CloneData()
		{
			return Data == null ? null : (byte[])Data.Clone();
		}

		public override bool Equals(object obj)
		{
			// A same-reference match returns true without comparing any fields.
			if (obj == this)
			{
				return true;
			}
			Credential other = obj as Credential;
			if (other == null)
			{
				return false;
			}
			return FieldsEqual(other);
		}

		protected bool FieldsEqual(Credential other)
		{
			if (!object.Equals(IssuerKey, other.IssuerKey))
			{
				return false;
			}
			if (!object.Equals(SubjectKey, other.SubjectKey))
			{
				return false;
			}
			if (!object.Equals(DomainKey, other.DomainKey))
			{
				return false;
			}
			if (!object.Equals(ScopeKey, other.ScopeKey))
			{
				return false;
			}
			// Two null payloads count as equal, but null against non-null does not. Separate
			// arrays {1,2} and {1,2} are equal under SequenceEqual.
			return Data == other.Data || (Data != null && other.Data != null && Enumerable.SequenceEqual(Data, other.Data));
		}

		public override int GetHashCode()
		{
			// The XOR is order-free, so two credentials that differ only by swapped domain and
			// scope values get the same hash while still comparing unequal.
			return (IssuerKey == null ? 0 : IssuerKey.GetHashCode()) ^ (SubjectKey == null ? 0 : SubjectKey.GetHashCode()) ^ (DomainKey == null ? 0 : DomainKey.GetHashCode()) ^ (ScopeKey == null ? 0 : ScopeKey.GetHashCode()) ^ ByteArrayHash.Compute(this.Data);
		}

		internal ByteSource2 IssuerKey;

		/// <summary>
		/// Null means the credential carries no payload.
		/// </summary>
		internal byte[] Data;

		internal CertificateInfo SubjectKey;

		internal EntityName DomainKey;

		internal EntityName ScopeKey;
	}
}
