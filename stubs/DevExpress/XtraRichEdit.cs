// Stand-in for the DevExpress WinForms controls (DevExpress.XtraRichEdit), built on plain System.Windows.Forms.
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple }

    public enum DocumentCapability { Default, Disabled }

    public class RichEditAppearance
    {
        public AppearanceObject Text { get; } = new AppearanceObject();
    }

    public class RichEditBehaviorOptions
    {
        public DocumentCapability CreateNew { get; set; }
        public DocumentCapability Cut { get; set; }
        public DocumentCapability Drag { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability Open { get; set; }
        public DocumentCapability Paste { get; set; }
        public DocumentCapability Printing { get; set; }
        public DocumentCapability Save { get; set; }
        public DocumentCapability SaveAs { get; set; }
        public DocumentCapability ShowPopupMenu { get; set; }
    }

    public class RichEditControlOptions
    {
        public RichEditBehaviorOptions Behavior { get; } = new RichEditBehaviorOptions();
    }

    /// <summary>A rich text box that loads RTF or plain text files; the Cut, Paste and Drop capabilities are honoured.</summary>
    public class RichEditControl : RichTextBox
    {
        public RichEditControl()
        {
            Appearance.Text.Changed += (s, e) => { if (Appearance.Text.Options.UseFont && Appearance.Text.Font != null) Font = Appearance.Text.Font; };
        }

        public RichEditViewType ActiveViewType { get; set; }
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public bool ShowCaretInReadOnly { get; set; } = true;

        public void LoadDocument(string fileName)
        {
            string text = File.ReadAllText(fileName);
            if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
                Rtf = text;
            else
                Text = text;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == (Keys.Control | Keys.X) || keyData == (Keys.Shift | Keys.Delete)) && Options.Behavior.Cut == DocumentCapability.Disabled)
                return true;
            if ((keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && Options.Behavior.Paste == DocumentCapability.Disabled)
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (Options.Behavior.Drop == DocumentCapability.Disabled) e.Effect = DragDropEffects.None;
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    internal static class NamespaceAnchor
    {
    }
}
