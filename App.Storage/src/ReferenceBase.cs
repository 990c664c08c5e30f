/*
 * Holds the validated source name and key that ModelReference and ProviderReference build on. A
 * reference is made either from a Credential directly, which leaves Descriptor null, or from an
 * Algorithm whose key ResolveKey looks up, keeping that Algorithm as Descriptor. Every name goes
 * through NormalizeName, which upper-cases it and accepts only six fixed values. Base equality
 * compares only the key and IsPrivate, and subclasses layer their own field on top through
 * MatchesKey.
 */
namespace App.Storage {
	using System;
	using System.Collections.Generic;

	internal abstract class ReferenceBase : SourceStream {
		private readonly string name;
		private readonly Credential key;
		private readonly Algorithm descriptor;

		protected ReferenceBase(string sourceId, bool allowsNull, Credential key) : base(allowsNull) {
			if (sourceId == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58641), ResourceTables.GetIntAt(1450)));
			}
			else if (key == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58677), ResourceTables.GetIntAt(1451)));
			}
			
			this.name = this.NormalizeName(sourceId);
			this.key = key;
		}
		
		protected ReferenceBase(string sourceId, bool allowsNull, Algorithm algorithm) : base(allowsNull) {
			if (sourceId == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58641), ResourceTables.GetIntAt(1450)));
			}
			else if (algorithm == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58714), ResourceTables.GetIntAt(1452)));
			}
			
			this.name = this.NormalizeName(sourceId);
			this.descriptor = algorithm;
			// ResolveKey throws ArgumentException when neither lookup knows the algorithm, so
			// construction fails rather than storing a null key.
			this.key = ResolveKey(algorithm);
		}

		public string Name {
			get {
				return this.name;
			}
		}

		public Credential Key {
			get {
				return this.key;
			}
		}

		public Algorithm Descriptor {
			get {
				return this.descriptor;
			}
		}
		
		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			var reference = obj as ReferenceBase;
			if (reference == null) {
				return false;
			}

			return this.MatchesKey(reference);
		}
		
		/// <summary>
		/// MatchesStore and MatchesProvider both call this, so changing it changes their equality
		/// too.
		/// </summary>
		protected bool MatchesKey(ReferenceBase reference) {
			return object.Equals(this.key, reference.key) && (IsPrivate == reference.IsPrivate);
		}

		public override int GetHashCode() {
			return EqualityComparer<Credential>.Default.GetHashCode(this.key) ^ base.GetHashCode();
		}

		/// <summary>
		/// Compares the upper-cased form with ordinal ==, so a name that differs from an accepted
		/// value only in letter case is accepted and stored upper-cased. Any other name throws an
		/// ArgumentException whose message ends with the caller's original sourceId.
		/// </summary>
		private string NormalizeName(string sourceId) {
			string normalized = sourceId.ToUpperInvariant();
			if (normalized == StringResolver.Resolve(ConstantsHelper.GetString(16821), ResourceTables.GetIntAt(850))
				|| normalized == StringResolver.Resolve(ConstantsHelper.GetString(4421), ResourceTables.GetIntAt(438))
				|| normalized == StringResolver.Resolve(ConstantsHelper.GetString(58758), ResourceTables.GetIntAt(1453))
				|| normalized == StringResolver.Resolve(ConstantsHelper.GetString(58773), ResourceTables.GetIntAt(1340))
				|| normalized == StringResolver.Resolve(ConstantsHelper.GetString(37789), ResourceTables.GetIntAt(1374))
				|| normalized == StringResolver.Resolve(ConstantsHelper.GetString(58789), ResourceTables.GetIntAt(1454))) {
				return normalized;
			}
			else {
				throw new ArgumentException(
					string.Concat(StringResolver.Resolve(ConstantsHelper.GetString(58805), ResourceTables.GetIntAt(1455)), sourceId),
					StringResolver.Resolve(ConstantsHelper.GetString(58641), ResourceTables.GetIntAt(1450)));
			}
		}

		internal static Credential ResolveKey(Algorithm algorithm) {
			if (algorithm == null) {
				throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58714), ResourceTables.GetIntAt(1452)));
			}

			// A non-null value from Registry2 wins, and ProviderRegistry is consulted only when
			// that lookup returns null.
			Credential key = Registry2.GetValue(algorithm);
			if (key != null) {
				return key;
			}

			CacheEntryRecord record = ProviderRegistry.Find(algorithm);
			if (record == null) {
				throw new ArgumentException(
					StringResolver.Resolve(ConstantsHelper.GetString(58892), ResourceTables.GetIntAt(1456)),
					StringResolver.Resolve(ConstantsHelper.GetString(58714), ResourceTables.GetIntAt(1452)));
			}

			// Builds a new Credential from the record's Curve, Point, Order, Cofactor and Seed.
			return new Credential(record.Curve, record.Point, record.Order, record.Cofactor, record.Seed);
		}
		
	}
}
