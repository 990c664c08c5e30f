/*
 * Writes a tagged value to an IWriter, choosing one of three layouts by IsEmpty first and then
 * IsExplicit.
 */
namespace App.Storage
{
	internal class ChunkReader : ReaderBase
	{
		public ChunkReader(int tag, Node2 value) : base(tag, value)
		{
		}
		public ChunkReader(bool isExplicit, int tag, Node2 value) : base(isExplicit, tag, value)
		{
		}
		internal override void LoadSection(IWriter writer)
		{
			if (IsEmpty)
			{
				writer.WriteEncoded(ResourceTables.GetIntAt(110), TagNumber, new byte[ResourceTables.GetIntAt(0)]);
				return;
			}
			// Value is encoded only after the empty check, so an empty instance never touches
			// Value.
			byte[] o = Value.GetEncoded();
			if (IsExplicit)
			{
				writer.WriteEncoded(ResourceTables.GetIntAt(110), TagNumber, o);
				return;
			}
			// The implicit form derives its header from one masked byte of the inner encoding,
			// then writes the remaining bytes rather than the whole encoding.
			int header = o[ResourceTables.GetIntAt(0)] & ResourceTables.GetIntAt(45) | ResourceTables.GetIntAt(69);
			writer.WriteTag(header, TagNumber);
			writer.Write(o, ResourceTables.GetIntAt(1), o.Length - ResourceTables.GetIntAt(1));
		}
	}
}
