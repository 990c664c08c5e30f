using System.IO;
using System.Reflection;

namespace App.Storage
{
	internal static class InstanceHolder103
	{
		internal static Stream OpenStream(Assembly assembly, string name) { return assembly.GetManifestResourceStream(name); }

		internal static Stream GetManifestResourceStream(Assembly assembly, string name) { return OpenStream(assembly, name); }
	}
}
