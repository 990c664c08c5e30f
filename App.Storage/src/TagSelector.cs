/*
 * Shows one tag's array elements in an editable grid inside a DevExpress popup, and turns the
 * edited values back into a tag value. ResetState builds one row per element (value, device,
 * computed address) from the Owner array and binds the rows to the grid. It must run before
 * ExportedData or ApplyTags, because the row list is created there. The OK and Cancel buttons set
 * IsModified and then close or cancel the owning popup editor. ApplyTags then replaces Owner with
 * ExportedData only after OK.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorneZo.Data;

using SwTagScriptGenerator = NorneZo.ScriptGenerator;

namespace App.Storage
{
    /*
     * タグアドレスリスト管理
     */
	internal class TagSelector : UserControl
    {
        /// <summary>
        /// Tag being edited. LoadAddresses and ExportedData read it, so it must be set through
        /// SelectedTag before ResetState.
        /// </summary>
        private TagData mTag;
        /// <summary>
        /// Grid rows, one per array element, in element order. This is null until LoadAddresses
        /// runs and is replaced on each ResetState.
        /// </summary>
        private System.ComponentModel.BindingList<DispData> mAddresses;

        /// <summary>
        /// Popup hosting this control. The buttons close or cancel its OwnerEdit.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerControl mPopupContainerControl;

        /// <summary>
        /// Backing field of IsModified. It is true only between an OK click and the next Cancel or
        /// ResetState.
        /// </summary>
        private bool mInstantResult;
        /// <summary>
        /// Backing field of Owner. It holds the array being edited and, after an applied OK, the
        /// exported value.
        /// </summary>
        private object mResult;

        private IContainer components;
        private GridControl gridControl1;
        private GridView gridView2;
        private GridColumn detailColumn1;
        private GridColumn detailColumn2;
        private GridColumn detailColumn3;
        private GridView gridView1;
        private GridColumn column1;
        private GridColumn column2;
        private GridColumn column3;
        private TableLayoutPanel tableLayoutPanel2;
        private Button buttonOk;
        private Button buttonCancel;

        /*
         * Constructor
         */
		public TagSelector( DevExpress.XtraEditors.PopupContainerControl popupContainerControl )
		{
			InitializeComponent();
			this.mPopupContainerControl = popupContainerControl;
		}

        /*
         * ダイアログによる返値要否
         */
        public bool IsModified
        {
            get { return mInstantResult; }
            private set { mInstantResult = value; }
        }

        /*
         * 値の変更有無
         */
        public bool ValuesUnchanged
        {
            get
            {
                Array current = Owner as Array;
                Array exported = ExportedData as Array;

                // Returns true as soon as any element's string form differs from the exported
                // value, and false when all match. Owner must be an Array, and the exported array
                // must be at least as long as it.
                for (int i = 0; i < current.Length; i++)
                {
                    if (Convert.ToString(current.GetValue(i)) != Convert.ToString(exported.GetValue(i)))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /*
         * タグ情報
         */
        public TagData SelectedTag
		{
			get{ return this.mTag;}
			set{ this.mTag = value;}
		}

        /*
        * 返値を取得
        */
        public object Owner
        {
            get { return mResult; }
            set { mResult = value; }
        }

        /*
         * 返値取得
         */
        public Object ExportedData
        {
            get
            {
                object value = null;

                List<string> valueContainer = new List<string>();
                // Rows are collected in grid order, so element i of the result lines up with
                // element i of Owner.
                for( int i = 0; i < this.mAddresses.Count; i ++ )
                {
                    // The cast needs every row Value to be a string or null; any other type throws
                    // InvalidCastException.
                    valueContainer.Add( (string)this.mAddresses[i].Value );
                }

                // getTagValue converts the collected strings according to the tag and its data
                // type. The result comes back through the out parameter.
                SwTagScriptGenerator.getTagValue(this.mTag, valueContainer, this.mTag.DataType, out value, true);

                return value;
            }
        }

        /*
        * 状態初期化
        */
        public void ResetState()
        {
            // The flag is cleared first so an OK from an earlier opening is not applied to freshly
            // loaded rows.
            IsModified = false;
            // Must run before BindGrid, which binds the new list that LoadAddresses creates.
            LoadAddresses();
            BindGrid();
        }

        /*
        * 直近の操作結果を利用
        */
        public void ApplyTags()
        {
            // Owner is replaced only after OK; after Cancel or a reset it keeps its previous
            // value.
            if (IsModified == true)
            {
                Owner = ExportedData;
            }
            // Repaints the control whether or not Owner was replaced.
            Refresh();
        }

        /*
         * アドレス一覧作成
         */
        private void LoadAddresses()
        {
            // Row values are read from the current Owner, not from the grid's previous rows.
            Array values = Owner as Array;

            char? decimalSuffix = null;
            int digits = 0;
            char? paddedSuffix = null;
            int padWidth = 0;
            // Number of element 0; later rows are offset from it by the element index.
            int startAddress = mTag.ParseBitNumber();

            // The format kind comes from its upper-cased last character, but the suffix appended
            // to each address keeps the original case. The number width is the rest of the
            // format's length.
            char kind = mTag.Address.ToUpper().Last();
            // If the last character matches neither code, both suffixes stay null and addresses
            // are written as plain decimal numbers.
            if (kind == ResourceTables.GetIntAt(86))
            {
                decimalSuffix = mTag.Address.Last();
                // The digit count is the format length minus the suffix, so a five-character
                // format gives four digits.
                digits = mTag.Address.Length - 1;
            }
            else if (kind == ResourceTables.GetIntAt(185))
            {
                paddedSuffix = mTag.Address.Last();
                // The width is the format length minus the suffix character, so a five-character
                // format pads to four characters.
                padWidth = mTag.Address.Length - 1;
            }

            // A new list is built on each call, so the grid, rebound in BindGrid, never keeps rows
            // from an earlier tag.
            mAddresses = new BindingList<DispData>();

            // Owner must hold at least NumberOfArray elements.
            for (int i = 0; i < mTag.NumberOfArray; i++)
            {
                DispData rec = new DispData();
                // The displayed value is built from the raw element and the tag's display format.
                rec.Value = ComboValueBuilder.Build(values.GetValue(i), SelectedTag.DisplayFormat);
                rec.Device = mTag.Device;

                int address;
                if (mTag.DataType != TagDataType.Boolean)
                {
                    // Word addresses step linearly, for example start 100, step 2, i = 3 gives
                    // 106.
                    address = startAddress + i * mTag.WordCount;
                }
                else
                {
                    // Boolean tags address bits, so the offset is computed by
                    // TagAddress.GetBitAddress instead.
                    address = TagAddress.GetBitAddress(startAddress, i, mTag.WordCount);
                }

                if (decimalSuffix.HasValue)
                {
                    // digits is inserted into a format string from ConstantsHelper, then the
                    // suffix in its original case is appended.
                    rec.Address = address.ToString(string.Format(ConstantsHelper.GetString(1106), digits)) + decimalSuffix.ToString();
                }
                else if (paddedSuffix.HasValue)
                {
                    // The number is converted in a base read from ResourceTables, left-padded to
                    // padWidth with a character from the same table, and given the suffix. PadLeft
                    // never truncates, so longer numbers keep every digit.
                    rec.Address = Convert.ToString(address, ResourceTables.GetIntAt(6)).PadLeft(padWidth, (char)ResourceTables.GetIntAt(43)) + paddedSuffix.ToString();
                }
                else
                {
                    // With no suffix found, the address is plain decimal, for example 106.
                    rec.Address = address.ToString();
                }

                // Rows are appended in element order, which ExportedData relies on to line values
                // up with Owner.
                mAddresses.Add(rec);
            }
        }

        /*
         * グリッド設定
         */
        private void BindGrid()
        {
            // Captions are reapplied on every bind through ConversionExtensions.Apply.
            ConversionExtensions.Apply(column1, c => c.Caption = ConstantsHelper.GetString(13511));
            ConversionExtensions.Apply(column2, c => c.Caption = ConstantsHelper.GetString(8432));
            ConversionExtensions.Apply(column3, c => c.Caption = ConstantsHelper.GetString(8445));

            // Assigning the new list replaces every row shown before.
            gridControl1.DataSource = mAddresses;
        }

        /*
         * 確定
         */
        private void ButtonOk_Click( object sender, EventArgs e )
        {
            // Set before closing so handlers run by ClosePopup already see the confirmed state.
            IsModified = true;
            mPopupContainerControl.OwnerEdit.ClosePopup();
        }

        /*
         * 取消
         */
        private void ButtonCancel_Click( object sender, EventArgs e )
        {
            // Cleared so that ApplyTags keeps the previous Owner value.
            IsModified = false;
            mPopupContainerControl.OwnerEdit.CancelPopup();
        }

        /// <summary>
        /// Disposes the designer component container, then the control itself.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and the buttons. The grid's main view and its detail view both bind the
        /// same three fields. In the main view only the first column is editable; the other two can
        /// be neither edited nor focused. Rows can't be added or deleted, so the row count stays at
        /// NumberOfArray. The OK and Cancel buttons share the table's second row.
        /// </summary>
        private void InitializeComponent()
        {
            GridLevelNode gridLevelNode1 = new GridLevelNode();
            this.gridView2 = new GridView();
            this.detailColumn1 = new GridColumn();
            this.detailColumn2 = new GridColumn();
            this.detailColumn3 = new GridColumn();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.column1 = new GridColumn();
            this.column2 = new GridColumn();
            this.column3 = new GridColumn();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            ((ISupportInitialize)(this.gridView2)).BeginInit();
            ((ISupportInitialize)(this.gridControl1)).BeginInit();
            ((ISupportInitialize)(this.gridView1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // gridView2
            //
            this.gridView2.Columns.AddRange(new GridColumn[] {
                this.detailColumn1,
                this.detailColumn2,
                this.detailColumn3});
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = ConstantsHelper.GetString(1231);
            this.gridView2.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
            this.gridView2.OptionsCustomization.AllowColumnMoving = false;
            this.gridView2.OptionsCustomization.AllowColumnResizing = false;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowGroup = false;
            this.gridView2.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            //
            // detailColumn1
            //
            this.detailColumn1.FieldName = ConstantsHelper.GetString(12578);
            this.detailColumn1.Name = ConstantsHelper.GetString(1256);
            this.detailColumn1.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.detailColumn1.OptionsFilter.AllowFilter = false;
            this.detailColumn1.Visible = true;
            this.detailColumn1.VisibleIndex = 0;
            //
            // detailColumn2
            //
            this.detailColumn2.FieldName = ConstantsHelper.GetString(1129);
            this.detailColumn2.Name = ConstantsHelper.GetString(1148);
            this.detailColumn2.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.detailColumn2.OptionsFilter.AllowFilter = false;
            this.detailColumn2.Visible = true;
            this.detailColumn2.VisibleIndex = 1;
            //
            // detailColumn3
            //
            this.detailColumn3.FieldName = ConstantsHelper.GetString(3124);
            this.detailColumn3.Name = ConstantsHelper.GetString(1191);
            this.detailColumn3.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.detailColumn3.OptionsFilter.AllowFilter = false;
            this.detailColumn3.Visible = true;
            this.detailColumn3.VisibleIndex = 2;
            //
            // gridControl1
            //
            this.tableLayoutPanel2.SetColumnSpan(this.gridControl1, 2);
            this.gridControl1.Dock = DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = ConstantsHelper.GetString(1270);
            this.gridControl1.LevelTree.Nodes.AddRange(new GridLevelNode[] {
                gridLevelNode1});
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Margin = new Padding(0);
            this.gridControl1.Name = ConstantsHelper.GetString(13412);
            this.gridControl1.Size = new Size(ResourceTables.GetIntAt(223), ResourceTables.GetIntAt(224));
            this.gridControl1.TabIndex = ResourceTables.GetIntAt(39);
            this.gridControl1.ViewCollection.AddRange(new BaseView[] {
                this.gridView1,
                this.gridView2});
            //
            // gridView1
            //
            this.gridView1.Columns.AddRange(new GridColumn[] {
                this.column1,
                this.column2,
                this.column3});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = ConstantsHelper.GetString(1157);
            this.gridView1.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView1.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView1.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gridView1.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsDetail.AllowZoomDetail = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsDetail.SmartDetailExpandButtonMode = DetailExpandButtonMode.AlwaysEnabled;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            //
            // column1
            //
            this.column1.FieldName = ConstantsHelper.GetString(12578);
            this.column1.Name = ConstantsHelper.GetString(13533);
            this.column1.OptionsColumn.AllowMove = false;
            this.column1.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.column1.OptionsFilter.AllowFilter = false;
            this.column1.Visible = true;
            this.column1.VisibleIndex = 0;
            //
            // column2
            //
            this.column2.FieldName = ConstantsHelper.GetString(1129);
            this.column2.Name = ConstantsHelper.GetString(1241);
            this.column2.OptionsColumn.AllowEdit = false;
            this.column2.OptionsColumn.AllowFocus = false;
            this.column2.OptionsColumn.AllowMove = false;
            this.column2.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.column2.Visible = true;
            this.column2.VisibleIndex = 1;
            //
            // column3
            //
            this.column3.FieldName = ConstantsHelper.GetString(3124);
            this.column3.Name = ConstantsHelper.GetString(1288);
            this.column3.OptionsColumn.AllowEdit = false;
            this.column3.OptionsColumn.AllowFocus = false;
            this.column3.OptionsColumn.AllowMove = false;
            this.column3.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.column3.Visible = true;
            this.column3.VisibleIndex = 2;
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ResourceTables.GetFloatAt(8)));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.gridControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonOk, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.buttonCancel, 1, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = ConstantsHelper.GetString(1306);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, ResourceTables.GetFloatAt(8)));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(ResourceTables.GetIntAt(223), ResourceTables.GetIntAt(225));
            this.tableLayoutPanel2.TabIndex = ResourceTables.GetIntAt(182);
            //
            // buttonOk
            //
            this.buttonOk.Anchor = (AnchorStyles)ResourceTables.GetIntAt(59);
            this.buttonOk.Location = new Point(ResourceTables.GetIntAt(226), ResourceTables.GetIntAt(227));
            this.buttonOk.Name = ConstantsHelper.GetString(12538);
            this.buttonOk.Size = new Size(ResourceTables.GetIntAt(87), ResourceTables.GetIntAt(62));
            this.buttonOk.TabIndex = ResourceTables.GetIntAt(182);
            this.buttonOk.Text = ConstantsHelper.GetString(12557);
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = (AnchorStyles)ResourceTables.GetIntAt(59);
            this.buttonCancel.Location = new Point(ResourceTables.GetIntAt(228), ResourceTables.GetIntAt(227));
            this.buttonCancel.Name = ConstantsHelper.GetString(12575);
            this.buttonCancel.Size = new Size(ResourceTables.GetIntAt(87), ResourceTables.GetIntAt(62));
            this.buttonCancel.TabIndex = ResourceTables.GetIntAt(166);
            this.buttonCancel.Text = ConstantsHelper.GetString(12608);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            //
            // TagSelector
            //
            this.AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = ConstantsHelper.GetString(1177);
            this.Size = new Size(ResourceTables.GetIntAt(223), ResourceTables.GetIntAt(225));
            ((ISupportInitialize)(this.gridView2)).EndInit();
            ((ISupportInitialize)(this.gridControl1)).EndInit();
            ((ISupportInitialize)(this.gridView1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /*
         * 表示データ
         */
        [Serializable]
        internal class DispData
        {
            /// <summary>
            /// Displayed element value. ExportedData casts it to string.
            /// </summary>
            public object Value { get; set; }

            /// <summary>
            /// Device of the tag, copied into every row.
            /// </summary>
            public string Device { get; set; }

            /// <summary>
            /// Formatted address text produced by LoadAddresses.
            /// </summary>
            public string Address { get; set; }
        }
    }
}
