/*
 * Pairs a key with a CertificateInfo provider in the same way as ModelReference, but passes false
 * as the base's allowsNull flag. Both full constructors reject a null provider, but only after the
 * base has checked sourceId and the key or algorithm, so base errors surface first. Equality needs
 * an equal provider, an equal key and a matching IsPrivate. The hash XORs the provider's hash with
 * the base hash.
 */
namespace App.Storage {
	using System;
	using System.Collections.Generic;

	internal sealed class ProviderReference : ReferenceBase {

		private readonly CertificateInfo provider;

		/// <summary>
		/// Uses the same fixed source name as ModelReference's short constructor, which
		/// NormalizeName accepts.
		/// </summary>
		public ProviderReference(CertificateInfo provider, Credential key) : this(StringResolver.Resolve(ConstantsHelper.GetString(16821), ResourceTables.GetIntAt(850)), provider, key) {
		}

		public ProviderReference(string sourceId, CertificateInfo provider, Credential key) : base(sourceId, false, key) {
			if (provider == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58458), ResourceTables.GetIntAt(1439)));
			}
			this.provider = provider;
		}

		public ProviderReference(string sourceId, CertificateInfo provider, Algorithm algorithm) : base(sourceId, false, algorithm) {
			if (provider == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58458), ResourceTables.GetIntAt(1439)));
			}
			this.provider = provider;
		}

		public CertificateInfo Provider {
			get {
				return this.provider;
			}
		}

		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			var reference = obj as ProviderReference;
			if (reference == null) {
				return false;
			}

			return this.MatchesProvider(reference);
		}

		protected bool MatchesProvider(ProviderReference reference) {
			return object.Equals(this.provider, reference.provider) && this.MatchesKey(reference);
		}

		public override int GetHashCode() {
			return EqualityComparer<CertificateInfo>.Default.GetHashCode(this.provider) ^ base.GetHashCode();
		}
		
	}
}
