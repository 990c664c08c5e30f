/*
 * Shows a document file read-only in a rich-edit viewer, with editing, file and paste actions
 * disabled, plus a Close button.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;

namespace App.Storage
{
	internal class TextDocumentDialog : Form
	{
		private IContainer components;
		private Button _btnClose;
		private RichEditControl _rtbViewer;

		public TextDocumentDialog(string fileName)
		{
			InitializeComponent();
			try
			{
				// The path joins the executable's folder, a located directory and the name plus a
				// fixed suffix. A missing file leaves the viewer empty, and any exception shows a
				// fixed message instead.
				var completeFileName = Path.Combine(ExecutingLocation.GetPath(), DirectoryLocator.GetDirectory(), string.Concat(fileName, ConstantsHelper.GetString(12672)));
				if (File.Exists(completeFileName))
				{
					_rtbViewer.LoadDocument(completeFileName);
				}
			}
			catch
			{
				_rtbViewer.Text = ConstantsHelper.GetString(12702);
			}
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
			_btnClose = new Button();
			_rtbViewer = new RichEditControl();
			SuspendLayout();
			// 
			// _btnClose
			// 
			_btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnClose.DialogResult = DialogResult.Cancel;
			_btnClose.Location = new Point(ResourceTables.GetIntAt(70), ResourceTables.GetIntAt(71));
			_btnClose.Name = ConstantsHelper.GetString(12742);
			_btnClose.Size = new Size(ResourceTables.GetIntAt(72), ResourceTables.GetIntAt(73));
			_btnClose.TabIndex = 0;
			_btnClose.Text = ConstantsHelper.GetString(12744);
			_btnClose.UseVisualStyleBackColor = true;
			// 
			// _rtbViewer
			// 
			_rtbViewer.ActiveViewType = RichEditViewType.Simple;
			_rtbViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_rtbViewer.Appearance.Text.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(4), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
			_rtbViewer.Appearance.Text.Options.UseFont = true;
			_rtbViewer.Location = new Point(ResourceTables.GetIntAt(39), ResourceTables.GetIntAt(39));
			_rtbViewer.Name = ConstantsHelper.GetString(12709);
			_rtbViewer.Options.Behavior.CreateNew = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Cut = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Drag = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Drop = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Open = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Paste = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Printing = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.Save = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.SaveAs = DocumentCapability.Disabled;
			_rtbViewer.Options.Behavior.ShowPopupMenu = DocumentCapability.Disabled;
			_rtbViewer.ReadOnly = true;
			_rtbViewer.ShowCaretInReadOnly = false;
			_rtbViewer.Size = new Size(ResourceTables.GetIntAt(75), ResourceTables.GetIntAt(76));
			_rtbViewer.TabIndex = 1;
			// 
			// TextDocumentDialog
			// 
			AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3));
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(ResourceTables.GetIntAt(77), ResourceTables.GetIntAt(78));
			Controls.Add(_rtbViewer);
			Controls.Add(_btnClose);
			Name = ConstantsHelper.GetString(12762);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = ConstantsHelper.GetString(12725);
			ResumeLayout(false);
		}
	}
}
