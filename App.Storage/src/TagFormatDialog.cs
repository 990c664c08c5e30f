/*
 * Shows a tag value as formatted text and lets the user edit it and choose decimal or hexadecimal.
 * The constructor fills the text box and sets the radio buttons. When the dialog closes other than
 * by Cancel, the closing handler checks the text and either stores it in Tag or keeps the dialog
 * open with an error. Callers then read Tag and SelectedFormat.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NorneZo;
using NorneZo.Data;

namespace App.Storage
{
	internal class TagFormatDialog : Form
	{
		private object _value;
		private IContainer components;
		private Button _btnCancel;
		private Button _btnOK;
		private Label _lblValue;
		private TextBox _tbValue;
		private RadioButton _rbDecimal;
		private RadioButton _rbHexadecimal;

		public TagFormatDialog(object value, TagDataDisplayFormat format)
		{
			InitializeComponent();
			ConfigureValueText(value, format);
		}

		/// <summary>
		/// Hides Control.Tag; after an accepted close it holds the raw text string, not a parsed
		/// number.
		/// </summary>
		public new object Tag
		{
			get { return _value; }
			private set { _value = value; }
		}

		public TagDataDisplayFormat SelectedFormat
		{
			get { return _rbHexadecimal.Checked ? TagDataDisplayFormat.HexadecimalReadable : TagDataDisplayFormat.Decimal; }
		}

		private void ConfigureValueText(object value, TagDataDisplayFormat format)
		{
			_tbValue.Text = TagValueConverter.FormatTagValue(value, format);
			_rbHexadecimal.Checked = format == TagDataDisplayFormat.HexadecimalReadable;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void TagFormatDialog_Closing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.Cancel)
				return;

			this.Tag = _tbValue.Text;

			// Under NumberStyles.None the integer parses reject a sign, so "-5" passes only the
			// double parse; in hex mode "FF" parses as long 255.
			NumberStyles styles = _rbHexadecimal.Checked ? NumberStyles.AllowHexSpecifier : NumberStyles.None;
			long s64;
			ulong x64;
			double f64;
			if (long.TryParse(_tbValue.Text, styles, null, out s64))
				return;
			if (ulong.TryParse(_tbValue.Text, styles, null, out x64))
				return;
			if (Double.TryParse(_tbValue.Text, out f64))
				return;

			this.Tag = null;
			e.Cancel = true;
			MessageBox.Show(NorneZo.Properties.Resources.InvalidValue, MainForm.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_btnCancel = new Button();
			_btnOK = new Button();
			_lblValue = new Label();
			_tbValue = new TextBox();
			_rbDecimal = new RadioButton();
			_rbHexadecimal = new RadioButton();
			SuspendLayout();
			// 
			// _btnCancel
			// 
			_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.Location = new Point(ResourceTables.GetIntAt(54), ResourceTables.GetIntAt(8));
			_btnCancel.Margin = new Padding(4);
			_btnCancel.Name = ConstantsHelper.GetString(12575);
			_btnCancel.Size = new Size(ResourceTables.GetIntAt(55), ResourceTables.GetIntAt(56));
			_btnCancel.TabIndex = 4;
			_btnCancel.Text = ConstantsHelper.GetString(12608);
			_btnCancel.UseVisualStyleBackColor = true;
			_btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// _btnOK
			// 
			_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.Location = new Point(ResourceTables.GetIntAt(57), ResourceTables.GetIntAt(8));
			_btnOK.Margin = new Padding(4);
			_btnOK.Name = ConstantsHelper.GetString(12538);
			_btnOK.Size = new Size(ResourceTables.GetIntAt(55), ResourceTables.GetIntAt(56));
			_btnOK.TabIndex = 3;
			_btnOK.Text = ConstantsHelper.GetString(12557);
			_btnOK.UseVisualStyleBackColor = true;
			_btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// _lblValue
			// 
			_lblValue.AutoSize = true;
			_lblValue.Location = new Point(ResourceTables.GetIntAt(27), ResourceTables.GetIntAt(58));
			_lblValue.Name = ConstantsHelper.GetString(12581);
			_lblValue.Size = new Size(ResourceTables.GetIntAt(27), ResourceTables.GetIntAt(21));
			_lblValue.TabIndex = ResourceTables.GetIntAt(59);
			_lblValue.Text = ConstantsHelper.GetString(12578);
			// 
			// _tbValue
			// 
			_tbValue.Location = new Point(ResourceTables.GetIntAt(60), ResourceTables.GetIntAt(61));
			_tbValue.Name = ConstantsHelper.GetString(12621);
			_tbValue.Size = new Size(ResourceTables.GetIntAt(8), ResourceTables.GetIntAt(62));
			_tbValue.TabIndex = 0;
			// 
			// _rbDecimal
			// 
			_rbDecimal.AutoSize = true;
			_rbDecimal.Checked = true;
			_rbDecimal.Location = new Point(ResourceTables.GetIntAt(63), ResourceTables.GetIntAt(47));
			_rbDecimal.Name = ConstantsHelper.GetString(12663);
			_rbDecimal.Size = new Size(ResourceTables.GetIntAt(64), ResourceTables.GetIntAt(65));
			_rbDecimal.TabIndex = 1;
			_rbDecimal.TabStop = true;
			_rbDecimal.Text = ConstantsHelper.GetString(12562);
			_rbDecimal.UseVisualStyleBackColor = true;
			// 
			// _rbHexadecimal
			// 
			_rbHexadecimal.AutoSize = true;
			_rbHexadecimal.Location = new Point(ResourceTables.GetIntAt(66), ResourceTables.GetIntAt(47));
			_rbHexadecimal.Name = ConstantsHelper.GetString(12558);
			_rbHexadecimal.Size = new Size(ResourceTables.GetIntAt(64), ResourceTables.GetIntAt(65));
			_rbHexadecimal.TabIndex = 2;
			_rbHexadecimal.Text = ConstantsHelper.GetString(12668);
			_rbHexadecimal.UseVisualStyleBackColor = true;
			// 
			// TagFormatDialog
			// 
			AcceptButton = _btnOK;
			AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(1), ResourceTables.GetFloatAt(2));
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _btnCancel;
			ClientSize = new Size(ResourceTables.GetIntAt(67), ResourceTables.GetIntAt(68));
			ControlBox = false;
			Controls.Add(_rbHexadecimal);
			Controls.Add(_rbDecimal);
			Controls.Add(_tbValue);
			Controls.Add(_lblValue);
			Controls.Add(_btnCancel);
			Controls.Add(_btnOK);
			Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Margin = new Padding(4);
			Name = ConstantsHelper.GetString(12652);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = ConstantsHelper.GetString(12606);
			FormClosing += new FormClosingEventHandler(TagFormatDialog_Closing);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
