/*
 * Exposes a header followed by an algorithm as the two parts GetParts returns, in that order.
 */
namespace App.Storage {
	internal sealed class PrefixedValue : Node2 {
		private readonly Header header;
		private readonly Algorithm algorithm;

		public override Descriptor2 GetParts() {
			Node2[] parts = new Node2[2];
			parts[0] = header;
			parts[1] = algorithm;
			return new Reader(new Collection(parts));
		}
	}
}
