/*
 * Edits one tag's address, size, name, comment, data type and index in a modal dialog. The caller
 * sets the properties, and the Shown handler copies them into the controls. The OK click runs
 * ValidateValues, which checks the fields in a fixed order and writes each property back as its
 * field passes. The dialog closes with OK only when every check passes, so a failed attempt can
 * still leave earlier properties updated. The tag list passed to the constructor is only read, to
 * reject register ranges already taken.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NorneZo;
using NorneZo.Data;
using NorneZo.Properties;

namespace App.Storage
{
    /// <summary>
    /// The tag editor dialog.
    /// </summary>
    internal class TagEditorForm : Form
    {
        /// <summary>
        /// The limit applies to the trimmed text, so surrounding spaces don't count, but Name keeps
        /// the text as typed.
        /// </summary>
        private const int MaxNameLength = 40;
        /// <summary>
        /// Both suffixes are compared with the upper-cased last character of the comment.
        /// </summary>
        private static readonly string HexSuffix = ConstantsHelper.GetStringAt(3071);
        private static readonly string OctalSuffix = ConstantsHelper.GetStringAt(3065);
        /// <summary>
        /// Format passed to int.ToString for the bit number that follows a slash in a Boolean
        /// comment.
        /// </summary>
        private static readonly string BitFormat = ConstantsHelper.occ(3067);

        /// <summary>
        /// Shared with the caller; this class only queries it by TagId to find occupied registers.
        /// </summary>
        private BindingList<TagData> tags;

        private IContainer components = null;
        private Label _label1;
        private TextBox _addressTextBox;
        private Label _label2;
        private TextBox _sizeTextBox;
        private Label _label3;
        private TextBox _nameTextBox;
        private GroupBox _groupBox;
        private Button _okButton;
        private Button _cancelButton;
        private TextBox _indexTextBox;
        private Label _label4;
        private TextBox _commentTextBox;
        private Label _label5;
        private ComboBox _dataType;
        private Label _label6;
        private GroupBox _sizeGroupBox;

        /// <summary>
        /// Gets or sets the first register address of the tag.
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// Gets or sets the number of registers used by the tag.
        /// </summary>
        public new int Size { get; set; }

        /// <summary>
        /// Gets or sets the tag name.
        /// </summary>
        public new string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the <see cref="Comment"/> property.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the value of the <see cref="DataType"/> property.
        /// </summary>
        public TagDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the value of the <see cref="Index"/> property.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Set properties after construction and before showing, because the Shown handler reads
        /// them. Size and Name hide Form members, so through a Form reference they resolve to the
        /// base ones.
        /// </summary>
        public TagEditorForm(BindingList<TagData> tags)
        {
            InitializeComponent();
            this.tags = tags;
            Address = 0;
            Size = 1;
            Name = string.Empty;
            Comment = "";
            DataType = TagDataType.Default;
            Index = 1;
        }

        /// <summary>
        /// DataSource is filled before SelectedItem is set; with no items the enum value could not
        /// be matched.
        /// </summary>
        private void TagEditorForm_Shown(object sender, EventArgs e)
        {
            _addressTextBox.Text = Address.ToString();
            _sizeTextBox.Text = Size.ToString();
            _nameTextBox.Text = Name;
            _commentTextBox.Text = Comment;
            _indexTextBox.Text = Index.ToString();
            _dataType.DataSource = Enum.GetValues(typeof(TagDataType));
            _dataType.SelectedItem = DataType;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it; on failure the form stays open with
        /// focus on the offending box.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            if (!ValidateValues())
                return;
            DialogResult = DialogResult.OK;
        }

        private bool ValidateValues()
        {
            int address;

            // The blank check comes first, so empty input gets ValueRequired rather than
            // InvalidNumber.
            if (string.IsNullOrWhiteSpace(_addressTextBox.Text))
            {
                MessageBox.Show(Resources.ValueRequired, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _addressTextBox.Focus();
                return false;
            }
            if (!int.TryParse(_addressTextBox.Text, out address))
            {
                MessageBox.Show(Resources.InvalidNumber, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _addressTextBox.Focus();
                return false;
            }
            // Zero is accepted; only negative addresses are refused.
            if (address < 0)
            {
                MessageBox.Show(Resources.InvalidNumber, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _addressTextBox.Focus();
                return false;
            }
            Address = address;
            if (string.IsNullOrWhiteSpace(_sizeTextBox.Text))
            {
                MessageBox.Show(Resources.ValueRequired, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _sizeTextBox.Focus();
                return false;
            }
            // Size has no range check; zero or a negative value makes the register loop below test
            // nothing.
            if (!int.TryParse(_sizeTextBox.Text, out int size))
            {
                MessageBox.Show(Resources.InvalidNumber, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _sizeTextBox.Focus();
                return false;
            }
            Size = size;
            int row = address;
            // Every register from the address through address + Size - 1 must be free. For
            // example, address 10 with Size 3 tests rows 10, 11 and 12.
            while (row < address + Size)
            {
                // Any tag whose TagId equals a row in the range blocks the edit; focus is left
                // where it is.
                if (tags.Where(tag => tag.TagId == row).Count() > 0)
                {
                    MessageBox.Show($"Register for tag on row {row} is used by another tag.", MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                row++;
            }
            if (_nameTextBox.Text.Trim().Length > MaxNameLength)
            {
                MessageBox.Show(string.Format(Resources.NameTooLong, MaxNameLength), MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _nameTextBox.Focus();
                return false;
            }
            Name = _nameTextBox.Text;
            // The DropDownList style limits the choice to the enum values bound in the Shown
            // handler, so the cast matches one of them.
            DataType = (TagDataType)_dataType.SelectedItem;
            // Index has no blank check, so an empty box reports InvalidNumber.
            if (!int.TryParse(_indexTextBox.Text, out int index))
            {
                MessageBox.Show(Resources.InvalidNumber, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _indexTextBox.Focus();
                return false;
            }
            Index = index;
            if (string.IsNullOrWhiteSpace(_commentTextBox.Text))
            {
                MessageBox.Show(Resources.CommentRequired, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _commentTextBox.Focus();
                return false;
            }
            Comment = _commentTextBox.Text;
            // Any exception from Substring, Convert or int.Parse below lands in the catch and
            // reports InvalidComment.
            try
            {
                // The blank check above guarantees at least one character here, so Length - 1 is
                // never negative.
                string suffix = Comment.Substring(Comment.Length - 1, 1).ToUpper();
                if (DataType != TagDataType.Boolean)
                {
                    // The converted value is discarded; only whether the text converts matters.
                    // For example, "12x" with neither suffix throws in the base-10 branch.
                    if (suffix == HexSuffix)
                        Convert.ToInt32(Comment.Substring(0, Comment.Length - 1), 16);
                    else if (suffix == OctalSuffix)
                        Convert.ToInt32(Comment.Substring(0, Comment.Length - 1), 8);
                    else
                        Convert.ToInt32(Comment.Substring(0, Comment.Length), 10);
                }
                else
                {
                    // A Boolean comment may not end in either suffix.
                    if (suffix == HexSuffix)
                        return false;
                    if (suffix == OctalSuffix)
                        return false;
                    // With exactly one slash, the digits after it (NumberStyles.None allows no
                    // sign or spaces) are reformatted with BitFormat and appended to the part
                    // before it. Text with more slashes is left as is.
                    string[] parts = Comment.Split(new char[] { '/' });
                    if (parts.Length == 2)
                    {
                        int bit = int.Parse(parts[1], NumberStyles.None);
                        Comment = parts[0] + bit.ToString(BitFormat);
                    }
                    // The bit number comes from the last two characters, or from the whole text
                    // when it is one character. For example, "1012" gives 12, "1016" gives 16, and
                    // "5" parses "5".
                    int start = Comment.Length - 2;
                    int bitNumber;
                    if (start >= 0)
                        bitNumber = int.Parse(Comment.Substring(start, 2));
                    else
                        bitNumber = int.Parse(Comment);
                    // Only bits 0 through 15 are accepted, so "1016" fails here, and so does a
                    // trailing "-1".
                    if (bitNumber < 0 || bitNumber > 15)
                    {
                        MessageBox.Show(Resources.BitOutOfRange, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        _commentTextBox.Focus();
                        return false;
                    }
                }
            }
            catch
            {
                MessageBox.Show(Resources.InvalidComment, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _commentTextBox.Focus();
                return false;
            }
            // This is reached only after every field has passed and been copied to its property.
            return true;
        }

        /// <summary>
        /// The Cancel button closes the dialog through the DialogResult it is given in
        /// InitializeComponent.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases the container's components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions the controls, wires the OK and Cancel Click handlers and the Shown
        /// handler, and sets the fixed dialog style.
        /// </summary>
        private void InitializeComponent()
        {
            this._label1 = new System.Windows.Forms.Label();
            this._addressTextBox = new System.Windows.Forms.TextBox();
            this._label2 = new System.Windows.Forms.Label();
            this._sizeTextBox = new System.Windows.Forms.TextBox();
            this._label3 = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._dataType = new System.Windows.Forms.ComboBox();
            this._indexTextBox = new System.Windows.Forms.TextBox();
            this._label6 = new System.Windows.Forms.Label();
            this._label4 = new System.Windows.Forms.Label();
            this._commentTextBox = new System.Windows.Forms.TextBox();
            this._label5 = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._sizeGroupBox = new System.Windows.Forms.GroupBox();
            this._groupBox.SuspendLayout();
            this._sizeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label1
            // 
            this._label1.AutoSize = true;
            this._label1.Location = new System.Drawing.Point(24, 29);
            this._label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(110, 16);
            this._label1.TabIndex = 0;
            this._label1.Text = "Address Column:";
            // 
            // _addressTextBox
            // 
            this._addressTextBox.Location = new System.Drawing.Point(135, 26);
            this._addressTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._addressTextBox.Name = "_addressTextBox";
            this._addressTextBox.Size = new System.Drawing.Size(200, 23);
            this._addressTextBox.TabIndex = 0;
            // 
            // _label2
            // 
            this._label2.AutoSize = true;
            this._label2.Location = new System.Drawing.Point(24, 19);
            this._label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(125, 16);
            this._label2.TabIndex = 2;
            this._label2.Text = "Text Column Start:";
            // 
            // _sizeTextBox
            // 
            this._sizeTextBox.Location = new System.Drawing.Point(135, 16);
            this._sizeTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._sizeTextBox.Name = "_sizeTextBox";
            this._sizeTextBox.Size = new System.Drawing.Size(80, 23);
            this._sizeTextBox.TabIndex = 0;
            // 
            // _label3
            // 
            this._label3.AutoSize = true;
            this._label3.Location = new System.Drawing.Point(24, 64);
            this._label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(148, 16);
            this._label3.TabIndex = 4;
            this._label3.Text = "Tag Text Header Cell:";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Location = new System.Drawing.Point(135, 61);
            this._nameTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new System.Drawing.Size(200, 23);
            this._nameTextBox.TabIndex = 1;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._label6);
            this._groupBox.Controls.Add(this._label4);
            this._groupBox.Controls.Add(this._commentTextBox);
            this._groupBox.Controls.Add(this._label5);
            this._groupBox.Controls.Add(this._label1);
            this._groupBox.Controls.Add(this._nameTextBox);
            this._groupBox.Controls.Add(this._addressTextBox);
            this._groupBox.Controls.Add(this._dataType);
            this._groupBox.Controls.Add(this._indexTextBox);
            this._groupBox.Controls.Add(this._label3);
            this._groupBox.Location = new System.Drawing.Point(13, 4);
            this._groupBox.Margin = new System.Windows.Forms.Padding(4);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Padding = new System.Windows.Forms.Padding(4);
            this._groupBox.Size = new System.Drawing.Size(355, 210);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Register";
            // 
            // _dataType
            // 
            this._dataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._dataType.FormattingEnabled = true;
            this._dataType.Location = new System.Drawing.Point(135, 131);
            this._dataType.Name = "_dataType";
            this._dataType.Size = new System.Drawing.Size(200, 24);
            this._dataType.TabIndex = 3;
            // 
            // _indexTextBox
            // 
            this._indexTextBox.Location = new System.Drawing.Point(135, 166);
            this._indexTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._indexTextBox.Name = "_indexTextBox";
            this._indexTextBox.Size = new System.Drawing.Size(80, 23);
            this._indexTextBox.TabIndex = 4;
            // 
            // _label6
            // 
            this._label6.AutoSize = true;
            this._label6.Location = new System.Drawing.Point(24, 134);
            this._label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(94, 16);
            this._label6.TabIndex = 14;
            this._label6.Text = "Data Type";
            // 
            // _label4
            // 
            this._label4.AutoSize = true;
            this._label4.Location = new System.Drawing.Point(24, 169);
            this._label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(94, 16);
            this._label4.TabIndex = 9;
            this._label4.Text = "Trigger Rows:";
            // 
            // _commentTextBox
            // 
            this._commentTextBox.Location = new System.Drawing.Point(135, 96);
            this._commentTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._commentTextBox.Name = "_commentTextBox";
            this._commentTextBox.Size = new System.Drawing.Size(200, 23);
            this._commentTextBox.TabIndex = 2;
            // 
            // _label5
            // 
            this._label5.AutoSize = true;
            this._label5.Location = new System.Drawing.Point(24, 99);
            this._label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(181, 16);
            this._label5.TabIndex = 13;
            this._label5.Text = "PLC Alarm Control Column:";
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(176, 279);
            this._okButton.Margin = new System.Windows.Forms.Padding(4);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(94, 29);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(274, 279);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(94, 29);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // _sizeGroupBox
            // 
            this._sizeGroupBox.Controls.Add(this._sizeTextBox);
            this._sizeGroupBox.Controls.Add(this._label2);
            this._sizeGroupBox.Location = new System.Drawing.Point(13, 220);
            this._sizeGroupBox.Name = "_sizeGroupBox";
            this._sizeGroupBox.Size = new System.Drawing.Size(355, 48);
            this._sizeGroupBox.TabIndex = 1;
            this._sizeGroupBox.TabStop = false;
            // 
            // TagEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 320);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._sizeGroupBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "TagEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tag Index";
            this.Shown += new System.EventHandler(this.TagEditorForm_Shown);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this._sizeGroupBox.ResumeLayout(false);
            this._sizeGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
