/*
 * Shows a licensing dialog that displays a machine identifier next to the supplied info text and
 * checks a key typed into a masked box. The constructor fills the read-only box from bft.qom, and
 * OK runs MatchesStoredKey. On a match the key goes to AppSettingsProvider and keyAccepted is set,
 * which OnFormClosing reads to let an OK close through. The WMI helpers and ComputeHash are
 * internal; each WMI helper returns an empty string when its query throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
namespace App.Storage
{
    internal class LicenseForm : Form
    {
        /// <summary>
        /// Read once, when the type is initialised, and compared against aso.poc's result in
        /// MatchesStoredKey.
        /// </summary>
        private static readonly int KeyThreshold = ResourceTables.GetIntAt(90);
        public LicenseForm(string info)
        {
            // Must run before the text box is written below, because it creates machineIdTextBox.
            InitializeComponent();
            licenseInfo = info;
            string machineId = bft.qom(this);
            StringBuilder builder = new StringBuilder();
            // Cuts the identifier into four-character groups, and Substring throws if it is
            // shorter than four times the group count. A separator follows only groups whose index
            // is below GetIntAt(79): with six groups and a limit of five, the last group gets
            // none.
            for (int index = 0; index < ResourceTables.GetIntAt(6); index++)
            {
                builder.Append(machineId.Substring(index * 4, 4));
                if (index < ResourceTables.GetIntAt(79)) builder.Append(ConstantsHelper.occ(11532));
            }
            this.machineIdTextBox.Text = string.Concat(ConstantsHelper.occ(12778), info, ConstantsHelper.occ(12790), builder.ToString());
        }
        internal string GetSystemDriveValue()
        {
            string drive = default(string);
            string result = string.Empty;
            try
            {
                // Takes the first two characters of the folder's root as the drive and keeps the
                // fallback when the root is shorter.
                string root = Path.GetPathRoot(Environment.GetFolderPath(
                    (Environment.SpecialFolder)ResourceTables.GetIntAt(51)));
                drive = ConstantsHelper.occ(12802);
                if (root.Length >= 2) drive = root.Substring(0, 2);
                ManagementObject disk = new ManagementObject(string.Concat(ConstantsHelper.occ(12831), drive, ConstantsHelper.occ(12843)));
                // A null property value casts to a null result rather than empty, while any
                // exception leaves the empty string.
                result = (string)disk.Properties[ConstantsHelper.occ(12837)].Value;
            }
            catch
            {
            }
            return result;
        }
        internal string GetJoinedValues()
        {
            string result = string.Empty;
            try
            {
                using (ManagementObjectCollection.ManagementObjectEnumerator items = new ManagementObjectSearcher(ConstantsHelper.occ(12854)).Get().GetEnumerator())
                {
                    while (items.MoveNext())
                    {
                        ManagementObject item = (ManagementObject)items.Current;
                        // The separator goes only between items. If a later item throws, for
                        // example a null property, the values joined so far are still returned.
                        if (result.Length > 0) result += ConstantsHelper.occ(12870);
                        result += item[ConstantsHelper.occ(12864)].ToString();
                    }
                }
            }
            catch
            {
            }
            return result;
        }
        internal string GetFirstValueOne()
        {
            string result = string.Empty;
            try
            {
                // Flattens every property of every result, keeps those with the matching name and
                // takes the first value, so no match gives empty. A non-string value makes the
                // cast throw, which is caught.
                result = (from pair in new ManagementObjectSearcher(ConstantsHelper.occ(12884)).Get().Cast<ManagementObject>().SelectMany((item) => item.Properties.Cast<PropertyData>(), (item, property) => new
                {
                    Item = item,
                    Property = property
                })where String.Equals(pair.Property.Name, ConstantsHelper.occ(13163)) select (string)pair.Property.Value).FirstOrDefault() ?? string.Empty;
            }
            catch
            {
            }
            return result;
        }
        internal string GetFirstValueTwo()
        {
            string result = string.Empty;
            try
            {
                // Same property lookup as GetFirstValueOne, run against a different query.
                result = (from pair in new ManagementObjectSearcher(ConstantsHelper.occ(12922)).Get().Cast<ManagementObject>().SelectMany((item) => item.Properties.Cast<PropertyData>(), (item, property) => new
                {
                    Item = item,
                    Property = property
                })where String.Equals(pair.Property.Name, ConstantsHelper.occ(13163)) select (string)pair.Property.Value).FirstOrDefault() ?? string.Empty;
            }
            catch
            {
            }
            return result;
        }
        internal string GetFirstValueThree()
        {
            string result = string.Empty;
            try
            {
                // Same property lookup again, with a third query.
                result = (from pair in new ManagementObjectSearcher(ConstantsHelper.occ(12957)).Get().Cast<ManagementObject>().SelectMany((item) => item.Properties.Cast<PropertyData>(), (item, property) => new
                {
                    Item = item,
                    Property = property
                })where String.Equals(pair.Property.Name, ConstantsHelper.occ(13163)) select (string)pair.Property.Value).FirstOrDefault() ?? string.Empty;
            }
            catch
            {
            }
            return result;
        }
        internal string ComputeHash(string text)
        {
            byte[] hash = null;
            // The encoding comes from EncodingSource.pcy, so the same text can hash differently if
            // that encoding changes.
            byte[] data = EncodingSource.pcy().GetBytes(text);
            var md5 = new MD5CryptoServiceProvider();
            hash = md5.ComputeHash(data);
            md5.Clear();
            byte[] bytes = hash;
            StringBuilder builder = new StringBuilder();
            // Each of the 16 MD5 digest bytes is appended with the same format string.
            for (int index = 0; index < bytes.Length; index++)
            {
                byte value = bytes[index];
                builder.Append(value.ToString(ConstantsHelper.occ(12985)));
            }
            return builder.ToString();
        }
        internal bool MatchesStoredKey(string key)
        {
            var value = aso.poc(licenseInfo, 0);
            var threshold = KeyThreshold;
            // At or above the threshold, any key is accepted without being compared.
            if (value >= threshold)
            {
                return true;
            }
            string machineId = bft.qom(this).Replace(ConstantsHelper.occ(11532), string.Empty);
            // Separators are stripped from both sides, so grouping in the typed key does not
            // matter. The comparison is ordinal and case-sensitive, and key must not be null.
            if (String.Equals(bgx.qqu(this, machineId).Replace(ConstantsHelper.occ(11532), string.Empty), key.Replace(ConstantsHelper.occ(11532), string.Empty)))
            {
                return true;
            }
            return false;
        }
        private void OnOkClick(object sender, EventArgs e)
        {
            // okButton carries DialogResult.OK, so this click also starts a close, and keyAccepted
            // must be set here for OnFormClosing to allow it.
            if (MatchesStoredKey(keyTextBox.Text))
            {
                // The key is stored as typed, separators included.
                AppSettingsProvider.pao().LicenseKey = keyTextBox.Text;
                aly.pay();
                keyAccepted = true;
            }
            else
            {
                MessageBox.Show(bgz.qqy(), amo.pce(), MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetIntAt(21));
            }
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            var result = DialogResult;
            if (result == DialogResult.OK)
            {
                // Cancels only a close with an OK result and no accepted key, so a wrong key keeps
                // the dialog open. Cancel and the close box pass through.
                if (!keyAccepted)
                {
                    e.Cancel = true;
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets okButton as AcceptButton and cancelButton as CancelButton, so Enter runs the key
        /// check and Escape closes without it.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.machineIdTextBox = new TextBox();
            this.keyTextBox = new MaskedTextBox();
            this.infoLabel = new Label();
            this.titleLabel = new Label();
            this.SuspendLayout();
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new Point(ResourceTables.GetIntAt(80), ResourceTables.GetIntAt(81));
            this.okButton.Margin = new Padding(4);
            this.okButton.Name = ConstantsHelper.occ(12538);
            this.okButton.Size = new Size(ResourceTables.GetIntAt(37), ResourceTables.GetIntAt(58));
            this.okButton.TabIndex = 2;
            this.okButton.Text = ConstantsHelper.occ(12557);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(OnOkClick);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new Point(ResourceTables.GetIntAt(82), ResourceTables.GetIntAt(81));
            this.cancelButton.Margin = new Padding(4);
            this.cancelButton.Name = ConstantsHelper.occ(12575);
            this.cancelButton.Size = new Size(ResourceTables.GetIntAt(37), ResourceTables.GetIntAt(58));
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = ConstantsHelper.occ(12608);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.infoLabel.AutoSize = true;
            this.infoLabel.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.Location = new Point(ResourceTables.GetIntAt(74), ResourceTables.GetIntAt(74));
            this.infoLabel.Name = ConstantsHelper.occ(12581);
            this.infoLabel.Size = new Size(ResourceTables.GetIntAt(38), ResourceTables.GetIntAt(21));
            this.infoLabel.TabIndex = ResourceTables.GetIntAt(13);
            this.infoLabel.Text = ConstantsHelper.occ(13076);
            this.machineIdTextBox.BackColor = bhb.qrc();
            this.machineIdTextBox.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.machineIdTextBox.Location = new Point(ResourceTables.GetIntAt(83), ResourceTables.GetIntAt(39));
            this.machineIdTextBox.Multiline = true;
            this.machineIdTextBox.Name = ConstantsHelper.occ(13115);
            this.machineIdTextBox.ReadOnly = true;
            this.machineIdTextBox.Size = new Size(ResourceTables.GetIntAt(84), ResourceTables.GetIntAt(85));
            this.machineIdTextBox.TabIndex = 0;
            this.machineIdTextBox.TabStop = false;
            this.keyTextBox.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.keyTextBox.Location = new Point(ResourceTables.GetIntAt(83), ResourceTables.GetIntAt(86));
            this.keyTextBox.Mask = ConstantsHelper.occ(13012);
            this.keyTextBox.Name = ConstantsHelper.occ(13068);
            this.keyTextBox.Size = new Size(ResourceTables.GetIntAt(84), ResourceTables.GetIntAt(62));
            this.keyTextBox.TabIndex = 1;
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font(ConstantsHelper.occ(13090), ResourceTables.GetFloatAt(6), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new Point(ResourceTables.GetIntAt(74), ResourceTables.GetIntAt(87));
            this.titleLabel.Name = ConstantsHelper.occ(13124);
            this.titleLabel.Size = new Size(ResourceTables.GetIntAt(88), ResourceTables.GetIntAt(21));
            this.titleLabel.TabIndex = ResourceTables.GetIntAt(42);
            this.titleLabel.Text = ConstantsHelper.occ(13149);
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(ResourceTables.GetFloatAt(5), ResourceTables.GetFloatAt(3));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(ResourceTables.GetIntAt(89), ResourceTables.GetIntAt(68));
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.machineIdTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.keyTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ConstantsHelper.occ(12986);
            bfr.qoi(this, false);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ConstantsHelper.occ(13006);
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Set only in OnOkClick after a match and read by OnFormClosing.
        /// </summary>
        private bool keyAccepted;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.TextBox machineIdTextBox;
        private System.Windows.Forms.MaskedTextBox keyTextBox;
        private System.Windows.Forms.Label titleLabel;
        /// <summary>
        /// Set from the constructor argument and passed to aso.poc for the threshold check.
        /// </summary>
        private string licenseInfo = string.Empty;
    }
}
