using System.Collections.Generic;
using App.Storage;

namespace NorneZo.Properties
{
    /// <summary>
    /// The user settings as the script host reads them. ScriptAssemblies is the list the script
    /// settings form edits, so what is set there is what a script is compiled against.
    /// </summary>
    internal sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        public List<string> ScriptAssemblies
        {
            get { return AppBootstrap.UserSettings.ScriptAssemblies; }
        }
    }
}
