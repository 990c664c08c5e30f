/*
 * The entry point allows one running instance per product name, runs startup and a trial dialog,
 * then opens the main form and shuts down through AppBootstrap. Command-line arguments reach
 * FormMain only if ArgumentParser accepts them; otherwise it gets null. The config-file helpers
 * depend on AppBootstrap.LogFolder, so they need InitializeApp to have run.
 */
using App.Storage;
using NorneZo.Scripting;
using NorneZo.Forms;
using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace NorneZo
{
    public static class Program
    {
        internal static bool isDebugMode = false;
        internal static string pendingPath = string.Empty;

        private static Mutex mutex;

        [STAThread]
        public static void Main()
        {
            // Run once
            Program.mutex = new Mutex(true, Application.ProductName);

            // A second process finds the named mutex already owned, and WaitOne(0) fails at once,
            // so it exits without showing anything.
            if (Program.mutex.WaitOne(0, false) == false)
            {
                // exit program
                return;
            }

            // Runs first so LogFolder, DataFolder and UserSettings are set before the forms and
            // config helpers use them.
            AppBootstrap.InitializeApp();

            Application.ThreadException += new ThreadExceptionEventHandler(Program._ThreadMOnUnhandledException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The modal trial dialog is always shown before arguments are parsed or the main form
            // opens.
            using (FormTrial formTrial = new FormTrial())
            {
                formTrial.ShowDialog();
            }

            string[] args = Environment.GetCommandLineArgs();
            ArgumentParser parser = null;

            // A throw while parsing shows an error box and leaves parser null, which leads to
            // FormMain(null) below.
            try
            {
                parser = new ArgumentParser(args);
            }
            catch
            {
                MessageBox.Show(Messages.InvalidArguments, Messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (parser != null && parser.IsValid)
            {
                Application.Run(new FormMain(parser));
            }
            else
            {
                Application.Run(new FormMain(null));
            }

            AppBootstrap.StartServices();

            Program.mutex.ReleaseMutex();
        }

        internal static string GetVersionString()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            return string.Format(Messages.ID_11616
                , assembly.GetName().Version.Major
                , assembly.GetName().Version.Minor
                , assembly.GetName().Version.Build);
        }

        /// <summary>
        /// Shows the message of an unhandled UI-thread exception; the empty catch keeps a failure
        /// to show the box from escaping the handler.
        /// </summary>
        private static void _ThreadMOnUnhandledException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                MessageBox.Show(e.Exception.Message, Messages.ID_11637);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the UTF-8 text of the ConfigFileName file in LogFolder; if the file is missing,
        /// it throws an Exception with message ID_11635.
        /// </summary>
        internal static string ResolveConfigPath()
        {
            string r = Path.Combine(AppBootstrap.LogFolder, AppConstants.ConfigFileName);

            if (File.Exists(r) == false)
            {
                throw new Exception(Messages.ID_11635);
            }

            return File.ReadAllText(r, Encoding.UTF8);
        }

        /// <summary>
        /// Existence check for the same file, letting callers avoid the exception from
        /// ResolveConfigPath.
        /// </summary>
        internal static bool HasConfigPath()
        {
            return File.Exists(
                Path.Combine(AppBootstrap.LogFolder, AppConstants.ConfigFileName));
        }
    }
}
