// Stand-in for the DevExpress WinForms controls (DevExpress.Utils, LookAndFeel, Data), built on plain System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near }

    public enum EditorShowMode { Default, MouseDownFocused = 4 }

    /// <summary>Colours, font and text options of one visual element; setting a value also sets its Use flag.</summary>
    public class AppearanceObject
    {
        private Color backColor;
        private Font font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        internal event EventHandler Changed;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Options.UseBackColor = true; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; Options.UseFont = true; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public void Reset()
        {
            backColor = Color.Empty;
            font = null;
            Options.UseBackColor = Options.UseFont = false;
            TextOptions.HAlignment = HorzAlignment.Default;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Named images, kept in the order they were added.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Images Images { get; } = new Images();

        // Images are added one by one, so there is nothing to defer while the designer code runs.
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class Images
    {
        private readonly Dictionary<string, Image> map = new Dictionary<string, Image>();
        private readonly List<string> keys = new List<string>();
        public IList<string> Keys { get { return keys.AsReadOnly(); } }
        public Image this[string key] { get { Image image; return key != null && map.TryGetValue(key, out image) ? image : null; } }

        internal void Add(string key, Image image)
        {
            if (!map.ContainsKey(key)) keys.Add(key);
            map[key] = image;
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Skin = 4 }

    public class UserLookAndFeel
    {
        internal event EventHandler Changed;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        public LookAndFeelStyle Style { get { return style; } set { style = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound }
}
