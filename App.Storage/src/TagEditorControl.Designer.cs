using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace App.Storage
{
    internal partial class TagEditorControl : XtraUserControl, IGridContainer
    {
        public TagEditorControl()
        {
            // ResetControls runs InitializeComponent first, then the setup done in code.
            this.ResetControls();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl = new GridControl();
            this.bindingSource = new BindingSource(this.components);
            this.gridMenu = new ContextMenuStrip(this.components);
            this.MenuCopy = new ToolStripMenuItem();
            this.MenuSelectAll = new ToolStripMenuItem();
            this.MenuProperties = new ToolStripMenuItem();
            this.MenuPaste = new ToolStripMenuItem();
            this.MenuDelete = new ToolStripMenuItem();
            this.MenuExport = new ToolStripMenuItem();
            this.MenuImport = new ToolStripMenuItem();
            this.MenuRefresh = new ToolStripMenuItem();
            this.gridView = new GridView();
            this.ColumnTagId = new GridColumn();
            this.ColumnLiveValue = new GridColumn();
            this.ColumnLiveStatus = new GridColumn();
            this.ColumnDevice = new GridColumn();
            this.ColumnAddress = new GridColumn();
            this.ColumnDataType = new GridColumn();
            this.ColumnNumberOfArray = new GridColumn();
            this.ColumnComment = new GridColumn();
            this.ColumnMonitor = new GridColumn();
            this.ColumnNotify = new GridColumn();
            this.ColumnTagName = new GridColumn();
            this.ColumnDisplayFormat = new GridColumn();
            this.detailView = new GridView();
            this.scriptButton = new CheckButton();
            this.revertButton = new CheckButton();
            this.actionButton = new CheckButton();
            this.applyButton = new CheckButton();
            this.addButton = new SimpleButton();
            this.ButtonAddTag = new SimpleButton();
            this.ButtonRemoveTag = new SimpleButton();
            this.moveUpButton = new SimpleButton();
            this.moveDownButton = new SimpleButton();
            this.clearButton = new SimpleButton();
            this.refreshButton = new SimpleButton();
            this.refreshTimer = new Timer(this.components);
            this.logGrid = new GridControl();
            this.logBindingSource = new BindingSource(this.components);
            this.logMenu = new ContextMenuStrip(this.components);
            this.copyLogMenuItem = new ToolStripMenuItem();
            this.selectAllMenuItem = new ToolStripMenuItem();
            this.exportLogMenuItem = new ToolStripMenuItem();
            this.logView = new GridView();
            this.logTimeColumn = new GridColumn();
            this.logMessageColumn = new GridColumn();
            this.imageCollection = new ImageCollection(this.components);
            this.imageList = new ImageList(this.components);
            this.statusLabel = new Label();
            this.searchBox = new TextBox();
            this.splitter = new SplitContainer();
            ((ISupportInitialize)(this.gridControl)).BeginInit();
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.gridMenu.SuspendLayout();
            ((ISupportInitialize)(this.gridView)).BeginInit();
            ((ISupportInitialize)(this.detailView)).BeginInit();
            ((ISupportInitialize)(this.logGrid)).BeginInit();
            ((ISupportInitialize)(this.logBindingSource)).BeginInit();
            this.logMenu.SuspendLayout();
            ((ISupportInitialize)(this.logView)).BeginInit();
            ((ISupportInitialize)(this.imageCollection)).BeginInit();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.ContextMenuStrip = this.gridMenu;
            this.gridControl.DataSource = this.bindingSource;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.Location = new Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new Size(760, 330);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
            this.gridView,
            this.detailView});
            // 
            // gridMenu
            // 
            this.gridMenu.Items.AddRange(new ToolStripItem[] {
            this.MenuCopy,
            this.MenuSelectAll,
            this.MenuProperties,
            this.MenuPaste,
            this.MenuDelete,
            this.MenuExport,
            this.MenuImport,
            this.MenuRefresh});
            this.gridMenu.Name = "gridMenu";
            this.gridMenu.Size = new Size(181, 180);
            this.gridMenu.Opening += new CancelEventHandler(this.UpdateMenuState);
            // 
            // MenuCopy
            // 
            this.MenuCopy.Name = "MenuCopy";
            this.MenuCopy.Size = new Size(180, 22);
            this.MenuCopy.Click += new EventHandler(this.EditSelectedRows);
            // 
            // MenuSelectAll
            // 
            this.MenuSelectAll.Name = "MenuSelectAll";
            this.MenuSelectAll.Size = new Size(180, 22);
            this.MenuSelectAll.Click += new EventHandler(this.CopyTagsToClipboard);
            // 
            // MenuProperties
            // 
            this.MenuProperties.Name = "MenuProperties";
            this.MenuProperties.Size = new Size(180, 22);
            this.MenuProperties.Click += new EventHandler(this.PasteTagsFromClipboard);
            // 
            // MenuPaste
            // 
            this.MenuPaste.Name = "MenuPaste";
            this.MenuPaste.Size = new Size(180, 22);
            this.MenuPaste.Click += new EventHandler(this.SaveAndClearTags);
            // 
            // MenuDelete
            // 
            this.MenuDelete.Name = "MenuDelete";
            this.MenuDelete.Size = new Size(180, 22);
            this.MenuDelete.Click += new EventHandler(this.OnDeleteClick);
            // 
            // MenuExport
            // 
            this.MenuExport.Name = "MenuExport";
            this.MenuExport.Size = new Size(180, 22);
            this.MenuExport.Click += new EventHandler(this.ConfirmAndClearTags);
            // 
            // MenuImport
            // 
            this.MenuImport.Name = "MenuImport";
            this.MenuImport.Size = new Size(180, 22);
            this.MenuImport.Click += new EventHandler(this.InsertTags);
            // 
            // MenuRefresh
            // 
            this.MenuRefresh.Name = "MenuRefresh";
            this.MenuRefresh.Size = new Size(180, 22);
            this.MenuRefresh.Click += new EventHandler(this.OnAddClick);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new GridColumn[] {
            this.ColumnTagId,
            this.ColumnDisplayFormat,
            this.ColumnDevice,
            this.ColumnAddress,
            this.ColumnDataType,
            this.ColumnNumberOfArray,
            this.ColumnLiveValue,
            this.ColumnLiveStatus,
            this.ColumnMonitor,
            this.ColumnNotify,
            this.ColumnComment,
            this.ColumnTagName});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.CustomUnboundColumnData += this.OnCustomColumnData;
            this.gridView.CustomRowCellEdit += this.OnCustomRowCellEdit;
            this.gridView.PopupMenuShowing += this.OnTagGridPopupShowing;
            this.gridView.ValidatingEditor += this.OnValidateEditor;
            this.gridView.KeyDown += new KeyEventHandler(this.OnGridKeyDown);
            // 
            // ColumnTagId
            // 
            this.ColumnTagId.FieldName = "TagId";
            this.ColumnTagId.Name = "ColumnTagId";
            this.ColumnTagId.Visible = true;
            this.ColumnTagId.VisibleIndex = 0;
            this.ColumnTagId.Width = 50;
            // 
            // ColumnDisplayFormat
            // 
            this.ColumnDisplayFormat.FieldName = "DisplayFormatString";
            this.ColumnDisplayFormat.Name = "ColumnDisplayFormat";
            this.ColumnDisplayFormat.Visible = true;
            this.ColumnDisplayFormat.VisibleIndex = 1;
            this.ColumnDisplayFormat.Width = 60;
            // 
            // ColumnDevice
            // 
            this.ColumnDevice.FieldName = "Device";
            this.ColumnDevice.Name = "ColumnDevice";
            this.ColumnDevice.Visible = true;
            this.ColumnDevice.VisibleIndex = 2;
            this.ColumnDevice.Width = 60;
            // 
            // ColumnAddress
            // 
            this.ColumnAddress.FieldName = "Address";
            this.ColumnAddress.Name = "ColumnAddress";
            this.ColumnAddress.Visible = true;
            this.ColumnAddress.VisibleIndex = 3;
            this.ColumnAddress.Width = 70;
            // 
            // ColumnDataType
            // 
            this.ColumnDataType.FieldName = "DataType";
            this.ColumnDataType.Name = "ColumnDataType";
            this.ColumnDataType.Visible = true;
            this.ColumnDataType.VisibleIndex = 4;
            this.ColumnDataType.Width = 70;
            // 
            // ColumnNumberOfArray
            // 
            this.ColumnNumberOfArray.FieldName = "NumberOfArray";
            this.ColumnNumberOfArray.Name = "ColumnNumberOfArray";
            this.ColumnNumberOfArray.Visible = true;
            this.ColumnNumberOfArray.VisibleIndex = 5;
            this.ColumnNumberOfArray.Width = 50;
            // 
            // ColumnLiveValue
            // 
            this.ColumnLiveValue.FieldName = "LiveValue";
            this.ColumnLiveValue.Name = "ColumnLiveValue";
            this.ColumnLiveValue.Visible = true;
            this.ColumnLiveValue.VisibleIndex = 6;
            this.ColumnLiveValue.Width = 120;
            // 
            // ColumnLiveStatus
            // 
            this.ColumnLiveStatus.FieldName = "LiveStatus";
            this.ColumnLiveStatus.Name = "ColumnLiveStatus";
            this.ColumnLiveStatus.Visible = true;
            this.ColumnLiveStatus.VisibleIndex = 7;
            this.ColumnLiveStatus.Width = 60;
            // 
            // ColumnMonitor
            // 
            this.ColumnMonitor.FieldName = "IsMonitor";
            this.ColumnMonitor.Name = "ColumnMonitor";
            this.ColumnMonitor.Visible = true;
            this.ColumnMonitor.VisibleIndex = 8;
            this.ColumnMonitor.Width = 50;
            // 
            // ColumnNotify
            // 
            this.ColumnNotify.FieldName = "IsNotify";
            this.ColumnNotify.Name = "ColumnNotify";
            this.ColumnNotify.Visible = true;
            this.ColumnNotify.VisibleIndex = 9;
            this.ColumnNotify.Width = 50;
            // 
            // ColumnComment
            // 
            this.ColumnComment.FieldName = "Comment";
            this.ColumnComment.Name = "ColumnComment";
            this.ColumnComment.Visible = true;
            this.ColumnComment.VisibleIndex = 10;
            this.ColumnComment.Width = 120;
            // 
            // ColumnTagName
            // 
            this.ColumnTagName.FieldName = "TagName";
            this.ColumnTagName.Name = "ColumnTagName";
            this.ColumnTagName.Visible = true;
            this.ColumnTagName.VisibleIndex = 11;
            this.ColumnTagName.Width = 120;
            // 
            // detailView
            // 
            this.detailView.GridControl = this.gridControl;
            this.detailView.Name = "detailView";
            // 
            // scriptButton
            // 
            this.scriptButton.Enabled = false;
            this.scriptButton.Location = new Point(3, 3);
            this.scriptButton.Name = "scriptButton";
            this.scriptButton.Size = new Size(75, 23);
            this.scriptButton.Text = "Script";
            this.scriptButton.TabIndex = 1;
            this.scriptButton.CheckedChanged += this.RunScript;
            // 
            // revertButton
            // 
            this.revertButton.Location = new Point(84, 3);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new Size(75, 23);
            this.revertButton.Text = "Revert";
            this.revertButton.TabIndex = 2;
            // 
            // actionButton
            // 
            this.actionButton.Location = new Point(165, 3);
            this.actionButton.Name = "actionButton";
            this.actionButton.Size = new Size(75, 23);
            this.actionButton.Text = "Start";
            this.actionButton.TabIndex = 3;
            this.actionButton.CheckedChanged += this.ToggleSession;
            // 
            // applyButton
            // 
            this.applyButton.Location = new Point(165, 3);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new Size(75, 23);
            this.applyButton.Text = "Apply";
            this.applyButton.TabIndex = 4;
            this.applyButton.Visible = false;
            // 
            // addButton
            // 
            this.addButton.Location = new Point(246, 3);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(60, 23);
            this.addButton.TabIndex = 5;
            this.addButton.Text = "Insert";
            this.addButton.Click += new EventHandler(this.InsertTags);
            // 
            // ButtonAddTag
            // 
            this.ButtonAddTag.Location = new Point(312, 3);
            this.ButtonAddTag.Name = "ButtonAddTag";
            this.ButtonAddTag.Size = new Size(60, 23);
            this.ButtonAddTag.TabIndex = 6;
            this.ButtonAddTag.Text = "Add";
            this.ButtonAddTag.Click += new EventHandler(this.OnAddClick);
            // 
            // ButtonRemoveTag
            // 
            this.ButtonRemoveTag.Location = new Point(378, 3);
            this.ButtonRemoveTag.Name = "ButtonRemoveTag";
            this.ButtonRemoveTag.Size = new Size(60, 23);
            this.ButtonRemoveTag.TabIndex = 7;
            this.ButtonRemoveTag.Text = "Delete";
            this.ButtonRemoveTag.Click += new EventHandler(this.OnDeleteClick);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Location = new Point(444, 3);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new Size(60, 23);
            this.moveUpButton.TabIndex = 8;
            this.moveUpButton.Text = "Group";
            this.moveUpButton.Click += new EventHandler(this.ToggleGroupPanel);
            // 
            // moveDownButton
            // 
            this.moveDownButton.Location = new Point(510, 3);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new Size(60, 23);
            this.moveDownButton.TabIndex = 9;
            this.moveDownButton.Text = "Set";
            this.moveDownButton.Click += new EventHandler(this.EditSelectedRows);
            // 
            // clearButton
            // 
            this.clearButton.Location = new Point(576, 3);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new Size(60, 23);
            this.clearButton.TabIndex = 10;
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new EventHandler(this.ConfirmAndClearTags);
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new Point(642, 3);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new Size(60, 23);
            this.refreshButton.TabIndex = 11;
            this.refreshButton.Text = "Settings";
            this.refreshButton.Click += new EventHandler(this.OnSettingsClick);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Enabled = true;
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new EventHandler(this.RefreshVisibleRows);
            // 
            // logGrid
            // 
            this.logGrid.ContextMenuStrip = this.logMenu;
            this.logGrid.Dock = DockStyle.Fill;
            this.logGrid.Location = new Point(0, 0);
            this.logGrid.MainView = this.logView;
            this.logGrid.Name = "logGrid";
            this.logGrid.Size = new Size(760, 110);
            this.logGrid.TabIndex = 0;
            this.logGrid.ViewCollection.AddRange(new BaseView[] {
            this.logView});
            // 
            // logMenu
            // 
            this.logMenu.Items.AddRange(new ToolStripItem[] {
            this.copyLogMenuItem,
            this.selectAllMenuItem,
            this.exportLogMenuItem});
            this.logMenu.Name = "logMenu";
            this.logMenu.Size = new Size(181, 70);
            // 
            // copyLogMenuItem
            // 
            this.copyLogMenuItem.Name = "copyLogMenuItem";
            this.copyLogMenuItem.Size = new Size(180, 22);
            this.copyLogMenuItem.Click += new EventHandler(this.CopyLogToClipboard);
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.Name = "selectAllMenuItem";
            this.selectAllMenuItem.Size = new Size(180, 22);
            this.selectAllMenuItem.Click += new EventHandler(this.ClearLog);
            // 
            // exportLogMenuItem
            // 
            this.exportLogMenuItem.Checked = true;
            this.exportLogMenuItem.Name = "exportLogMenuItem";
            this.exportLogMenuItem.Size = new Size(180, 22);
            this.exportLogMenuItem.Text = "Scroll";
            this.exportLogMenuItem.Click += new EventHandler(this.OnScrollMenuItemClick);
            // 
            // logView
            // 
            this.logView.Columns.AddRange(new GridColumn[] {
            this.logTimeColumn,
            this.logMessageColumn});
            this.logView.GridControl = this.logGrid;
            this.logView.Name = "logView";
            this.logView.OptionsSelection.MultiSelect = true;
            this.logView.PopupMenuShowing += this.OnLogGridPopupShowing;
            // 
            // logTimeColumn
            // 
            this.logTimeColumn.FieldName = "Date";
            this.logTimeColumn.Name = "logTimeColumn";
            this.logTimeColumn.Visible = true;
            this.logTimeColumn.VisibleIndex = 0;
            // 
            // logMessageColumn
            // 
            this.logMessageColumn.FieldName = "Value";
            this.logMessageColumn.Name = "logMessageColumn";
            this.logMessageColumn.Visible = true;
            this.logMessageColumn.VisibleIndex = 1;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            this.imageList.TransparentColor = Color.Transparent;
            // 
            // statusLabel
            // 
            this.statusLabel.Dock = DockStyle.Bottom;
            this.statusLabel.Location = new Point(0, 480);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(760, 20);
            this.statusLabel.TabIndex = 14;
            // 
            // searchBox
            // 
            this.searchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.searchBox.Location = new Point(708, 4);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new Size(49, 21);
            this.searchBox.TabIndex = 12;
            // 
            // splitter
            // 
            this.splitter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitter.Location = new Point(0, 30);
            this.splitter.Name = "splitter";
            this.splitter.Orientation = Orientation.Horizontal;
            // 
            // splitter.Panel1
            // 
            this.splitter.Panel1.Controls.Add(this.gridControl);
            // 
            // splitter.Panel2
            // 
            this.splitter.Panel2.Controls.Add(this.logGrid);
            this.splitter.Size = new Size(760, 448);
            this.splitter.SplitterDistance = 330;
            this.splitter.TabIndex = 13;
            // 
            // TagEditorControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.moveDownButton);
            this.Controls.Add(this.moveUpButton);
            this.Controls.Add(this.ButtonRemoveTag);
            this.Controls.Add(this.ButtonAddTag);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.actionButton);
            this.Controls.Add(this.revertButton);
            this.Controls.Add(this.scriptButton);
            this.Controls.Add(this.statusLabel);
            this.Name = "TagEditorControl";
            this.Size = new Size(760, 500);
            this.Disposed += new EventHandler(this.ReleaseResources);
            ((ISupportInitialize)(this.gridControl)).EndInit();
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.gridMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.gridView)).EndInit();
            ((ISupportInitialize)(this.detailView)).EndInit();
            ((ISupportInitialize)(this.logGrid)).EndInit();
            ((ISupportInitialize)(this.logBindingSource)).EndInit();
            this.logMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.logView)).EndInit();
            ((ISupportInitialize)(this.imageCollection)).EndInit();
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
