/*
 * Holds a pair of SourceStream values where the first must be non-private and the second private,
 * checked once in the constructor and then exposed read-only.
 */
using System;

namespace App.Storage {
    internal sealed class EndpointPair {
        private readonly SourceStream primary;
        private readonly SourceStream secondary;

        /// <summary>
        /// Rejects the pair when exponents reports IsPrivate or values does not; the arguments are
        /// stored unchanged as Primary and Secondary.
        /// </summary>
        public EndpointPair(SourceStream exponents, SourceStream values) {
            if (exponents.IsPrivate) {
                throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(38901), ResourceTables.GetIntAt(1083)), StringResolver.tuz(ConstantsHelper.occ(59445), ResourceTables.GetIntAt(1390)));
            }
            if (!values.IsPrivate) {
                throw new ArgumentException(StringResolver.tuz(ConstantsHelper.occ(59499), ResourceTables.GetIntAt(1391)), StringResolver.tuz(ConstantsHelper.occ(59556), ResourceTables.GetIntAt(1392)));
            }
            primary = exponents;
            secondary = values;
        }
        public SourceStream Primary {
            get {
                return primary;
            }
        }
        public SourceStream Secondary {
            get {
                return secondary;
            }
        }
    }
}
