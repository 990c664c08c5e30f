/*
 * Combines two required algorithms and one optional algorithm into a single node whose Build
 * collects them in order into a Collection and returns a Reader over it.
 */
using System;

namespace App.Storage
{
    internal sealed class CompositeNode : Node2 {
        private Algorithm first;
        private Algorithm second;
        private Algorithm optional;

        public CompositeNode(Algorithm first, Algorithm second)
            : this(first, second, null)
        {
        }

        /// <summary>
        /// Rejects a null first or second with ArgumentNullException; optional may be null and is
        /// then left out of Build.
        /// </summary>
        public CompositeNode(Algorithm first, Algorithm second, Algorithm optional) {
            if (first == null) {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(58714), ResourceTables.GetIntAt(1452)));
            }
            if (second == null) {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(119893), ResourceTables.GetIntAt(2057)));
            }
            this.first = first;
            this.second = second;
            this.optional = optional;
        }

        public override Descriptor2 Build() {
            var elements = new Node2[] { this.first, this.second };
            var collection = new Collection(elements);
            var optionalElement = this.optional;
            // Appended after first and second only when set, so the collection holds two or three
            // elements.
            if (optionalElement != null) {
                collection.AddRange(new Node2[] { optional });
            }
            return new Reader(collection);
        }
    }
}
