/*
 * Tests write access to a path by writing a short UTF-8 text there, and returns false on any
 * exception.
 */
using System.IO;
using System.Text;

namespace App.Storage
{
    class FileHelper
    {
        public static bool TryWriteFile(string path)
        {
            string txt = "Write access test.";

            try
            {
                // FileMode.Create replaces any content the file already has.
                using (FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.Write(txt);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
