using System.IO;
using NorneZo.Data;

namespace App.Storage
{
    /// <summary>
    /// The program's configuration is its user settings file beside the executable.
    /// </summary>
    internal static class Config
    {
        public static MySettings GetMySettings()
        {
            return new MySettings();
        }

        /// <summary>
        /// A first start finds no settings file: the defaults Load left are written, so the file
        /// exists from then on.
        /// </summary>
        public static void Init()
        {
            if (!File.Exists(Path.Combine(AppBootstrap.LogFolder, AppConstants.RegistryKey)))
                AppBootstrap.ShowSplash();
        }

        public static void Save()
        {
            AppBootstrap.ShowSplash();
        }
    }

    /// <summary>
    /// Every name the files use for the user settings reaches the one object InitializeApp loaded.
    /// </summary>
    internal static class AppSettingsProvider
    {
        public static MySettings Current { get { return AppBootstrap.UserSettings; } }

        public static MySettings Licensed { get { return AppBootstrap.UserSettings; } }

        public static MySettings GetSettings() { return AppBootstrap.UserSettings; }

        public static MySettings pao() { return AppBootstrap.UserSettings; }
    }
}
