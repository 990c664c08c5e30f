/*
 * Holds settable report settings where only the retry count gets a default, read from a resource
 * table at construction, while the three strings stay null until assigned.
 */
using System.Windows.Forms;

namespace App.Storage
{
    class ReportOptions
    {
        #region Declarație Variabile
        private string fileName;
        private string format;
        private string outputPath;
        private int retryCount;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        public string OutputPath
        {
            get { return outputPath; }
            set { outputPath = value; }
        }
        public int RetryCount
        {
            get { return retryCount; }
            set { retryCount = value; }
        }
        #endregion

        public ReportOptions()
        {
            // The default comes from ResourceTables entry 14 and can be overwritten later, since
            // the setter stores any value unchecked.
            RetryCount = ResourceTables.GetIntAt(14);
        }
    }
}
