using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace App.Storage
{
	internal static class BuilderFactory
	{
		internal static StringBuilder pio() { return new StringBuilder(); }
	}
}
