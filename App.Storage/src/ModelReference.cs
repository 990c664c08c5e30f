/*
 * Pairs a key with an EntityName store and passes true as the base's allowsNull flag. Both full
 * constructors reject a null store. Equality needs an equal store, plus the base's key and
 * IsPrivate match. The hash XORs the store's hash with the base hash.
 */
namespace App.Storage {
	using System;
	using System.Collections.Generic;

	internal sealed class ModelReference : ReferenceBase {

		private readonly EntityName store;
		
		/// <summary>
		/// Passes one of the six names that ReferenceBase.NormalizeName accepts as sourceId, so
		/// this overload never fails name validation.
		/// </summary>
		public ModelReference(EntityName store, Credential key) : this(StringResolver.Resolve(ConstantsHelper.GetString(16821), ResourceTables.GetIntAt(850)), store, key) {
		}

		/// <summary>
		/// The base constructor checks sourceId and key before this body runs, so its exceptions
		/// surface before the null-store check.
		/// </summary>
		public ModelReference(string sourceId, EntityName store, Credential key) : base(sourceId, true, key) {
			if (store == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(33997), ResourceTables.GetIntAt(1336)));
			}
			this.store = store;
		}

		public ModelReference(string sourceId, EntityName store, Algorithm algorithm) : base(sourceId, true, algorithm) {
			if (store == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(33997), ResourceTables.GetIntAt(1336)));
			}
			
			this.store = store;
			
		}

		public EntityName Store {
			get {
				return this.store;
			}
		}

		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			var reference = obj as ModelReference;
			if (reference == null) {
				return false;
			}

			return this.MatchesStore(reference);
		}

		protected bool MatchesStore(ModelReference reference) {
			return object.Equals(this.store, reference.store) && this.MatchesKey(reference);
		}

		public override int GetHashCode() {
			return EqualityComparer<EntityName>.Default.GetHashCode(this.store) ^ base.GetHashCode();
		}
		
	}
}
