/*
 * Holds six name tokens and returns them through GetParts in a fixed order unlike the declaration
 * order: third, fourth, first, second, fifth, sixth.
 */
namespace App.Storage {
	internal sealed class CompositeSource : Node2 {
		internal readonly NameToken FirstPart;
		internal readonly NameToken SecondPart;
		internal readonly NameToken ThirdPart;
		internal readonly NameToken FourthPart;
		internal readonly NameToken FifthPart;
		internal readonly NameToken SixthPart;

		public override Descriptor2 GetParts() {
			Node2[] parts = new Node2[6];
			parts[0] = ThirdPart;
			parts[1] = FourthPart;
			parts[2] = FirstPart;
			parts[3] = SecondPart;
			parts[4] = FifthPart;
			parts[5] = SixthPart;
			return new Reader(new Collection(parts));
		}
	}
}
