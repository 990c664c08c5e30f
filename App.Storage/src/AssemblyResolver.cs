/*
 * Supplies an assembly on demand through the AppDomain ResourceResolve event. After
 * EnsureResolverHooked attaches OnResourceResolve, the first lookup reads an embedded manifest
 * resource into a name list plus one assembly, both kept in static fields guarded by syncRoot. Any
 * later lookup whose name equals a listed entry gets that assembly, and any other name gets null.
 */
using System.IO;

namespace App.Storage
{
	internal class AssemblyResolver
	{
		private delegate string DecodeNameDelegate(int key);

		private static System.Reflection.Assembly resolvedAssembly;

		private static object syncRoot;

		/// <summary>
		/// Set to 1 once the handler is attached; it is tested both before and inside the lock, so
		/// the handler is added at most once even when threads race.
		/// </summary>
		private static int hooked;

		private static string[] assemblyNames;

		private static AssemblyResolver.DecodeNameDelegate nameDecoder;

		static AssemblyResolver()
		{
			AssemblyResolver.syncRoot = new object();
			AssemblyResolver.nameDecoder = new AssemblyResolver.DecodeNameDelegate(AssemblyResolver.DecodeStringKeyed);
		}

		public static void EnsureResolverHooked()
		{
			if (AssemblyResolver.hooked == 0)
			{
				try
				{
					System.Threading.Monitor.Enter(AssemblyResolver.syncRoot);
					if (AssemblyResolver.hooked == 0)
					{
						System.AppDomain.CurrentDomain.ResourceResolve += new System.ResolveEventHandler(AssemblyResolver.OnResourceResolve);
						AssemblyResolver.hooked = 1;
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(AssemblyResolver.syncRoot);
				}
			}
		}

		public static string DecodeStringKeyed(int key)
		{
			char[] array = "\u008C¡\u0099¸§".ToCharArray();
			int num = array.Length;
			// Walks from the last char to the first, XORing each with 112 and then with key, so
			// the result changes with key; the shown code calls it only with 132, through
			// nameDecoder.
			while (--num >= 0)
			{
				array[num] = (char)(array[num] ^ 112 ^ key);
			}
			return new string(array);
		}

		public static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args)
		{
			return AssemblyResolver.ResolveByName(args.Name);
		}

		private static System.Reflection.Assembly ResolveByName(string name)
		{
			if (AssemblyResolver.assemblyNames == null)
			{
				System.Threading.Monitor.Enter(AssemblyResolver.syncRoot);
				try
				{
					// If the resource is missing, assemblyNames stays null and each later call
					// tries the read again under the lock; any exception from the read is caught,
					// and the method then returns null.
					if (AssemblyResolver.assemblyNames == null)
					{
						System.IO.Stream manifestResourceStream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream(AssemblyResolver.nameDecoder.Invoke(132));
						if (manifestResourceStream != null)
						{
							AssemblyResolver.resolvedAssembly = AssemblyResolver.LoadEmbeddedAssembly(manifestResourceStream);
						}
					}
				}
				catch
				{
				}
				finally
				{
					System.Threading.Monitor.Exit(AssemblyResolver.syncRoot);
				}
			}
			if (AssemblyResolver.assemblyNames == null)
			{
				return null;
			}
			string[] array = AssemblyResolver.assemblyNames;
			for (int num = 0; num < array.Length; num++)
			{
				if (name == array[num])
				{
					return AssemblyResolver.resolvedAssembly;
				}
			}
			return null;
		}

		private static System.Reflection.Assembly LoadEmbeddedAssembly(System.IO.Stream source)
		{
			BinaryReader binaryReader = new BinaryReader(source);
			// The stream holds a masked Int32 name count, that many length-prefixed strings whose
			// chars are each XORed with 3770, a masked Int32 byte length, then the assembly image;
			// XOR with the same constant undoes each mask.
			int num = binaryReader.ReadInt32() ^ 1373810441;
			string[] names = new string[num];
			for (int num2 = 0; num2 < num; num2++)
			{
				string text = binaryReader.ReadString();
				char[] array2 = new char[text.Length];
				for (int num3 = 0; num3 < array2.Length; num3++)
				{
					array2[num3] = (char)(text[num3] ^ 3770);
				}
				names[num2] = new string(array2);
			}
			// The names are stored before the image is loaded, so if Assembly.Load throws, a
			// matching name resolves to null.
			AssemblyResolver.assemblyNames = names;
			num = binaryReader.ReadInt32() ^ 753130081;
			byte[] array = new byte[num];
			binaryReader.Read(array, 0, num);
			return System.Reflection.Assembly.Load(array);
		}
	}
}
