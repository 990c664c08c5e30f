using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using NorneZo.Data;

namespace App.Storage
{
    /// <summary>
    /// Edits the one field of a tag that a grid column shows. The value is written to the tag
    /// only on OK, and only when it converts to the field's type.
    /// </summary>
    internal class TagGridForm : Form
    {
        private readonly TagData tag;
        private readonly PropertyDescriptor property;
        private Label captionLabel;
        private ComboBox valueComboBox;
        private Button okButton;
        private Button cancelButton;

        public TagGridForm(TagData tag, GridColumn column)
        {
            InitializeComponent();
            this.tag = tag;
            this.property = TypeDescriptor.GetProperties(tag)[column.FieldName];
            captionLabel.Text = column.Caption;
            // Enum and bool fields offer their values; other fields are typed in.
            TypeConverter converter = property.Converter;
            if (converter.GetStandardValuesSupported() && converter.GetStandardValuesExclusive())
            {
                foreach (object value in converter.GetStandardValues())
                {
                    valueComboBox.Items.Add(converter.ConvertToString(value));
                }
                valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            valueComboBox.Text = converter.ConvertToString(property.GetValue(tag));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                property.SetValue(tag, property.Converter.ConvertFromString(valueComboBox.Text));
            }
            catch (Exception)
            {
                MessageBox.Show(NorneZo.Properties.Resources.InvalidValue, NorneZo.Properties.Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            captionLabel = new Label();
            valueComboBox = new ComboBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // captionLabel
            // 
            captionLabel.AutoSize = true;
            captionLabel.Location = new Point(12, 15);
            captionLabel.Name = "captionLabel";
            captionLabel.TabIndex = 0;
            // 
            // valueComboBox
            // 
            valueComboBox.Location = new Point(12, 36);
            valueComboBox.Name = "valueComboBox";
            valueComboBox.Size = new Size(260, 23);
            valueComboBox.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.Location = new Point(116, 72);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 25);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(197, 72);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 25);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            // 
            // TagGridForm
            // 
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(284, 109);
            Controls.Add(captionLabel);
            Controls.Add(valueComboBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TagGridForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Application.ProductName;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
