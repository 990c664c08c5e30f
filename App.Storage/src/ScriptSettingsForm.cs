/*
 * A modal dialog for three script settings: the editor program, its argument string and a list of
 * extra assemblies. These are read from and written to the object returned by
 * AppSettingsProvider.GetSettings(). The constructor copies the stored values into the text boxes.
 * The boxes can then be edited by hand, by Browse or by Default, and only the OK click copies them
 * back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorneZo.IO;

using NorneZo.Data;

namespace App.Storage
{
    internal class ScriptSettingsForm : Form
    {
        public ScriptSettingsForm()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the text boxes.
            this.LoadSettings();
        }

        private void LoadSettings()
        {
            this.editorTextBox.Text = AppSettingsProvider.GetSettings().ScriptEditor;
            this.argumentsTextBox.Text = AppSettingsProvider.GetSettings().ScriptEditorArgs;
            // Joining with CRLF shows one assembly per line, matching the Lines split that OK uses
            // to rebuild the list.
            this.assembliesTextBox.Text = string.Join("\r\n", AppSettingsProvider.GetSettings().ScriptAssemblies.Cast<string>().ToArray<string>());
        }

        /// <summary>
        /// The OK button's DialogResult closes the form after this runs. Cancel has no handler, so
        /// it leaves the settings as they were.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            MySettings settings = AppSettingsProvider.GetSettings();
            settings.ScriptEditor = this.editorTextBox.Text;
            AppSettingsProvider.GetSettings().ScriptEditorArgs = this.argumentsTextBox.Text;
            // Clearing first makes the box replace the list instead of appending to it.
            AppSettingsProvider.GetSettings().ScriptAssemblies.Clear();
            // Blank or whitespace-only lines are dropped, but the kept lines are stored untrimmed.
            AppSettingsProvider.GetSettings().ScriptAssemblies.AddRange(this.assembliesTextBox.Lines.Where(delegate(string x)
            {
                return x.Trim() != string.Empty;
            }));
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = ConfigPaths.Root;
            // Only the file name is preset here, because InitialDirectory supplies the folder; a
            // path that does not exist leaves the name empty.
            if (File.Exists(this.editorTextBox.Text))
            {
                openFileDialog.FileName = Path.GetFileName(this.editorTextBox.Text);
            }

            // An existing folder from the current text overrides ConfigPaths.Root as the start
            // folder.
            if (!string.IsNullOrWhiteSpace(this.editorTextBox.Text) && this.editorTextBox.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Directory.Exists(Path.GetDirectoryName(this.editorTextBox.Text)))
            {
                // The checks before Directory.Exists keep Path.GetDirectoryName away from blank
                // text or invalid path characters. For a bare name such as "notepad.exe" it
                // returns an empty string, Directory.Exists is false and ConfigPaths.Root stays.
                openFileDialog.InitialDirectory = Path.GetDirectoryName(this.editorTextBox.Text);
            }

            // Any other dialog result leaves the editor box unchanged.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.editorTextBox.Text = openFileDialog.FileName;
            }

            openFileDialog.Dispose();
        }

        /// <summary>
        /// This only fills the boxes. Nothing is stored until OK.
        /// </summary>
        private void DefaultButton_Click(object sender, EventArgs e)
        {
            this.editorTextBox.Text = "notepad.exe";
            // The quotes keep a path with spaces as one argument once %file% is filled in.
            this.argumentsTextBox.Text = "\"%file%\"";
            this.assembliesTextBox.Text = "System.dll\r\nmscorlib.dll\r\nNorneZo.Scripting.dll\r\nNorneZo.exe";
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // runs.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until every control is added. Click handlers are wired for OK,
        /// Browse and Default only, and OK and Cancel close the form through their DialogResult
        /// values.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ScriptSettingsForm));
            this.editorLabel = new Label();
            this.editorTextBox = new TextBox();
            this.argumentsLabel = new Label();
            this.argumentsTextBox = new TextBox();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.browseButton = new SimpleButton();
            this.assembliesTextBox = new TextBox();
            this.assembliesLabel = new Label();
            this.defaultButton = new Button();
            base.SuspendLayout();
            this.editorLabel.AutoSize = true;
            this.editorLabel.Location = new Point(169, 129);
            this.editorLabel.Margin = new Padding(5, 0, 5, 0);
            this.editorLabel.Name = "af";
            this.editorLabel.Size = new Size(170, 21);
            this.editorLabel.TabIndex = 0;
            this.editorLabel.Text = "&PA Individual Tag Template:";
            this.editorTextBox.Location = new Point(110, 145);
            this.editorTextBox.Margin = new Padding(5);
            this.editorTextBox.Name = "aj";
            this.editorTextBox.Size = new Size(171, 62);
            this.editorTextBox.TabIndex = 1;
            this.argumentsLabel.AutoSize = true;
            this.argumentsLabel.Location = new Point(169, 172);
            this.argumentsLabel.Margin = new Padding(5, 0, 5, 0);
            this.argumentsLabel.Name = "ain";
            this.argumentsLabel.Size = new Size(86, 21);
            this.argumentsLabel.TabIndex = 2;
            this.argumentsLabel.Text = "ScriptEditor:";
            this.argumentsTextBox.Location = new Point(110, 43);
            this.argumentsTextBox.Margin = new Padding(5);
            this.argumentsTextBox.Name = "aip";
            this.argumentsTextBox.Size = new Size(171, 62);
            this.argumentsTextBox.TabIndex = 3;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(173, 174);
            this.cancelButton.Margin = new Padding(5);
            this.cancelButton.Name = "ea";
            this.cancelButton.Size = new Size(37, 58);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Browse";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(134, 174);
            this.okButton.Margin = new Padding(5);
            this.okButton.Name = "p";
            this.okButton.Size = new Size(37, 58);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.browseButton.ImageLocation = ImageLocation.MiddleRight;
            this.browseButton.Location = new Point(175, 21);
            this.browseButton.Margin = new Padding(5);
            this.browseButton.Name = "jl";
            this.browseButton.Image = (Image)componentResourceManager.GetObject("_simpleButton1_Image");
            this.browseButton.Size = new Size(26, 56);
            this.browseButton.TabIndex = 7;
            this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
            this.assembliesTextBox.Location = new Point(110, 176);
            this.assembliesTextBox.Multiline = true;
            this.assembliesTextBox.Name = "a8";
            this.assembliesTextBox.Size = new Size(171, 177);
            this.assembliesTextBox.TabIndex = 8;
            this.assembliesLabel.AutoSize = true;
            this.assembliesLabel.Location = new Point(169, 132);
            this.assembliesLabel.Margin = new Padding(5, 0, 5, 0);
            this.assembliesLabel.Name = "ioj";
            this.assembliesLabel.Size = new Size(160, 21);
            this.assembliesLabel.TabIndex = 9;
            this.assembliesLabel.Text = "Script Ad&ditional Assemblies:";
            this.defaultButton.Location = new Point(58, 174);
            this.defaultButton.Name = "iou";
            this.defaultButton.Size = new Size(178, 58);
            this.defaultButton.TabIndex = 10;
            this.defaultButton.Text = "Default";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new EventHandler(this.DefaultButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(179, 180);
            base.Controls.Add(this.defaultButton);
            base.Controls.Add(this.assembliesLabel);
            base.Controls.Add(this.assembliesTextBox);
            base.Controls.Add(this.browseButton);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.argumentsTextBox);
            base.Controls.Add(this.argumentsLabel);
            base.Controls.Add(this.editorTextBox);
            base.Controls.Add(this.editorLabel);
            this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new Padding(5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ab";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Script Settings";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;

        private Label editorLabel;

        private TextBox editorTextBox;

        private Label argumentsLabel;

        private TextBox argumentsTextBox;

        private Button cancelButton;

        private Button okButton;

        private SimpleButton browseButton;

        private TextBox assembliesTextBox;

        private Label assembliesLabel;

        private Button defaultButton;
    }
}
