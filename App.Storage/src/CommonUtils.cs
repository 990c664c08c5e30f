using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace IxdeTec.Common.Utils
{
    internal static class CustomAttributeExtractor
    {
        /// <summary>
        /// The title the named assembly declares, or its name when it declares none.
        /// </summary>
        public static string GetAssemblyTitle(AssemblyName name)
        {
            var title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.Load(name), typeof(AssemblyTitleAttribute));
            return title != null && title.Title.Length > 0 ? title.Title : name.Name;
        }
    }

    internal static class LogoLoader
    {
        /// <summary>
        /// The program ships no logo picture, so the system's application icon stands for it.
        /// </summary>
        public static Image GetLogo()
        {
            return SystemIcons.Application.ToBitmap();
        }
    }
}

namespace NorneZo.IO
{
    internal static class ConfigPaths
    {
        /// <summary>
        /// Where a browse for an external program starts.
        /// </summary>
        public static string Root { get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles); } }
    }
}

namespace App.Storage
{
    internal static class ProductNameGetter
    {
        public static string GetProductName() { return Application.ProductName; }
    }

    internal static class ExecutingLocation
    {
        public static string GetPath() { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }

        public static string GetDirectory() { return GetPath(); }

        public static string paq() { return GetPath(); }
    }

    /// <summary>
    /// Folders below the program's folder. Documents and helper libraries lie beside the program.
    /// </summary>
    internal static class DirectoryLocator
    {
        public static string GetDirectory() { return "."; }

        public static string GetAddinsDirectory() { return "Addins"; }
    }

    internal static class ImageLoader
    {
        /// <summary>
        /// The program ships no background picture.
        /// </summary>
        public static Image GetImage() { return null; }
    }
}
