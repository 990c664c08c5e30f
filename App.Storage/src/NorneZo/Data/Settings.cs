/*
 * Keeps the script-editor settings, the list of script assemblies, the last path and the license
 * key, and round-trips them through an XML file whose root element is Settings. Load always resets
 * to defaults before reading, so fields the file does not supply keep their default values. Save
 * builds a new document from SerializeToXML, and Load hands the root to DeserializeFromXML. The
 * two methods use the same element names, with one repeated element per assembly. Both swallow
 * every exception, so I/O or parse failures leave no trace for the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;

namespace NorneZo.Data
{
	#region Log Data

	[Serializable]
	class LogData
	{
		public string		Date			{ get; set; }
		public string		Value			{ get; set; }
	}
	#endregion

    public class MySettings
    {		
		public string					ScriptEditor;
		public string					ScriptEditorArgs;
		public List<string>				ScriptAssemblies;
		public string					LastPath;
		public string					LicenseKey;

		public				MySettings ()
		{
			// Calling Default here means every field, including the ScriptAssemblies list, is set
			// before any Load or Save.
			Default ();
		}
		public void		Default ()
		{
			ScriptEditor				= "textpad";
			ScriptAssemblies			= new List<string> ();
			ScriptAssemblies.Add ("System");
			ScriptAssemblies.Add ("System.IO");
			ScriptAssemblies.Add ("System.Text");
			ScriptAssemblies.Add ("System.Diagnostics");
			ScriptAssemblies.Add ("System.Globalization");
			ScriptEditorArgs			= "\"\"%f\"\" /L%l /Ca";
			LastPath					= string.Empty;
			LicenseKey					= string.Empty;
		}
		public void Load(string fileName)
		{
			// If an expected element is absent, Element returns null and reading Value throws. The
			// catch then keeps the fields already read from the file and the defaults for the
			// rest.
			Default ();
			if (!File.Exists(fileName)) // if the file is not there
				return;
			try
			{								
				XElement root = XDocument.Load(fileName).Element("Settings");
				DeserializeFromXML(root);
			}
			catch
			{
			}
		}
		public void		Save (string fileName)
		{			
			try
			{
				XDocument doc		= new XDocument();
				XElement root		= new XElement ("Settings");
				SerializeToXML (root);

				doc.Add (root);
				doc.Save (fileName);
			}
			catch
			{

			}

		}
		public void		DeserializeFromXML (XElement elm)
		{
			ScriptEditor	= elm.Element ("ScriptEditor").Value;
			ScriptEditorArgs= elm.Element ("ScriptEditorArgs").Value;
			// Clearing first makes the file's assemblies replace the defaults instead of adding to
			// them, kept in document order.
			ScriptAssemblies.Clear ();
			foreach (XElement item in elm.Elements ("ScriptAssemblies"))
			{
				ScriptAssemblies.Add (item.Value);
			}
			LastPath		= elm.Element ("LastPath").Value;
			LicenseKey		= elm.Element ("LicenseKey").Value;

		}
		public void		SerializeToXML (XElement root)
		{
			root.Add (new XElement ("ScriptEditor", ScriptEditor)); 
			root.Add (new XElement ("ScriptEditorArgs", ScriptEditorArgs));
			// Each assembly becomes its own sibling element with the same name, matching the
			// Elements loop in DeserializeFromXML.
			foreach (string item in ScriptAssemblies)
			{
				root.Add (new XElement ("ScriptAssemblies", item));
			}
			root.Add (new XElement ("LastPath", LastPath));
			root.Add (new XElement ("LicenseKey", LicenseKey));

		}

        public static class XML
        {
            public const string Settings = "Settings";
            public const string ScriptEditor = "ScriptEditor";
            public const string ScriptEditorArgs = "ScriptEditorArgs";
            public const string ScriptAssemblies = "ScriptAssemblies";
            public const string LastPath = "LastPath";
            public const string LicenseKey = "LicenseKey";
        }

    }
}
