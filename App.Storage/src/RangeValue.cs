/*
 * Presents a number and three name tokens as four parts; GetParts wraps the number in a new
 * NameToken on every call.
 */
namespace App.Storage {
	internal sealed class RangeValue : Node2 {
		private readonly int number;
		private readonly NameToken start;
		private readonly NameToken middle;
		private readonly NameToken end;

		public override Descriptor2 GetParts() {
			Node2[] parts = new Node2[4];
			parts[0] = new NameToken(new EntityName(number));
			parts[1] = start;
			parts[2] = middle;
			parts[3] = end;
			return new Reader(new Collection(parts));
		}
	}
}
