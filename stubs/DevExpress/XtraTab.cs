// Stand-in for the DevExpress WinForms controls (DevExpress.XtraTab), built on plain System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader }

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page, int pageIndex, TabControlAction action)
        {
            Page = page;
        }

        public XtraTabPage Page { get; }
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
    }

    /// <summary>One page: a panel that holds controls and is shown while its header is selected.</summary>
    public class XtraTabPage : Panel
    {
        private DefaultBoolean showCloseButton = DefaultBoolean.Default;

        public XtraTabPage()
        {
            Dock = DockStyle.Fill;
            Visible = false;
        }

        public string Tooltip { get; set; }

        public DefaultBoolean ShowCloseButton
        {
            get { return showCloseButton; }
            set { showCloseButton = value; Parent?.Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.Invalidate();
        }
    }

    public class XtraTabPageCollection : IEnumerable
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return pages[index]; } }
        public int IndexOf(XtraTabPage page) { return pages.IndexOf(page); }
        public IEnumerator GetEnumerator() { return pages.GetEnumerator(); }

        public XtraTabPage Add(string text)
        {
            var page = new XtraTabPage { Text = text };
            pages.Add(page);
            owner.PageAdded(page);
            return page;
        }

        public void Remove(XtraTabPage page)
        {
            int index = pages.IndexOf(page);
            if (index < 0) return;
            pages.RemoveAt(index);
            owner.PageRemoved(page, index);
        }
    }

    /// <summary>
    /// Page headers drawn in a strip along the top; the selected page fills the rest. A header may carry a close
    /// glyph, whose click raises CloseButtonClick; a click elsewhere on a header selects that page.
    /// </summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private const int Gap = 2, GlyphSize = 12;
        private readonly ToolTip toolTip = new ToolTip();
        private XtraTabPage selected;
        private XtraTabPage hoverPage;
        private ClosePageButtonShowMode closeMode;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            LookAndFeel.Changed += (s, e) => Invalidate();
        }

        public event EventHandler CloseButtonClick;
        public event TabPageEventHandler Selected;

        public XtraTabPageCollection TabPages { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public ClosePageButtonShowMode ClosePageButtonShowMode
        {
            get { return closeMode; }
            set { closeMode = value; Invalidate(); }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set
            {
                if (value == selected || (value != null && TabPages.IndexOf(value) < 0)) return;
                if (selected != null) selected.Visible = false;
                selected = value;
                if (selected != null) selected.Visible = true;
                Invalidate();
                if (selected != null)
                    Selected?.Invoke(this, new TabPageEventArgs(selected, TabPages.IndexOf(selected), TabControlAction.Selected));
            }
        }

        public int SelectedTabPageIndex
        {
            get { return selected == null ? -1 : TabPages.IndexOf(selected); }
            set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; }
        }

        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(true); }

        private int HeaderHeight { get { return Font.Height + 10; } }

        /// <summary>The pages fill the area under the header strip.</summary>
        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(1, HeaderHeight, Math.Max(0, Width - 2), Math.Max(0, Height - HeaderHeight - 1)); }
        }

        internal void PageAdded(XtraTabPage page)
        {
            page.Visible = false;
            Controls.Add(page);
            if (selected == null) SelectedTabPage = page;
            Invalidate();
        }

        internal void PageRemoved(XtraTabPage page, int index)
        {
            Controls.Remove(page);
            if (page == selected)
            {
                selected = null;
                if (TabPages.Count > 0) SelectedTabPage = TabPages[Math.Min(index, TabPages.Count - 1)];
            }
            Invalidate();
        }

        private bool HasCloseGlyph(XtraTabPage page)
        {
            return closeMode == ClosePageButtonShowMode.InActiveTabPageHeader && page == selected && page.ShowCloseButton != DefaultBoolean.False;
        }

        private Rectangle HeaderBounds(int index)
        {
            int x = Gap, width = 0;
            for (int i = 0; i <= index; i++)
            {
                x += width + (i > 0 ? Gap : 0);
                XtraTabPage page = TabPages[i];
                width = TextRenderer.MeasureText(page.Text ?? string.Empty, Font).Width + 12 + (HasCloseGlyph(page) ? GlyphSize + 6 : 0);
            }
            return new Rectangle(x, 2, width, HeaderHeight - 2);
        }

        private static Rectangle GlyphBounds(Rectangle header)
        {
            return new Rectangle(header.Right - GlyphSize - 6, header.Top + (header.Height - GlyphSize) / 2, GlyphSize, GlyphSize);
        }

        private int HitPage(Point point)
        {
            for (int i = 0; i < TabPages.Count; i++)
                if (HeaderBounds(i).Contains(point)) return i;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (Appearance.Options.UseBackColor)
                using (var brush = new SolidBrush(Appearance.BackColor)) g.FillRectangle(brush, 0, 0, Width, HeaderHeight);
            Color headerColor = AppearancePage.Header.Options.UseBackColor ? AppearancePage.Header.BackColor : SystemColors.Control;
            for (int i = 0; i < TabPages.Count; i++)
            {
                XtraTabPage page = TabPages[i];
                Rectangle r = HeaderBounds(i);
                using (var brush = new SolidBrush(page == selected ? SystemColors.Window : headerColor)) g.FillRectangle(brush, r);
                if (LookAndFeel.Style == LookAndFeelStyle.Flat) g.DrawRectangle(SystemPens.ControlDark, r);
                else ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
                TextRenderer.DrawText(g, page.Text, Font, new Rectangle(r.X + 6, r.Y, r.Width - 6, r.Height), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                if (HasCloseGlyph(page))
                {
                    Rectangle b = GlyphBounds(r);
                    using (var pen = new Pen(ForeColor, 2))
                    {
                        g.DrawLine(pen, b.Left + 2, b.Top + 2, b.Right - 2, b.Bottom - 2);
                        g.DrawLine(pen, b.Left + 2, b.Bottom - 2, b.Right - 2, b.Top + 2);
                    }
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, 0, HeaderHeight - 1, Width - 1, Height - HeaderHeight);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = HitPage(e.Location);
            if (index < 0 || e.Button != MouseButtons.Left) return;
            XtraTabPage page = TabPages[index];
            if (HasCloseGlyph(page) && GlyphBounds(HeaderBounds(index)).Contains(e.Location))
                CloseButtonClick?.Invoke(this, new ClosePageButtonEventArgs(page));
            else
                SelectedTabPage = page;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = HitPage(e.Location);
            XtraTabPage page = index < 0 ? null : TabPages[index];
            if (page == hoverPage) return;
            hoverPage = page;
            toolTip.SetToolTip(this, page?.Tooltip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(XtraTabPage page) { Page = page; }

        public XtraTabPage Page { get; }
    }
}
