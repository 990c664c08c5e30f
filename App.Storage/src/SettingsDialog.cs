/*
 * Shows a modal Windows Forms dialog that edits a cloned tag definition: its kind, name, add-in, a
 * fixed grid of parameters, expression, order, display name and comment. The constructor clones
 * the definition and builds five drop-down editors. The Load handler loads the add-in registry,
 * binds a fresh default parameter array to the grid, then copies the clone's values into the
 * controls. Kind and add-in changes reset the expression from the add-in's presets, and a kind
 * change also filters the grid rows. Save checks the name against a pattern, then writes the
 * controls back into the clone, which callers read through CurrentConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NorneZo.Data;
using NorneZo.Properties;
using TagKind = App.Storage.TagDefinition.TagKind;

namespace App.Storage
{
    internal class SettingsDialog : Form
    {
        /// <summary>
        /// Set once in the constructor; LoadSettings uses it to lock the inputs, and the save
        /// handler checks it again.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Created empty in the constructor and filled in the Load handler; its Addins dictionary
        /// supplies the combo items, the presets and the add-in handed to the expression editor.
        /// </summary>
        private AddinRegistry registry;
        /// <summary>
        /// The array bound to the grid, so cell edits land directly in these objects, and
        /// JoinParameters reads them back on save.
        /// </summary>
        private Parameter[] parameters;
        /// <summary>
        /// Each of the five editors gets a fixed item list in InitChoiceEditors and is swapped onto
        /// the value column by the focused-row handler.
        /// </summary>
        private RepositoryItemComboBox choiceEditor1;
        private RepositoryItemComboBox choiceEditor2;
        private RepositoryItemComboBox choiceEditor3;
        private RepositoryItemComboBox choiceEditor4;
        private RepositoryItemComboBox choiceEditor5;
        private TagDefinition currentConfig;
        private IContainer components;
        private TextBox expressionTextBox;
        private Label expressionLabel;
        private Label parametersLabel;
        private GroupBox kindGroupBox;
        private RadioButton commonRadioButton;
        private RadioButton drawingRadioButton;
        private RadioButton assemblyRadioButton;
        private RadioButton partRadioButton;
        private Label addinLabel;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Button saveButton;
        private Button cancelButton;
        private TabControl tabControl;
        private TabPage generalTabPage;
        private TabPage textTabPage;
        private TextBox commentTextBox;
        private Label commentLabel;
        private TextBox displayNameTextBox;
        private Label displayNameLabel;
        private Label orderLabel;
        private TabPage orderTabPage;
        private NumericTextBox orderTextBox;
        private Label orderUnitLabel;
        private Button editExpressionButton;
        private GridControl parametersGrid;
        private GridView parametersView;
        private GridColumn nameColumn;
        private GridColumn valueColumn;
        private GridColumn descriptionColumn;
        private ComboBox addinComboBox;
        private Button addinHelpButton;

        /// <summary>
        /// The dialog edits a copy of the definition, so a save that fails its name check leaves
        /// the caller's definition as it was.
        /// </summary>
        public SettingsDialog(TagDefinition definition, bool readOnly)
        {
            // Must run first, because InitChoiceEditors registers the editors in
            // parametersGrid.RepositoryItems and the grid is created here.
            InitializeComponent();
            choiceEditor1 = new RepositoryItemComboBox();
            choiceEditor2 = new RepositoryItemComboBox();
            choiceEditor3 = new RepositoryItemComboBox();
            choiceEditor4 = new RepositoryItemComboBox();
            choiceEditor5 = new RepositoryItemComboBox();
            // The five editors are constructed just above, since this call fills and registers
            // them.
            InitChoiceEditors();
            registry = new AddinRegistry();
            this.readOnly = readOnly;
            CurrentConfig = definition.Clone();
        }

        /// <summary>
        /// The setter is private; the clone is replaced only in the constructor, and SaveSettings
        /// mutates it in place.
        /// </summary>
        public TagDefinition CurrentConfig
        {
            get
            {
                return currentConfig;
            }
            private set
            {
                currentConfig = value;
            }
        }

        private void SettingsDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // A load failure is shown in a message box and the dialog still opens, with
                // whatever add-ins the registry then holds.
                registry.Load();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.AddinLoadErrorFormat, ex.Message), Resources.MessageCaption, MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetIntAt(21));
            }
            // Defaults are rebuilt on each load, so any parameter absent from the stored string
            // keeps its default value.
            parameters = CreateDefaultParameters();
            parametersGrid.DataSource = parameters;
            // Subscribed only after the data source is bound, so the handler always reads rows of
            // the current array.
            parametersView.FocusedRowChanged += parametersView_FocusedRowChanged;
            LoadSettings();
            if (readOnly)
            {
                saveButton.Enabled = false;
                // Read-only mode also blocks editing of grid values; the name and description
                // columns are never editable.
                valueColumn.OptionsColumn.AllowEdit = false;
            }
        }

        /// <summary>
        /// Order matters here: checking a kind button and selecting an add-in both raise events
        /// that run ApplyPreset, which overwrites the expression box. That is why the stored
        /// expression is written only after both.
        /// </summary>
        private void LoadSettings()
        {
            // The Common button is hidden by the designer; it can still end up checked here, but
            // Enabled changes below do not make it visible.
            partRadioButton.Checked = CurrentConfig.Kind == TagKind.Part;
            assemblyRadioButton.Checked = CurrentConfig.Kind == TagKind.Assembly;
            drawingRadioButton.Checked = CurrentConfig.Kind == TagKind.Drawing;
            commonRadioButton.Checked = CurrentConfig.Kind == TagKind.Common;
            partRadioButton.Enabled = !readOnly;
            assemblyRadioButton.Enabled = !readOnly;
            drawingRadioButton.Enabled = !readOnly;
            commonRadioButton.Enabled = !readOnly;
            // An empty stored name leaves the box empty, which the name check on save then judges.
            if (!string.IsNullOrEmpty(CurrentConfig.Name))
            {
                nameTextBox.Text = CurrentConfig.Name;
            }
            nameTextBox.ReadOnly = readOnly;
            foreach (string addinName in registry.Addins.Keys)
            {
                addinComboBox.Items.Add(addinName);
            }
            // With a stored add-in name, only an exact match is selected; an unlisted name gives
            // -1 and leaves the combo unselected. With no stored name, a default name is tried,
            // then the first item.
            int index = -1;
            if (!string.IsNullOrEmpty(CurrentConfig.AddinName))
            {
                index = addinComboBox.FindStringExact(CurrentConfig.AddinName);
            }
            else
            {
                index = addinComboBox.FindStringExact(ConstantsHelper.GetString(13664));
                if (index == -1)
                {
                    index = 0;
                }
            }
            // Guards the fallback index 0 when the registry lists no add-ins.
            if (index >= 0 && index < addinComboBox.Items.Count)
            {
                addinComboBox.SelectedIndex = index;
            }
            addinComboBox.Enabled = !readOnly;

            // Stored values are merged by name into the default rows; keys that match no default
            // row are dropped.
            Parameter[] list = parameters;
            Dictionary<string, string> values = ParameterParser.Parse(CurrentConfig.Parameters);
            for (int i = 0; i < list.Length; i++)
            {
                Parameter parameter = list[i];
                if (values.ContainsKey(parameter.Name))
                {
                    parameter.Value = values[parameter.Name];
                }
            }
            // The rows are plain objects that raise no change events, so the grid needs an
            // explicit refresh to show the merged values.
            parametersGrid.RefreshDataSource();
            // Without a stored add-in, the expression left by ApplyPreset during selection stays
            // in the box.
            if (!string.IsNullOrEmpty(CurrentConfig.AddinName))
            {
                expressionTextBox.Text = CurrentConfig.Expression;
            }
            expressionTextBox.ReadOnly = readOnly;
            orderTextBox.Text = CurrentConfig.Order.ToString();
            orderTextBox.ReadOnly = readOnly;
            displayNameTextBox.Text = CurrentConfig.DisplayName;
            displayNameTextBox.ReadOnly = readOnly;
            editExpressionButton.Enabled = !readOnly;
            commentTextBox.Text = CurrentConfig.Comment;
            commentTextBox.ReadOnly = readOnly;
        }

        /// <summary>
        /// Returns false and leaves the dialog open when the name fails its pattern; otherwise it
        /// copies every editable field into CurrentConfig.
        /// </summary>
        private bool SaveSettings()
        {
            // The name is stored before the check, so after a rejected save CurrentConfig already
            // holds the rejected name.
            CurrentConfig.Name = nameTextBox.Text;
            if (!Regex.IsMatch(CurrentConfig.Name, ConstantsHelper.GetString(13694)))
            {
                MessageBox.Show(Resources.InvalidTagNameMessage, Resources.MessageCaption, MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetIntAt(43));
                return false;
            }
            // The combo's Text is the selected item, or empty when nothing is selected.
            CurrentConfig.AddinName = addinComboBox.Text;
            CurrentConfig.Kind = GetSelectedKind();
            // Joins every row of the array, including rows hidden by the kind filter.
            CurrentConfig.Parameters = JoinParameters(parameters);
            CurrentConfig.Expression = expressionTextBox.Text;
            // 0 is passed as the fallback for the order text.
            CurrentConfig.Order = NumberParser.ToInt(orderTextBox.Text, 0);
            CurrentConfig.DisplayName = displayNameTextBox.Text;
            CurrentConfig.Comment = commentTextBox.Text;
            return true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (readOnly)
            {
                // None keeps the modal form open; the Save button is already disabled in read-only
                // mode, so this only guards a click that gets through anyway.
                DialogResult = DialogResult.None;
                return;
            }
            // On a failed save DialogResult is left untouched, so the dialog stays open after the
            // message.
            if (SaveSettings())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens the expression editor with the current kind, the expression text and, when the
        /// combo names a registered add-in, that add-in's data. The text is copied back only on OK,
        /// and the using block disposes the form.
        /// </summary>
        private void editExpressionButton_Click(object sender, EventArgs e)
        {
            TagKind kind = GetSelectedKind();
            using (TagOptionsForm form = new TagOptionsForm())
            {
                form.Kind = kind;
                form.Expression = expressionTextBox.Text;
                if (registry.Addins.ContainsKey(addinComboBox.Text))
                {
                    form.Addin = registry.Addins[addinComboBox.Text];
                }
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    expressionTextBox.Text = form.Expression;
                }
            }
        }

        /// <summary>
        /// Shared by all four kind buttons and raised for each button whose Checked changes, so it
        /// reads the current selection rather than the sender. Switching kind discards a typed
        /// expression in favour of the preset.
        /// </summary>
        private void kindRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ApplyPreset();
            // The filter decides which parameter rows are visible for the kind; hidden rows are
            // still saved.
            switch (GetSelectedKind())
            {
                case TagKind.Part:
                    parametersView.ActiveFilterString = ConstantsHelper.GetString(13711);
                    break;
                case TagKind.Assembly:
                    parametersView.ActiveFilterString = ConstantsHelper.GetString(13713);
                    break;
                case TagKind.Drawing:
                    parametersView.ActiveFilterString = ConstantsHelper.GetString(13758);
                    break;
                case TagKind.Common:
                    parametersView.ActiveFilterString = ConstantsHelper.GetString(13767);
                    break;
            }
        }

        private void addinComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyPreset();
        }

        /// <summary>
        /// Clears the expression, then fills it with the expression of the first preset of the
        /// selected add-in whose Kinds contains the kind's enum name as found by IndexOf; for
        /// example Part looks for "Part". With no matching preset the box stays empty.
        /// </summary>
        private void ApplyPreset()
        {
            Dictionary<string, AddinData> addins = registry.Addins;
            // A missing dictionary returns before the clear, so the current text survives.
            if (addins == null)
            {
                return;
            }
            expressionTextBox.Text = string.Empty;
            // An unregistered or empty add-in name leaves the expression empty.
            if (!registry.Addins.ContainsKey(addinComboBox.Text))
            {
                return;
            }
            string kind = GetSelectedKind().ToString();
            AddinData.Preset[] presets = registry.Addins[addinComboBox.Text].Presets;
            for (int i = 0; i < presets.Length; i++)
            {
                AddinData.Preset preset = presets[i];
                if (preset.Kinds.IndexOf(kind) >= 0)
                {
                    expressionTextBox.Text = preset.Expression;
                    return;
                }
            }
        }

        /// <summary>
        /// Chooses the value editor from the focused row's name: five names get a fixed drop-down,
        /// all others the default text editor. A null name, as when no row is focused, also resets
        /// to the default editor.
        /// </summary>
        private void parametersView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            object value = parametersView.GetRowCellValue(e.FocusedRowHandle, nameColumn);
            if (value == null)
            {
                valueColumn.ColumnEdit = null;
                return;
            }
            string name = value.ToString();
            // Each of these names belongs to a default row whose default Value comes from the same
            // constant as one of its editor's items; for example, the first row uses the eighth
            // item of choiceEditor1.
            if (name == ConstantsHelper.GetString(13806))
            {
                valueColumn.ColumnEdit = choiceEditor1;
            }
            else if (name == ConstantsHelper.GetString(13793))
            {
                valueColumn.ColumnEdit = choiceEditor2;
            }
            else if (name == ConstantsHelper.GetString(13817))
            {
                valueColumn.ColumnEdit = choiceEditor3;
            }
            else if (name == ConstantsHelper.GetString(13809))
            {
                valueColumn.ColumnEdit = choiceEditor4;
            }
            else if (name == ConstantsHelper.GetString(13838))
            {
                valueColumn.ColumnEdit = choiceEditor5;
            }
            else
            {
                valueColumn.ColumnEdit = null;
            }
        }

        /// <summary>
        /// Falls back to Common when none of the three visible buttons is checked.
        /// </summary>
        private TagKind GetSelectedKind()
        {
            if (partRadioButton.Checked)
            {
                return TagKind.Part;
            }
            if (assemblyRadioButton.Checked)
            {
                return TagKind.Assembly;
            }
            if (drawingRadioButton.Checked)
            {
                return TagKind.Drawing;
            }
            return TagKind.Common;
        }

        /// <summary>
        /// Item lists are fixed at construction; DisableTextEditor limits each cell to picking a
        /// listed item rather than typing free text.
        /// </summary>
        private void InitChoiceEditors()
        {
            string[] firstItems = new string[9];
            firstItems[0] = ConstantsHelper.GetString(13829);
            firstItems[1] = ConstantsHelper.GetString(13824);
            firstItems[2] = ConstantsHelper.GetString(13855);
            firstItems[3] = ConstantsHelper.GetString(13850);
            firstItems[4] = ConstantsHelper.GetString(13841);
            firstItems[5] = ConstantsHelper.GetString(13871);
            firstItems[6] = ConstantsHelper.GetString(13861);
            firstItems[7] = ConstantsHelper.GetString(13859);
            firstItems[8] = ConstantsHelper.GetString(13880);
            string[] secondItems = new string[] { ConstantsHelper.GetString(13893), ConstantsHelper.GetString(13895) };
            string[] thirdItems = new string[] { ConstantsHelper.GetString(13889), ConstantsHelper.GetString(13891) };
            string[] fourthItems = new string[] { ConstantsHelper.GetString(13873), ConstantsHelper.GetString(13917), ConstantsHelper.GetString(13913) };
            string[] fifthItems = new string[] { ConstantsHelper.GetString(13873), ConstantsHelper.GetString(13900) };

            choiceEditor1.Items.AddRange(firstItems);
            choiceEditor1.TextEditStyle = TextEditStyles.DisableTextEditor;
            choiceEditor2.Items.AddRange(secondItems);
            choiceEditor2.TextEditStyle = TextEditStyles.DisableTextEditor;
            choiceEditor3.Items.AddRange(thirdItems);
            choiceEditor3.TextEditStyle = TextEditStyles.DisableTextEditor;
            choiceEditor4.Items.AddRange(fourthItems);
            choiceEditor4.TextEditStyle = TextEditStyles.DisableTextEditor;
            choiceEditor5.Items.AddRange(fifthItems);
            choiceEditor5.TextEditStyle = TextEditStyles.DisableTextEditor;

            // Registering the editors with the grid lets the focused-row handler assign them to
            // valueColumn.ColumnEdit.
            parametersGrid.RepositoryItems.Add(choiceEditor1);
            parametersGrid.RepositoryItems.Add(choiceEditor2);
            parametersGrid.RepositoryItems.Add(choiceEditor3);
            parametersGrid.RepositoryItems.Add(choiceEditor4);
            parametersGrid.RepositoryItems.Add(choiceEditor5);
        }

        /// <summary>
        /// Builds the seventeen rows in the fixed order the grid shows; user sorting is turned off,
        /// so this order is kept. The fifteenth row starts empty, so it is left out of the saved
        /// string until a value is typed.
        /// </summary>
        private Parameter[] CreateDefaultParameters()
        {
            List<Parameter> list = new List<Parameter>();
            list.Add(new Parameter { Name = ConstantsHelper.GetString(8445), ComType = ConstantsHelper.GetString(13908), Value = ConstantsHelper.GetString(13925), Description = Resources.ParameterDescription1 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13951), ComType = ConstantsHelper.GetString(13908), Value = ConstantsHelper.GetString(13946), Description = Resources.ParameterDescription2 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13936), ComType = ConstantsHelper.GetString(13962), Value = ConstantsHelper.GetString(13955), Description = Resources.ParameterDescription3 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13981), ComType = ConstantsHelper.GetString(13999), Value = ConstantsHelper.GetString(13988), Description = Resources.ParameterDescription4 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13987), ComType = ConstantsHelper.GetString(13999), Value = ConstantsHelper.GetString(13988), Description = Resources.ParameterDescription5 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14031), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(14044), Description = Resources.ParameterDescription6 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13806), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(13859), Description = Resources.ParameterDescription7 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13793), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(13895), Description = Resources.ParameterDescription8 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13817), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(13889), Description = Resources.ParameterDescription9 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13809), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(13917), Description = Resources.ParameterDescription10 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(13838), ComType = ConstantsHelper.GetString(14023), Value = ConstantsHelper.GetString(13873), Description = Resources.ParameterDescription11 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14043), ComType = ConstantsHelper.GetString(14035), Value = ConstantsHelper.GetString(13988), Description = Resources.ParameterDescription12 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14065), ComType = ConstantsHelper.GetString(14035), Value = ConstantsHelper.GetString(13955), Description = Resources.ParameterDescription13 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14095), ComType = ConstantsHelper.GetString(14035), Value = ConstantsHelper.GetString(14083), Description = Resources.ParameterDescription14 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14108), ComType = ConstantsHelper.GetString(14035), Value = string.Empty, Description = Resources.ParameterDescription15 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14096), ComType = ConstantsHelper.GetString(14035), Value = ConstantsHelper.GetString(14120), Description = Resources.ParameterDescription16 });
            list.Add(new Parameter { Name = ConstantsHelper.GetString(14113), ComType = ConstantsHelper.GetString(14035), Value = ConstantsHelper.GetString(14142), Description = Resources.ParameterDescription17 });
            return list.ToArray();
        }

        /// <summary>
        /// Formats each row into one pair from its name and value and joins the pairs with a
        /// separator. This string is later passed back to ParameterParser.Parse by LoadSettings.
        /// For example, three rows where one has an empty value yield two pairs and one separator;
        /// with all values empty the result is the empty string.
        /// </summary>
        private string JoinParameters(Parameter[] items)
        {
            List<string> pairs = new List<string>();
            foreach (Parameter parameter in items)
            {
                if (string.IsNullOrEmpty(parameter.Name))
                {
                    continue;
                }
                if (string.IsNullOrEmpty(parameter.Value))
                {
                    continue;
                }
                pairs.Add(string.Format(ConstantsHelper.GetString(13445), parameter.Name, parameter.Value));
            }
            return string.Join(ConstantsHelper.GetString(11733), pairs.ToArray());
        }

        /// <summary>
        /// Looks for a help file named after the selected add-in, with a fixed suffix, in the
        /// add-ins directory below the executable's directory, and opens it with the shell. A
        /// missing file is ignored silently.
        /// </summary>
        private void addinHelpButton_Click(object sender, EventArgs e)
        {
            if (addinComboBox.SelectedIndex == -1)
            {
                return;
            }
            string addinName = addinComboBox.Text;
            // Path.Combine discards the earlier parts if a later part is rooted, so an absolute
            // add-ins directory overrides the executable's directory.
            string path = Path.Combine(ExecutingLocation.GetDirectory(), DirectoryLocator.GetAddinsDirectory(), addinName + ConstantsHelper.GetString(14136));
            if (File.Exists(path))
            {
                Process.Start(path);
            }
        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base form dispose its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, with sizes and positions read from resource tables. The grid blocks
        /// adding, deleting, sorting, grouping and user filtering, so rows stay in default order
        /// and only the kind handler sets a filter. The order box takes at most 8 digits with no
        /// sign or decimals, so its largest value, 99,999,999, fits in an int.
        /// </summary>
        private void InitializeComponent()
        {
            expressionTextBox = new TextBox();
            expressionLabel = new Label();
            parametersLabel = new Label();
            kindGroupBox = new GroupBox();
            commonRadioButton = new RadioButton();
            drawingRadioButton = new RadioButton();
            assemblyRadioButton = new RadioButton();
            partRadioButton = new RadioButton();
            addinLabel = new Label();
            nameTextBox = new TextBox();
            nameLabel = new Label();
            orderLabel = new Label();
            saveButton = new Button();
            cancelButton = new Button();
            tabControl = new TabControl();
            generalTabPage = new TabPage();
            addinHelpButton = new Button();
            addinComboBox = new ComboBox();
            parametersGrid = new GridControl();
            parametersView = new GridView();
            nameColumn = new GridColumn();
            valueColumn = new GridColumn();
            descriptionColumn = new GridColumn();
            editExpressionButton = new Button();
            textTabPage = new TabPage();
            commentTextBox = new TextBox();
            commentLabel = new Label();
            displayNameTextBox = new TextBox();
            displayNameLabel = new Label();
            orderTabPage = new TabPage();
            orderUnitLabel = new Label();
            orderTextBox = new NumericTextBox();
            kindGroupBox.SuspendLayout();
            tabControl.SuspendLayout();
            generalTabPage.SuspendLayout();
            ((ISupportInitialize)parametersGrid).BeginInit();
            ((ISupportInitialize)parametersView).BeginInit();
            textTabPage.SuspendLayout();
            orderTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // expressionTextBox
            // 
            expressionTextBox.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            expressionTextBox.Location = new Point(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(127));
            expressionTextBox.Name = ConstantsHelper.GetString(14172);
            expressionTextBox.Size = new Size(ResourceTables.GetIntAt(128), ResourceTables.GetIntAt(62));
            expressionTextBox.TabIndex = 4;
            // 
            // expressionLabel
            // 
            expressionLabel.AutoSize = true;
            expressionLabel.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            expressionLabel.Location = new Point(ResourceTables.GetIntAt(129), ResourceTables.GetIntAt(130));
            expressionLabel.Name = ConstantsHelper.GetString(2236);
            expressionLabel.Size = new Size(ResourceTables.GetIntAt(131), ResourceTables.GetIntAt(21));
            expressionLabel.TabIndex = 7;
            expressionLabel.Text = ConstantsHelper.GetString(2220);
            // 
            // parametersLabel
            // 
            parametersLabel.AutoSize = true;
            parametersLabel.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            parametersLabel.Location = new Point(ResourceTables.GetIntAt(25), ResourceTables.GetIntAt(132));
            parametersLabel.Name = ConstantsHelper.GetString(13248);
            parametersLabel.Size = new Size(ResourceTables.GetIntAt(133), ResourceTables.GetIntAt(21));
            parametersLabel.TabIndex = 5;
            parametersLabel.Text = ConstantsHelper.GetString(2145);
            // 
            // kindGroupBox
            // 
            kindGroupBox.Controls.Add(partRadioButton);
            kindGroupBox.Controls.Add(assemblyRadioButton);
            kindGroupBox.Controls.Add(drawingRadioButton);
            kindGroupBox.Controls.Add(commonRadioButton);
            kindGroupBox.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            kindGroupBox.Location = new Point(ResourceTables.GetIntAt(134), ResourceTables.GetIntAt(27));
            kindGroupBox.Name = ConstantsHelper.GetString(2162);
            kindGroupBox.Size = new Size(ResourceTables.GetIntAt(135), ResourceTables.GetIntAt(22));
            kindGroupBox.TabIndex = 4;
            kindGroupBox.TabStop = false;
            kindGroupBox.Text = ConstantsHelper.GetString(2129);
            // 
            // commonRadioButton
            // 
            commonRadioButton.AutoSize = true;
            commonRadioButton.Enabled = false;
            commonRadioButton.Location = new Point(ResourceTables.GetIntAt(136), ResourceTables.GetIntAt(104));
            commonRadioButton.Name = ConstantsHelper.GetString(2333);
            commonRadioButton.Size = new Size(ResourceTables.GetIntAt(137), ResourceTables.GetIntAt(65));
            commonRadioButton.TabIndex = 3;
            commonRadioButton.Text = ConstantsHelper.GetString(2348);
            commonRadioButton.UseVisualStyleBackColor = true;
            commonRadioButton.Visible = false;
            commonRadioButton.CheckedChanged += kindRadioButton_CheckedChanged;
            // 
            // drawingRadioButton
            // 
            drawingRadioButton.AutoSize = true;
            drawingRadioButton.Location = new Point(ResourceTables.GetIntAt(138), ResourceTables.GetIntAt(104));
            drawingRadioButton.Name = ConstantsHelper.GetString(2339);
            drawingRadioButton.Size = new Size(ResourceTables.GetIntAt(139), ResourceTables.GetIntAt(65));
            drawingRadioButton.TabIndex = 1;
            drawingRadioButton.Text = ConstantsHelper.GetString(2229);
            drawingRadioButton.UseVisualStyleBackColor = true;
            drawingRadioButton.CheckedChanged += kindRadioButton_CheckedChanged;
            // 
            // assemblyRadioButton
            // 
            assemblyRadioButton.AutoSize = true;
            assemblyRadioButton.Location = new Point(ResourceTables.GetIntAt(140), ResourceTables.GetIntAt(104));
            assemblyRadioButton.Name = ConstantsHelper.GetString(2225);
            assemblyRadioButton.Size = new Size(ResourceTables.GetIntAt(139), ResourceTables.GetIntAt(65));
            assemblyRadioButton.TabIndex = 0;
            assemblyRadioButton.Text = ConstantsHelper.GetString(2246);
            assemblyRadioButton.UseVisualStyleBackColor = true;
            assemblyRadioButton.CheckedChanged += kindRadioButton_CheckedChanged;
            // 
            // partRadioButton
            // 
            partRadioButton.AutoSize = true;
            partRadioButton.Location = new Point(ResourceTables.GetIntAt(141), ResourceTables.GetIntAt(104));
            partRadioButton.Name = ConstantsHelper.GetString(2242);
            partRadioButton.Size = new Size(ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(65));
            partRadioButton.TabIndex = 2;
            partRadioButton.Text = ConstantsHelper.GetString(14135);
            partRadioButton.UseVisualStyleBackColor = true;
            partRadioButton.CheckedChanged += kindRadioButton_CheckedChanged;
            // 
            // addinLabel
            // 
            addinLabel.AutoSize = true;
            addinLabel.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            addinLabel.Location = new Point(ResourceTables.GetIntAt(25), ResourceTables.GetIntAt(85));
            addinLabel.Name = ConstantsHelper.GetString(13124);
            addinLabel.Size = new Size(ResourceTables.GetIntAt(143), ResourceTables.GetIntAt(21));
            addinLabel.TabIndex = 2;
            addinLabel.Text = ConstantsHelper.GetString(14156);
            // 
            // nameTextBox
            // 
            nameTextBox.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            nameTextBox.ImeMode = ImeMode.Disable;
            nameTextBox.Location = new Point(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(27));
            nameTextBox.MaxLength = ResourceTables.GetIntAt(22);
            nameTextBox.Name = ConstantsHelper.GetString(2317);
            nameTextBox.Size = new Size(ResourceTables.GetIntAt(144), ResourceTables.GetIntAt(62));
            nameTextBox.TabIndex = 0;
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            nameLabel.Location = new Point(ResourceTables.GetIntAt(25), ResourceTables.GetIntAt(60));
            nameLabel.Name = ConstantsHelper.GetString(12581);
            nameLabel.Size = new Size(ResourceTables.GetIntAt(33), ResourceTables.GetIntAt(21));
            nameLabel.TabIndex = 0;
            nameLabel.Text = ConstantsHelper.GetString(2302);
            // 
            // orderLabel
            // 
            orderLabel.AutoSize = true;
            orderLabel.Location = new Point(ResourceTables.GetIntAt(21), ResourceTables.GetIntAt(145));
            orderLabel.Name = ConstantsHelper.GetString(2098);
            orderLabel.Size = new Size(ResourceTables.GetIntAt(146), ResourceTables.GetIntAt(21));
            orderLabel.TabIndex = 9;
            orderLabel.Text = ConstantsHelper.GetString(2123);
            // 
            // saveButton
            // 
            saveButton.Anchor = (AnchorStyles)ResourceTables.GetIntAt(52);
            saveButton.Location = new Point(ResourceTables.GetIntAt(147), ResourceTables.GetIntAt(120));
            saveButton.Name = ConstantsHelper.GetString(12538);
            saveButton.Size = new Size(ResourceTables.GetIntAt(93), ResourceTables.GetIntAt(26));
            saveButton.TabIndex = 2;
            saveButton.Text = ConstantsHelper.GetString(12557);
            saveButton.UseVisualStyleBackColor = true;
            saveButton.Click += saveButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = (AnchorStyles)ResourceTables.GetIntAt(52);
            cancelButton.Location = new Point(ResourceTables.GetIntAt(148), ResourceTables.GetIntAt(120));
            cancelButton.Name = ConstantsHelper.GetString(12575);
            cancelButton.Size = new Size(ResourceTables.GetIntAt(93), ResourceTables.GetIntAt(26));
            cancelButton.TabIndex = 3;
            cancelButton.Text = ConstantsHelper.GetString(12608);
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // tabControl
            // 
            tabControl.Anchor = (AnchorStyles)ResourceTables.GetIntAt(74);
            tabControl.Controls.Add(generalTabPage);
            tabControl.Controls.Add(textTabPage);
            tabControl.Controls.Add(orderTabPage);
            tabControl.Font = new Font(ConstantsHelper.GetString(12633), ResourceTables.GetFloatAt(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetIntAt(69));
            tabControl.Location = new Point(7, 7);
            tabControl.Name = ConstantsHelper.GetString(2441);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(ResourceTables.GetIntAt(149), ResourceTables.GetIntAt(150));
            tabControl.TabIndex = 4;
            // 
            // generalTabPage
            // 
            generalTabPage.BackColor = SystemColors.Control;
            generalTabPage.Controls.Add(addinHelpButton);
            generalTabPage.Controls.Add(addinComboBox);
            generalTabPage.Controls.Add(parametersGrid);
            generalTabPage.Controls.Add(editExpressionButton);
            generalTabPage.Controls.Add(expressionTextBox);
            generalTabPage.Controls.Add(expressionLabel);
            generalTabPage.Controls.Add(nameLabel);
            generalTabPage.Controls.Add(parametersLabel);
            generalTabPage.Controls.Add(nameTextBox);
            generalTabPage.Controls.Add(kindGroupBox);
            generalTabPage.Controls.Add(addinLabel);
            generalTabPage.Location = new Point(4, 26);
            generalTabPage.Name = ConstantsHelper.GetString(14241);
            generalTabPage.Padding = new Padding(3);
            generalTabPage.Size = new Size(ResourceTables.GetIntAt(151), ResourceTables.GetIntAt(152));
            generalTabPage.TabIndex = 0;
            generalTabPage.Text = ConstantsHelper.GetString(14263);
            // 
            // addinHelpButton
            // 
            addinHelpButton.Location = new Point(ResourceTables.GetIntAt(153), ResourceTables.GetIntAt(154));
            addinHelpButton.Name = ConstantsHelper.GetString(14282);
            addinHelpButton.Size = new Size(ResourceTables.GetIntAt(142), ResourceTables.GetIntAt(27));
            addinHelpButton.TabIndex = 2;
            addinHelpButton.Text = ConstantsHelper.GetString(14303);
            addinHelpButton.UseVisualStyleBackColor = true;
            addinHelpButton.Click += addinHelpButton_Click;
            // 
            // addinComboBox
            // 
            addinComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            addinComboBox.FormattingEnabled = true;
            addinComboBox.Location = new Point(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(154));
            addinComboBox.Name = ConstantsHelper.GetString(2398);
            addinComboBox.Size = new Size(ResourceTables.GetIntAt(144), ResourceTables.GetIntAt(27));
            addinComboBox.TabIndex = 1;
            addinComboBox.SelectedIndexChanged += addinComboBox_SelectedIndexChanged;
            // 
            // parametersGrid
            // 
            parametersGrid.Anchor = (AnchorStyles)ResourceTables.GetIntAt(74);
            parametersGrid.Location = new Point(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(132));
            parametersGrid.MainView = parametersView;
            parametersGrid.Name = ConstantsHelper.GetString(2352);
            parametersGrid.Size = new Size(ResourceTables.GetIntAt(128), ResourceTables.GetIntAt(155));
            parametersGrid.TabIndex = 3;
            parametersGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { parametersView });
            // 
            // parametersView
            // 
            parametersView.Columns.AddRange(new GridColumn[] { nameColumn, valueColumn, descriptionColumn });
            parametersView.GridControl = parametersGrid;
            parametersView.Name = ConstantsHelper.GetString(2284);
            parametersView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            parametersView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            parametersView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            parametersView.OptionsBehavior.AutoPopulateColumns = false;
            parametersView.OptionsCustomization.AllowColumnMoving = false;
            parametersView.OptionsCustomization.AllowFilter = false;
            parametersView.OptionsCustomization.AllowGroup = false;
            parametersView.OptionsCustomization.AllowQuickHideColumns = false;
            parametersView.OptionsCustomization.AllowSort = false;
            parametersView.OptionsDetail.EnableMasterViewMode = false;
            parametersView.OptionsFilter.AllowColumnMRUFilterList = false;
            parametersView.OptionsFilter.AllowFilterEditor = false;
            parametersView.OptionsFilter.AllowFilterIncrementalSearch = false;
            parametersView.OptionsFilter.AllowMRUFilterList = false;
            parametersView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            parametersView.OptionsMenu.EnableColumnMenu = false;
            parametersView.OptionsMenu.EnableFooterMenu = false;
            parametersView.OptionsMenu.EnableGroupPanelMenu = false;
            parametersView.OptionsMenu.ShowAutoFilterRowItem = false;
            parametersView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            parametersView.OptionsMenu.ShowGroupSortSummaryItems = false;
            parametersView.OptionsMenu.ShowSplitItem = false;
            parametersView.OptionsSelection.EnableAppearanceFocusedCell = false;
            parametersView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            parametersView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            parametersView.OptionsView.ShowGroupPanel = false;
            // 
            // nameColumn
            // 
            nameColumn.Caption = ConstantsHelper.GetString(13486);
            nameColumn.FieldName = ConstantsHelper.GetString(8437);
            nameColumn.Name = ConstantsHelper.GetString(13235);
            nameColumn.OptionsColumn.AllowEdit = false;
            nameColumn.OptionsColumn.AllowMove = false;
            nameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            nameColumn.Visible = true;
            nameColumn.VisibleIndex = 0;
            nameColumn.Width = ResourceTables.GetIntAt(16);
            // 
            // valueColumn
            // 
            valueColumn.Caption = ConstantsHelper.GetString(13517);
            valueColumn.FieldName = ConstantsHelper.GetString(13511);
            valueColumn.Name = ConstantsHelper.GetString(13533);
            valueColumn.OptionsColumn.AllowMove = false;
            valueColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            valueColumn.Visible = true;
            valueColumn.VisibleIndex = 1;
            valueColumn.Width = ResourceTables.GetIntAt(83);
            // 
            // descriptionColumn
            // 
            descriptionColumn.Caption = ConstantsHelper.GetString(13675);
            descriptionColumn.FieldName = ConstantsHelper.GetString(13573);
            descriptionColumn.Name = ConstantsHelper.GetString(13593);
            descriptionColumn.OptionsColumn.AllowEdit = false;
            descriptionColumn.OptionsColumn.AllowMove = false;
            descriptionColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            descriptionColumn.Visible = true;
            descriptionColumn.VisibleIndex = 2;
            descriptionColumn.Width = ResourceTables.GetIntAt(156);
            // 
            // editExpressionButton
            // 
            editExpressionButton.Location = new Point(ResourceTables.GetIntAt(157), ResourceTables.GetIntAt(158));
            editExpressionButton.Name = ConstantsHelper.GetString(2414);
            editExpressionButton.Size = new Size(31, 25);
            editExpressionButton.TabIndex = 5;
            editExpressionButton.Text = ConstantsHelper.GetString(2178);
            editExpressionButton.UseVisualStyleBackColor = true;
            editExpressionButton.Click += editExpressionButton_Click;
            // 
            // textTabPage
            // 
            textTabPage.BackColor = SystemColors.Control;
            textTabPage.Controls.Add(commentTextBox);
            textTabPage.Controls.Add(commentLabel);
            textTabPage.Controls.Add(displayNameTextBox);
            textTabPage.Controls.Add(displayNameLabel);
            textTabPage.Location = new Point(4, 26);
            textTabPage.Name = ConstantsHelper.GetString(2206);
            textTabPage.Padding = new Padding(3);
            textTabPage.Size = new Size(ResourceTables.GetIntAt(151), ResourceTables.GetIntAt(152));
            textTabPage.TabIndex = 1;
            textTabPage.Text = ConstantsHelper.GetString(14289);
            // 
            // commentTextBox
            // 
            commentTextBox.Location = new Point(ResourceTables.GetIntAt(160), ResourceTables.GetIntAt(161));
            commentTextBox.Name = ConstantsHelper.GetString(14328);
            commentTextBox.Size = new Size(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(62));
            commentTextBox.TabIndex = 7;
            // 
            // commentLabel
            // 
            commentLabel.AutoSize = true;
            commentLabel.Location = new Point(ResourceTables.GetIntAt(74), ResourceTables.GetIntAt(22));
            commentLabel.Name = ConstantsHelper.GetString(2060);
            commentLabel.Size = new Size(ResourceTables.GetIntAt(162), ResourceTables.GetIntAt(21));
            commentLabel.TabIndex = 6;
            commentLabel.Text = ConstantsHelper.GetString(2053);
            // 
            // displayNameTextBox
            // 
            displayNameTextBox.Location = new Point(ResourceTables.GetIntAt(163), ResourceTables.GetIntAt(21));
            displayNameTextBox.MaxLength = ResourceTables.GetIntAt(74);
            displayNameTextBox.Name = ConstantsHelper.GetString(2069);
            displayNameTextBox.Size = new Size(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(62));
            displayNameTextBox.TabIndex = 5;
            // 
            // displayNameLabel
            // 
            displayNameLabel.AutoSize = true;
            displayNameLabel.Location = new Point(ResourceTables.GetIntAt(74), ResourceTables.GetIntAt(65));
            displayNameLabel.Name = ConstantsHelper.GetString(2084);
            displayNameLabel.Size = new Size(ResourceTables.GetIntAt(164), ResourceTables.GetIntAt(21));
            displayNameLabel.TabIndex = 4;
            displayNameLabel.Text = ConstantsHelper.GetString(2109);
            // 
            // orderTabPage
            // 
            orderTabPage.BackColor = SystemColors.Control;
            orderTabPage.Controls.Add(orderUnitLabel);
            orderTabPage.Controls.Add(orderLabel);
            orderTabPage.Controls.Add(orderTextBox);
            orderTabPage.Location = new Point(4, 26);
            orderTabPage.Name = ConstantsHelper.GetString(14162);
            orderTabPage.Size = new Size(ResourceTables.GetIntAt(151), ResourceTables.GetIntAt(152));
            orderTabPage.TabIndex = 2;
            orderTabPage.Text = ConstantsHelper.GetString(14201);
            // 
            // orderUnitLabel
            // 
            orderUnitLabel.AutoSize = true;
            orderUnitLabel.Location = new Point(ResourceTables.GetIntAt(165), ResourceTables.GetIntAt(145));
            orderUnitLabel.Name = ConstantsHelper.GetString(14217);
            orderUnitLabel.Size = new Size(ResourceTables.GetIntAt(60), ResourceTables.GetIntAt(21));
            orderUnitLabel.TabIndex = ResourceTables.GetIntAt(166);
            orderUnitLabel.Text = ConstantsHelper.GetString(14209);
            // 
            // orderTextBox
            // 
            orderTextBox.DecimalPlaces = 0;
            orderTextBox.MaxDigits = 8;
            orderTextBox.Location = new Point(ResourceTables.GetIntAt(167), ResourceTables.GetIntAt(166));
            orderTextBox.Name = ConstantsHelper.GetString(14210);
            orderTextBox.AllowNegative = false;
            orderTextBox.Size = new Size(ResourceTables.GetIntAt(101), ResourceTables.GetIntAt(62));
            orderTextBox.TabIndex = ResourceTables.GetIntAt(39);
            orderTextBox.Text = ConstantsHelper.GetString(13955);
            // 
            // SettingsDialog
            // 
            AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3));
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(ResourceTables.GetIntAt(168), ResourceTables.GetIntAt(71));
            Controls.Add(tabControl);
            Controls.Add(cancelButton);
            Controls.Add(saveButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ConstantsHelper.GetString(2425);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ConstantsHelper.GetString(14263);
            Load += SettingsDialog_Load;
            kindGroupBox.ResumeLayout(false);
            kindGroupBox.PerformLayout();
            tabControl.ResumeLayout(false);
            generalTabPage.ResumeLayout(false);
            generalTabPage.PerformLayout();
            ((ISupportInitialize)parametersGrid).EndInit();
            ((ISupportInitialize)parametersView).EndInit();
            textTabPage.ResumeLayout(false);
            textTabPage.PerformLayout();
            orderTabPage.ResumeLayout(false);
            orderTabPage.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// One grid row; the grid edits these objects in place, and JoinParameters reads Name and
        /// Value back from them.
        /// </summary>
        [Serializable]
        internal class Parameter
        {
            public string Name { get; set; }
            public string ComType { get; set; }
            public string Value { get; set; }
            public string Description { get; set; }
        }
    }
}
