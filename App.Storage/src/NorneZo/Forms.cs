using App.Storage;

namespace NorneZo.Forms
{
    /// <summary>
    /// The main window Program runs is the tag list window.
    /// </summary>
    internal class FormMain : TagListForm
    {
        public FormMain(ArgumentParser arguments) : base(arguments)
        {
        }
    }

    /// <summary>
    /// The dialog Program shows before the main window is the licence dialog. No trial record is
    /// reached from the program, so the dialog gets no trial value and asks for the key.
    /// </summary>
    internal class FormTrial : LicenseForm
    {
        public FormTrial() : base(string.Empty)
        {
        }
    }
}

namespace NorneZo
{
    internal static class MainForm
    {
        public static string AppName { get { return Messages.Caption; } }
    }
}
