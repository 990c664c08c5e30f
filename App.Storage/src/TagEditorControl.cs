/*
 * Hosts a tag editor built from two DevExpress grids. The main grid shows the tags of a
 * TagRepository through bindingSource, and the log grid shows a BindingList of LogData through
 * logBindingSource. ResetControls is the setup sequence, and InitializeComponent must come first
 * because every later step uses the designer-created fields. Create hides the editing buttons and
 * turns off grid editing to give a view-only instance. SetFilter, LoadTags and RefreshTags each
 * build a new TagRepository and rebind it, so a repository obtained earlier through TagContext no
 * longer matches the grid. ReleaseResources stops any running sessions and disposes the editors
 * that ConfigureEditorsAndColumns creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using NorneZo.Data;

namespace App.Storage
{

    internal partial class TagEditorControl : DevExpress.XtraEditors.XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Created fresh by ConfigureLogGrid and exposed to the log grid only through
        /// logBindingSource.
        /// </summary>
        private BindingList<LogData> logEntries;
        /// <summary>
        /// Replaced outright, never mutated in place, by SetFilter, LoadTags and RefreshTags.
        /// </summary>
        private TagRepository tagSource;
        private TagSession tagSession;
        private TagSession2 plcSession;
        private ScriptRunner scriptRunner;
        private bool ignoreToggle;
        /// <summary>
        /// These four flags are combined by HasPendingChanges.
        /// </summary>
        private bool isBusy;
        private bool isReadOnly;
        private bool isBatchMode;
        private bool isScriptRunning;
        private RepositoryItemTextEdit textEditRepository;
        private RepositoryItemPopupContainerEdit popupEditRepository;
        private PopupContainerControl popupContainer;
        private TagSelector popupDocker;
        /// <summary>
        /// Backing field for Mode; only this class can change it, and Create sets it to View.
        /// </summary>
        private EditMode mode;
        /// <summary>
        /// Stored separately from the search box; SearchText never reads or writes searchBox.
        /// </summary>
        private string searchText;
        private IContainer components;
        private GridControl gridControl;
        private GridView gridView;
        private GridColumn ColumnTagId;
        private GridColumn ColumnLiveValue;
        private GridColumn ColumnDevice;
        private GridColumn ColumnAddress;
        private GridColumn ColumnDataType;
        private GridColumn ColumnNumberOfArray;
        private GridColumn ColumnComment;
        private GridColumn ColumnMonitor;
        private GridColumn ColumnNotify;
        private GridColumn ColumnTagName;
        private CheckButton scriptButton;
        private CheckButton revertButton;
        private CheckButton actionButton;
        private SimpleButton addButton;
        private SimpleButton ButtonAddTag;
        private SimpleButton ButtonRemoveTag;
        private GridColumn ColumnDisplayFormat;
        private GridView detailView;
        private SimpleButton moveUpButton;
        private SimpleButton moveDownButton;
        private ContextMenuStrip gridMenu;
        private ToolStripMenuItem MenuExport;
        private ToolStripMenuItem MenuImport;
        private Timer refreshTimer;
        private GridControl logGrid;
        private GridView logView;
        private GridColumn logTimeColumn;
        private GridColumn logMessageColumn;
        private BindingSource logBindingSource;
        private ToolStripMenuItem MenuCopy;
        private SimpleButton clearButton;
        private ToolStripMenuItem MenuPaste;
        private ToolStripMenuItem MenuDelete;
        private ImageCollection imageCollection;
        private ImageList imageList;
        private Label statusLabel;
        private TextBox searchBox;
        private CheckButton applyButton;
        private SimpleButton refreshButton;
        private SplitContainer splitter;
        private BindingSource bindingSource;
        private ToolStripMenuItem MenuSelectAll;
        private ToolStripMenuItem MenuProperties;
        private ToolStripMenuItem MenuRefresh;
        private ContextMenuStrip logMenu;
        private ToolStripMenuItem copyLogMenuItem;
        private ToolStripMenuItem selectAllMenuItem;
        private ToolStripMenuItem exportLogMenuItem;
        private GridColumn ColumnLiveStatus;

        #region Public Properties

        public EditMode Mode
        {
            get
            {
                return this.mode;
            }
            private set
            {
                this.mode = value;
            }
        }

        public TagRepository TagContext
        {
            get
            {
                return this.tagSource;
            }
        }

        public TagSession2 Presenter
        {
            get
            {
                return this.plcSession;
            }
        }

        /// <summary>
        /// True only when all four flags are false; if isBusy alone is true, the result is false.
        /// </summary>
        public bool HasPendingChanges
        {
            get
            {
                return !this.isBusy && !this.isReadOnly && !this.isBatchMode && !this.isScriptRunning;
            }
        }

        /// <summary>
        /// Reads and writes the TextBox directly, unlike SearchText, which only holds a string.
        /// </summary>
        public string SearchBoxText
        {
            get
            {
                return this.searchBox.Text;
            }
            set
            {
                this.searchBox.Text = value;
            }
        }

        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                this.searchText = value;
            }
        }
        #endregion

        /// <summary>
        /// Factory for a read-only viewer: it sets Mode to View, hides every add, remove, move,
        /// revert, action, clear, script and search control, and leaves refresh and apply
        /// available.
        /// </summary>
        public static TagEditorControl Create()
        {
            TagEditorControl control = new TagEditorControl();
            control.Mode = EditMode.View;
            control.ButtonRemoveTag.Visible = false;
            control.ButtonAddTag.Visible = false;
            control.addButton.Visible = false;
            control.revertButton.Visible = false;
            control.actionButton.Visible = false;
            control.clearButton.Visible = false;
            control.moveUpButton.Visible = false;
            control.moveDownButton.Visible = false;
            control.scriptButton.Visible = false;
            control.searchBox.Visible = false;
            control.gridView.OptionsBehavior.Editable = false;
            // Moves the refresh button into the left position of the hidden add-tag button so no
            // empty gap is left.
            control.refreshButton.Left = control.ButtonAddTag.Left;
            control.applyButton.Visible = true;
            control.DoubleBuffered = true;
            return control;
        }

        /// <summary>
        /// Has an event-handler signature. The two sessions are checked for null because they may
        /// never have been started. The two editors are disposed without a check, so
        /// ConfigureEditorsAndColumns must have run first.
        /// </summary>
        private void ReleaseResources(object sender, EventArgs e)
        {
            if (this.tagSession != null)
            {
                this.tagSession.Stop();
            }
            if (this.scriptRunner != null)
            {
                this.scriptRunner.Stop();
            }
            this.textEditRepository.Dispose();
            this.popupContainer.Dispose();
        }

        /// <summary>
        /// The order matters: InitializeComponent creates the fields, images must exist before
        /// menus use the image list, and the columns are set up before the log grid is bound.
        /// </summary>
        private void ResetControls()
        {
            this.InitializeComponent();
            this.LoadImageList();
            this.ApplyMenuText();
            this.ConfigureEditorsAndColumns();
            this.ConfigureLogGrid();
        }

        /// <summary>
        /// Clears the list first so that a repeated call does not add the same keys twice, then
        /// copies each keyed image from imageCollection so the context menus can show it.
        /// </summary>
        private void LoadImageList()
        {
            this.imageList.Images.Clear();
            foreach (string key in this.imageCollection.Images.Keys)
            {
                this.imageList.Images.Add(key, this.imageCollection.Images[key]);
            }
        }

        /// <summary>
        /// Attaches the shared image list to both context menus and sets the menu captions from
        /// ConstantsHelper string ids.
        /// </summary>
        private void ApplyMenuText()
        {
            this.gridMenu.ImageList = this.imageList;
            this.MenuCopy.Text = ConstantsHelper.GetString(1513);
            this.MenuDelete.Text = ConstantsHelper.GetString(1550);
            this.MenuPaste.Text = ConstantsHelper.GetString(1462);
            this.MenuImport.Text = ConstantsHelper.GetString(1434);
            this.MenuExport.Text = ConstantsHelper.GetString(1557);
            this.MenuRefresh.Text = ConstantsHelper.GetString(1440);
            this.MenuSelectAll.Text = ConstantsHelper.GetString(1496);
            this.MenuProperties.Text = ConstantsHelper.GetString(1534);
            this.logMenu.ImageList = this.imageList;
            this.selectAllMenuItem.Text = ConstantsHelper.GetString(1570);
            this.copyLogMenuItem.Text = ConstantsHelper.GetString(1496);
        }

        private void ConfigureEditorsAndColumns()
        {
            // One handler serves both the display-format combo column and the text editor's
            // ParseEditValue event, so the two share its state.
            ComboColumnHandler handler = new ComboColumnHandler();
            handler.Owner = this;
            RepositoryItemComboBox combo = new RepositoryItemComboBox();
            combo.NullText = ConstantsHelper.GetString(1608);
            // With the text editor disabled, users can only pick one of the listed format labels
            // and cannot type free text.
            combo.TextEditStyle = TextEditStyles.DisableTextEditor;
            combo.AutoComplete = false;
            handler.ComboEditor = combo;
            handler.ComboEditor.Items.AddRange(TagData.GetFormatLabels());

            // Each Apply call hands one column to a configuration delegate; the live value and
            // live status columns get the unbound-type setup.
            ConversionExtensions.Apply<GridColumn>(this.ColumnTagId, ColumnHandlers.Default.ApplyDefaultCaption);
            ConversionExtensions.Apply<GridColumn>(this.ColumnLiveValue, ColumnHandlers.Default.ApplyUnboundColumnType);
            ConversionExtensions.Apply<GridColumn>(this.ColumnDisplayFormat, handler.SetupComboColumn);
            ConversionExtensions.Apply<GridColumn>(this.ColumnLiveStatus, ColumnHandlers.Default.ApplyUnboundColumnTypeAlt);
            ConversionExtensions.Apply<GridColumn>(this.ColumnDevice, ColumnHandlers.Default.ApplyHeaderText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnAddress, ColumnHandlers.Default.ApplyToolTipText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnDataType, ColumnHandlers.Default.ApplyFilterText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnNumberOfArray, ColumnHandlers.Default.ApplySortText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnComment, ColumnHandlers.Default.ApplyGroupText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnMonitor, ColumnHandlers.Default.ApplyWidthText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnNotify, ColumnHandlers.Default.ApplyFormatText);
            ConversionExtensions.Apply<GridColumn>(this.ColumnTagName, ColumnHandlers.Default.ApplyEditText);

            // These editors are created here, not by the designer, and ReleaseResources disposes
            // them.
            this.textEditRepository = new RepositoryItemTextEdit();
            this.textEditRepository.ParseEditValue += handler.ConvertEditValue;
            this.popupEditRepository = new RepositoryItemPopupContainerEdit();
            this.popupContainer = new PopupContainerControl();
            // The selector receives the popup container and is then placed inside it, so it both
            // lives in and refers to the same container.
            this.popupDocker = new TagSelector(this.popupContainer);
            this.popupContainer.Controls.Add(this.popupDocker);
            this.popupEditRepository.PopupControl = this.popupContainer;
            // Opening the popup refreshes the selector, and the QueryResultValue and
            // QueryDisplayText handlers turn the selection into the cell's value and its displayed
            // text.
            this.popupEditRepository.Popup += this.OnRefreshTagEditor;
            this.popupEditRepository.QueryResultValue += this.OnQueryResultValue;
            this.popupEditRepository.QueryDisplayText += this.OnQueryDisplayText;
            // Sizes the popup to the selector's current size before docking it, so the popup opens
            // at that size and the filled selector then follows it.
            this.popupEditRepository.PopupControl.Size = this.popupDocker.Size;
            this.popupDocker.Dock = DockStyle.Fill;
        }

        private void ConfigureLogGrid()
        {
            // Each call creates a new list, so any entries in the previous one are dropped from
            // the grid.
            this.logEntries = new BindingList<LogData>();
            this.logView.OptionsBehavior.Editable = false;
            this.logView.OptionsView.ShowGroupPanel = false;
            // An indicator width of zero hides the row indicator column of the log view.
            this.logView.IndicatorWidth = 0;
            ConversionExtensions.Apply<GridColumn>(this.logTimeColumn, ColumnHandlers.Default.ApplyFixedStyle);
            ConversionExtensions.Apply<GridColumn>(this.logMessageColumn, ColumnHandlers.Default.ApplyAlignment);
            // Chain: logEntries to logBindingSource to logGrid, so entries added to the list show
            // up through the binding source.
            this.logBindingSource.DataSource = this.logEntries;
            this.logGrid.DataSource = this.logBindingSource;
        }

        /// <summary>
        /// Writes the filter into the shared ProjectConfig.Current object before building the
        /// repository, so the filter stays in place for later readers such as RefreshTags.
        /// </summary>
        public void SetFilter(string filter)
        {
            ProjectConfig config = ProjectConfig.Current;
            config.Filter = filter;
            this.tagSource = new TagRepository(config);
            this.bindingSource.DataSource = tagSource.Tags;
            this.gridControl.DataSource = this.bindingSource;
        }

        public void LoadTags(string path)
        {
            string error = null;
            // The error text comes back through the ref parameter; a null list is replaced with an
            // empty one so the repository is always built from a list.
            List<TagData> tags = TagRepository.ReadTags(path, ref error);
            if (tags == null)
            {
                tags = new List<TagData>();
            }
            // A non-empty error only triggers a warning, and loading continues with whatever tags
            // were read.
            if (error != null && error.Length > 0)
            {
                // The message is the product name, then a fixed string from ConstantsHelper, then
                // the error text.
                StringBuilder message = new StringBuilder(string.Concat(Application.ProductName, ConstantsHelper.GetString(3069)));
                message.Append(error);
                MessageBox.Show(message.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.tagSource = new TagRepository(tags);
            this.bindingSource.DataSource = tagSource.Tags;
            this.gridControl.DataSource = this.bindingSource;
        }

        /// <summary>
        /// Rebuilds the repository from ProjectConfig.Current, including any filter that SetFilter
        /// stored there earlier, and rebinds the grid the same way SetFilter does.
        /// </summary>
        public void RefreshTags()
        {
            ProjectConfig config = ProjectConfig.Current;
            this.tagSource = new TagRepository(config);
            this.bindingSource.DataSource = tagSource.Tags;
            this.gridControl.DataSource = this.bindingSource;
        }
    }
}
