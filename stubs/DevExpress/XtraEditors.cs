// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors, .Repository, .Controls), built on plain System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleRight }

    internal static class ToolTips
    {
        internal static readonly ToolTip Shared = new ToolTip();
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (s, e) => { if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font; };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class XtraUserControl : UserControl
    {
    }

    public class SimpleButton : Button
    {
        private string toolTip;
        private ImageLocation imageLocation;

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTips.Shared.SetToolTip(this, value); }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                TextImageRelation = value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>A push button that stays down while Checked; each click toggles it.</summary>
    public class CheckButton : CheckBox
    {
        private string toolTip;

        public CheckButton()
        {
            Appearance = System.Windows.Forms.Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; ToolTips.Shared.SetToolTip(this, value); }
        }
    }

    /// <summary>The panel a popup editor drops down; OwnerEdit is the editor that has it open.</summary>
    public class PopupContainerControl : Panel
    {
        public PopupContainerControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public PopupContainerEdit OwnerEdit { get; internal set; }
    }

    /// <summary>
    /// The in-place editor of a RepositoryItemPopupContainerEdit: shows the display text and drops the popup control
    /// down in a borderless window under itself. ClosePopup accepts (QueryResultValue, then QueryDisplayText), CancelPopup
    /// and a click outside the popup discard.
    /// </summary>
    public class PopupContainerEdit : TextBox
    {
        private Form host;

        internal PopupContainerEdit(RepositoryItemPopupContainerEdit properties, object value)
        {
            Properties = properties;
            EditValue = value;
            ReadOnly = true;
            Text = properties.GetDisplayText(this, value);
        }

        internal event Action<bool> PopupClosed;
        internal RepositoryItemPopupContainerEdit Properties { get; }
        internal object EditValue { get; private set; }

        internal void ShowPopup()
        {
            PopupContainerControl popup = Properties.PopupControl;
            if (popup == null || host != null) return;
            popup.OwnerEdit = this;
            host = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
            host.ClientSize = popup.Size;
            host.Location = PointToScreen(new Point(0, Height));
            popup.Location = Point.Empty;
            host.Controls.Add(popup);
            host.Deactivate += (s, e) => Finish(false);
            host.Show(FindForm());
            Properties.RaisePopup(this);
        }

        public void ClosePopup()
        {
            if (host == null) return;
            var result = new QueryResultValueEventArgs(EditValue);
            Properties.RaiseQueryResultValue(this, result);
            EditValue = result.Value;
            Text = Properties.GetDisplayText(this, EditValue);
            Finish(true);
        }

        public void CancelPopup()
        {
            Finish(false);
        }

        private void Finish(bool accepted)
        {
            Form form = host;
            if (form == null) return;
            host = null;
            form.Controls.Remove(Properties.PopupControl);
            form.Close();
            form.Dispose();
            PopupClosed?.Invoke(accepted);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CancelPopup();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings a grid cell is edited with; the grid creates the in-place editor from it.</summary>
    public abstract class RepositoryItem : Component
    {
        internal abstract Control CreateEditor(object value);
        internal abstract object GetEditValue(Control editor, object oldValue);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public event ConvertEditValueEventHandler ParseEditValue;

        /// <summary>The typed text becomes the edit value unless a ParseEditValue handler supplies one and sets Handled.</summary>
        internal object Parse(object sender, object text)
        {
            var e = new ConvertEditValueEventArgs(text);
            ParseEditValue?.Invoke(sender, e);
            return e.Handled ? e.Value : text;
        }

        internal override Control CreateEditor(object value)
        {
            return new TextBox { Text = Convert.ToString(value) };
        }

        internal override object GetEditValue(Control editor, object oldValue)
        {
            return Parse(editor, editor.Text);
        }
    }

    public class ComboBoxItemCollection : List<object>
    {
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public string NullText { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public bool AutoComplete { get; set; } = true;

        internal override Control CreateEditor(object value)
        {
            bool listOnly = TextEditStyle == TextEditStyles.DisableTextEditor;
            var combo = new ComboBox { DropDownStyle = listOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
            combo.Items.AddRange(Items.ToArray());
            if (!listOnly && AutoComplete)
            {
                combo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                combo.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
            int index = value == null ? -1 : Items.FindIndex(item => Equals(item, value) || Equals(Convert.ToString(item), Convert.ToString(value)));
            if (index >= 0) combo.SelectedIndex = index;
            else if (!listOnly) combo.Text = Convert.ToString(value);
            return combo;
        }

        internal override object GetEditValue(Control editor, object oldValue)
        {
            var combo = (ComboBox)editor;
            if (TextEditStyle == TextEditStyles.DisableTextEditor)
                return combo.SelectedIndex < 0 ? oldValue : Parse(editor, combo.SelectedItem);
            return Parse(editor, combo.Text);
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemTextEdit
    {
        public PopupContainerControl PopupControl { get; set; }
        public event EventHandler Popup;
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;

        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseQueryResultValue(object sender, QueryResultValueEventArgs e) { QueryResultValue?.Invoke(sender, e); }

        internal string GetDisplayText(object sender, object value)
        {
            var e = new QueryDisplayTextEventArgs(Convert.ToString(value));
            QueryDisplayText?.Invoke(sender, e);
            return e.DisplayText;
        }

        internal override Control CreateEditor(object value)
        {
            return new PopupContainerEdit(this, value);
        }

        internal override object GetEditValue(Control editor, object oldValue)
        {
            return ((PopupContainerEdit)editor).EditValue;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
    public delegate void QueryDisplayTextEventHandler(object sender, QueryDisplayTextEventArgs e);
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public class QueryDisplayTextEventArgs : EventArgs
    {
        public QueryDisplayTextEventArgs(string displayText) { DisplayText = displayText; }
        public string DisplayText { get; set; }
    }

    public class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
}
