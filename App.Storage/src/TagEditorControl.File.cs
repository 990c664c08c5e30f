using System;
using System.IO;
using System.Windows.Forms;

namespace App.Storage
{
    internal partial class TagEditorControl
    {
        /// <summary>
        /// The file the tab stands for. New and imported tabs hold the main window's placeholder.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Opens a tag list with its settings. A wrong root or a bad value throws and leaves the
        /// editor as it was; a missing file gives an empty list.
        /// </summary>
        public void LoadFile(string path)
        {
            ProjectConfig config = new ProjectConfig();
            config.LoadFile(path);
            this.tagSource = new TagRepository(config);
            this.bindingSource.DataSource = tagSource.Tags;
            this.gridControl.DataSource = this.bindingSource;
        }

        /// <summary>
        /// Copies the grid into the config, then writes the tag list file. Export writes the same
        /// format. A failure has been shown to the user when this returns false.
        /// </summary>
        public bool Save(string path)
        {
            if (!ImportTagData(Path.GetFileNameWithoutExtension(path)))
            {
                return false;
            }

            try
            {
                this.tagSource.Context.SaveFile(path);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}
