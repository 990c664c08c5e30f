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
			if (SingletonHolder3352.abqy(this))
			{
				SingletonHolder3442.abrq(writer, ResourceTables.GetIntAt(110), TagNumber, new byte[ResourceTables.GetIntAt(0)]);
				return;
			}
			byte[] o = InstanceHolder194.vaj(mvj);
			if (IsExplicit)
			{
				// An explicit element keeps its nested encoding whole.
				SingletonHolder3442.abrq(writer, ResourceTables.GetIntAt(110), TagNumber, o);
				return;
			}
			// The first byte's flag is merged into the tag header, so the body written below skips
			// that byte.
			int header = o[ResourceTables.GetIntAt(0)] & ResourceTables.GetIntAt(45) | ResourceTables.GetIntAt(69);
			SingletonHolder3362.abra(writer, header, TagNumber);
			BufferCopier.ubz(writer, o, ResourceTables.GetIntAt(1), o.Length - ResourceTables.GetIntAt(1));
		}
	}
}
