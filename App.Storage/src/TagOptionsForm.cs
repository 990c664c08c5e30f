using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Storage
{
    /// <summary>
    /// Edits a tag's expression. The presets of the add-in for the kind are offered in a list;
    /// choosing one puts its expression in the box.
    /// </summary>
    internal class TagOptionsForm : Form
    {
        private TextBox expressionTextBox;
        private ListBox presetListBox;
        private Button okButton;
        private Button cancelButton;

        public TagOptionsForm()
        {
            InitializeComponent();
        }

        public TagDefinition.TagKind Kind { get; set; }

        public AddinData Addin { get; set; }

        public string Expression
        {
            get { return expressionTextBox.Text; }
            set { expressionTextBox.Text = value; }
        }

        private void TagOptionsForm_Load(object sender, EventArgs e)
        {
            if (Addin == null)
            {
                return;
            }
            string kind = Kind.ToString();
            presetListBox.Items.AddRange(Addin.Presets.Where(p => p.Kinds.IndexOf(kind) >= 0).Select(p => p.Expression).ToArray());
        }

        private void presetListBox_DoubleClick(object sender, EventArgs e)
        {
            if (presetListBox.SelectedItem != null)
            {
                expressionTextBox.Text = (string)presetListBox.SelectedItem;
            }
        }

        private void InitializeComponent()
        {
            expressionTextBox = new TextBox();
            presetListBox = new ListBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // expressionTextBox
            // 
            expressionTextBox.Location = new Point(12, 12);
            expressionTextBox.Name = "expressionTextBox";
            expressionTextBox.Size = new Size(360, 23);
            expressionTextBox.TabIndex = 0;
            // 
            // presetListBox
            // 
            presetListBox.Location = new Point(12, 41);
            presetListBox.Name = "presetListBox";
            presetListBox.Size = new Size(360, 108);
            presetListBox.TabIndex = 1;
            presetListBox.DoubleClick += presetListBox_DoubleClick;
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(216, 158);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 25);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(297, 158);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 25);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            // 
            // TagOptionsForm
            // 
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(384, 195);
            Controls.Add(expressionTextBox);
            Controls.Add(presetListBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TagOptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Expression";
            Load += TagOptionsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
