/*
 * Serves numeric constants by index from tables read out of an embedded manifest resource, and
 * rebuilds arrays from serialized bytes. The nested ArrayStore has one instance, created by its
 * static constructor, so the first use of any public method reads the whole resource and keeps the
 * tables in static state. GetArray also goes through ArrayStore and so triggers that read, though
 * it never uses the tables.
 */
namespace App.Storage
{
	internal class ResourceTables
	{
		private class ArrayStore
		{
			private static readonly ResourceTables.TextProviderDelegate resourceName;

			internal static readonly ResourceTables.ArrayStore instance;

			internal int[] ints;

			internal long[] longs;

			internal float[] floats;

			internal double[] doubles;

			static ArrayStore()
			{
				// resourceName has to be assigned before instance is created, because the private
				// constructor invokes it to name the resource stream.
				ResourceTables.ArrayStore.resourceName = new ResourceTables.TextProviderDelegate(ResourceTables.XorDecodeString);
				ResourceTables.ArrayStore.instance = new ResourceTables.ArrayStore();
			}

			private ArrayStore()
			{
				System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceTables.ArrayStore.resourceName.Invoke());
				this.ReadTables(stream);
			}

			private void ReadTables(System.IO.Stream input)
			{
				System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input);
				// Each table is an Int32 count XOR-masked with its own constant, followed by that
				// many values; a count of zero or less leaves the array null, so the matching
				// Get*At call then throws NullReferenceException.
				int num = binaryReader.ReadInt32() ^ ~(-957034192 ^ 69904922);
				if (num > 0)
				{
					this.ints = new int[num];
					// Fills from the last index down, so for a count of 3 the values read go to
					// indexes 2, 1, then 0.
					while (--num >= 0)
					{
						this.ints[num] = binaryReader.ReadInt32() ^ 1912454086;
					}
				}
				num = binaryReader.ReadInt32() ^ (~599444239 ^ -333626664);
				if (num > 0)
				{
					this.longs = new long[num];
					while (--num >= 0)
					{
						this.longs[num] = binaryReader.ReadInt64() ^ 1781638904L;
					}
				}
				num = binaryReader.ReadInt32() ^ 1774723271;
				if (num > 0)
				{
					this.floats = new float[num];
					while (--num >= 0)
					{
						// Float and double values are stored unmasked; only their counts are
						// XORed.
						this.floats[num] = binaryReader.ReadSingle();
					}
				}
				num = binaryReader.ReadInt32() ^ 1084831561;
				if (num > 0)
				{
					this.doubles = new double[num];
					while (--num >= 0)
					{
						this.doubles[num] = binaryReader.ReadDouble();
					}
				}
			}

			internal static System.Array DeserializeArray(byte[] data)
			{
				System.IO.MemoryStream serializationStream = new System.IO.MemoryStream(data);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				binaryFormatter.Binder = new ResourceTables.ArrayStore.CoreTypesBinder();
				using (System.IO.Stream stream = serializationStream)
				{
					return (System.Array)binaryFormatter.Deserialize(stream);
				}
			}

			private sealed class CoreTypesBinder : System.Runtime.Serialization.SerializationBinder
			{
				public override System.Type BindToType(string assemblyName, string typeName)
				{
					// The type is looked up by name only in the assembly that defines object, and
					// assemblyName is ignored; a type not found there stops deserialization with
					// SerializationException.
					System.Type type = typeof(object).Assembly.GetType(typeName, false);
					if (type == null)
					{
						throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
					}
					return type;
				}
			}
		}

		private delegate string TextProviderDelegate();

		public static int GetIntAt(int index)
		{
			// The index is not range-checked here, so an out-of-range index throws
			// IndexOutOfRangeException from the array access.
			return ResourceTables.ArrayStore.instance.ints[index];
		}

		public static long GetLongAt(int index)
		{
			return ResourceTables.ArrayStore.instance.longs[index];
		}

		public static float GetFloatAt(int index)
		{
			return ResourceTables.ArrayStore.instance.floats[index];
		}

		public static double GetDoubleAt(int index)
		{
			return ResourceTables.ArrayStore.instance.doubles[index];
		}

		public static System.Array GetArray(byte[] data)
		{
			return ResourceTables.ArrayStore.DeserializeArray(data);
		}

		public static string XorDecodeString()
		{
			char[] array = "éÎËÔÐ".ToCharArray();
			int num = array.Length;
			while (--num >= 0)
			{
				array[num] = (char)(array[num] ^ '\u0084');
			}
			return new string(array);
		}
	}
}
