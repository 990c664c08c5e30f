using System;


using System.ComponentModel;

using System.Diagnostics;

using System.IO;


using System.Reflection;

using System.Runtime.InteropServices;

using System.Windows.Forms;



using DevExpress.XtraEditors;

using NorneZo;



using IxdeTec.Common.Utils;



namespace App.Storage

{
    internal class AboutForm : XtraForm

    {

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label FormProductName;

        private System.Windows.Forms.Label FormInfoCopyright;

        private System.Windows.Forms.PictureBox pictureBoxIcon;

        private System.Windows.Forms.Label lbFormInfoCompanyName;

        private System.Windows.Forms.Label FormCompanyName;

        private System.Windows.Forms.Button button1;

        private System.Windows.Forms.TextBox txtVersion;

        private System.Windows.Forms.Label LicenseKey;

        private System.Windows.Forms.Label label1;



        public AboutForm()

        {
            this.InitializeComponent();

            var assembly = Assembly.GetExecutingAssembly();
            var assemblyName = assembly.GetName();

            this.FormProductName.Text = String.Format("{0} {1}",
                              CustomAttributeExtractor.GetAssemblyTitle(assemblyName),
                              ProductNameGetter.GetProductName());

            // IntPtr.Size is 8 only in a 64-bit process, so this suffix reflects how the current
            // process runs, not how any file on disk was built.
            if (IntPtr.Size == 8)
                this.FormProductName.Text += ConstantsHelper.GetString(2737);
            else
                this.FormProductName.Text += ConstantsHelper.GetString(2766);

            // Default text, kept when the assembly has no AssemblyCopyrightAttribute; if there are
            // several, the first one wins.
            var copyright = ConstantsHelper.GetString(11532);
            var attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length > 0)
            {
                copyright = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
            this.FormInfoCopyright.Text = copyright;

            // In debug mode the company label shows a path and the license key is shown; otherwise
            // the key label is cleared.
            if (Program.isDebugMode)
            {
                this.FormCompanyName.Text = Program.pendingPath;
                this.LicenseKey.Text = AppSettingsProvider.Licensed.LicenseKey;
            }
            else
            {
                this.FormCompanyName.Text = ConstantsHelper.GetString(2759);
                this.LicenseKey.Text = string.Empty;
            }

            var versionProdInfo = FileVersionInfo.GetVersionInfo(Path.Combine(ExecutingLocation.GetPath(), ConstantsHelper.GetString(2781)));

            var appProdName = String.Format(ConstantsHelper.GetString(2768), Path.GetFileNameWithoutExtension(versionProdInfo.FileName), versionProdInfo.FileVersion);
            // Unlike the process check above, this reads the file's own header, so the suffix
            // describes the file; FileStream throws if the file is missing or unreadable.
            if (this.Is64BitExecutable(versionProdInfo.FileName))
            {
                appProdName = appProdName + ConstantsHelper.GetString(2737);
            }
            else
            {
                appProdName = appProdName + ConstantsHelper.GetString(2766);
            }
            // This first line has no leading newline; SetTextBox puts one before each later line,
            // so the box never starts with a blank line.
            this.txtVersion.AppendText(appProdName);

            this.SetTextBox();
        }



        private void SetTextBox()

        {

            // Directory.GetFiles throws if the folder is missing; no matches means no extra lines.
            var files = Directory.GetFiles(Path.Combine(ExecutingLocation.GetPath(), DirectoryLocator.GetDirectory()), ConstantsHelper.GetString(2791));

            foreach (var file in files)

            {

                var versionProdInfo = FileVersionInfo.GetVersionInfo(file);



                var appProdName = String.Format(ConstantsHelper.GetString(2768), Path.GetFileNameWithoutExtension(versionProdInfo.FileName), versionProdInfo.FileVersion);



                if (this.Is64BitExecutable(versionProdInfo.FileName))

                {

                    appProdName = appProdName + ConstantsHelper.GetString(2737);

                }

                else

                {

                    appProdName = appProdName + ConstantsHelper.GetString(2766);

                }



                this.txtVersion.AppendText(Environment.NewLine);

                this.txtVersion.AppendText(appProdName);

            }

        }



        private unsafe Boolean Is64BitExecutable(string path)

        {

            var result = false;



            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))

            {

                // Read the DOS header to locate the PE header

                var buffer = new byte[sizeof(DosHeader)];

                stream.Read(buffer, 0, buffer.Length);

                var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);

                var header = (DosHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(DosHeader));

                handle.Free();

                var peHeaderOffset = header.NewHeaderOffset;



                // NewHeaderOffset, the last DOS header field, points at the PE header.
                stream.Seek(peHeaderOffset, SeekOrigin.Begin);

                buffer = new byte[4];

                // Skips the four-byte signature that opens the PE header, leaving the stream at
                // the COFF file header.
                stream.Read(buffer, 0, 4);



                // Machine field of the file header

                buffer = new byte[5];

                // Only the first two bytes, the little-endian Machine field, are compared; a value
                // matching neither pair below gives false.
                stream.Read(buffer, 0, 5);



                if (buffer[0] == 0 && buffer[1] == ResourceTables.GetIntAt(45))

                {

                    result = true;

                }

                else if (buffer[0] == ResourceTables.GetIntAt(8) && buffer[1] == ResourceTables.GetIntAt(181))

                {

                    result = true;

                }



                stream.Close();

            }



            return result;

        }

        private void Button1Click(object sender, EventArgs e)
        {
            // The designer also sets button1.DialogResult, so the dialog closes with OK either
            // way.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)

        {

            if (disposing && (this.components != null))

            {

                this.components.Dispose();

            }



            base.Dispose(disposing);

        }

        /// <summary>
        /// Sizes, positions, tab indices and font sizes are looked up from ResourceTables instead
        /// of literals, so changing a control's layout means changing the index passed here.
        /// </summary>
        private void InitializeComponent()
        {
            this.FormProductName = new System.Windows.Forms.Label();
            this.FormInfoCopyright = new System.Windows.Forms.Label();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.lbFormInfoCompanyName = new System.Windows.Forms.Label();
            this.FormCompanyName = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.LicenseKey = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // FormProductName
            // 
            this.FormProductName.AutoSize = true;
            this.FormProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormProductName.Location = new System.Drawing.Point(ResourceTables.GetIntAt(132), ResourceTables.GetIntAt(182));
            this.FormProductName.Margin = new System.Windows.Forms.Padding(3);
            this.FormProductName.Name = "FormProductName";
            this.FormProductName.Size = new System.Drawing.Size(ResourceTables.GetIntAt(72), ResourceTables.GetIntAt(21));
            this.FormProductName.TabIndex = 0;
            this.FormProductName.Text = "Application Name";
            // 
            // FormInfoCopyright
            // 
            this.FormInfoCopyright.AutoSize = true;
            this.FormInfoCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormInfoCopyright.Location = new System.Drawing.Point(ResourceTables.GetIntAt(132), ResourceTables.GetIntAt(61));
            this.FormInfoCopyright.Margin = new System.Windows.Forms.Padding(3);
            this.FormInfoCopyright.Name = "FormInfoCopyright";
            this.FormInfoCopyright.Size = new System.Drawing.Size(ResourceTables.GetIntAt(183), ResourceTables.GetIntAt(21));
            this.FormInfoCopyright.TabIndex = 4;
            this.FormInfoCopyright.Text = "Copyright";
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BackgroundImage = ImageLoader.GetImage();
            this.pictureBoxIcon.Image = LogoLoader.GetLogo();
            this.pictureBoxIcon.Location = new System.Drawing.Point(ResourceTables.GetIntAt(104), ResourceTables.GetIntAt(182));
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(ResourceTables.GetIntAt(43), ResourceTables.GetIntAt(43));
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxIcon.TabIndex = ResourceTables.GetIntAt(13);
            this.pictureBoxIcon.TabStop = false;
            // 
            // lbFormInfoCompanyName
            // 
            this.lbFormInfoCompanyName.AutoSize = true;
            this.lbFormInfoCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFormInfoCompanyName.Location = new System.Drawing.Point(ResourceTables.GetIntAt(184), ResourceTables.GetIntAt(185));
            this.lbFormInfoCompanyName.Margin = new System.Windows.Forms.Padding(3);
            this.lbFormInfoCompanyName.Name = "lbFormInfoCompanyName";
            this.lbFormInfoCompanyName.Size = new System.Drawing.Size(ResourceTables.GetIntAt(186), ResourceTables.GetIntAt(21));
            this.lbFormInfoCompanyName.TabIndex = ResourceTables.GetIntAt(42);
            this.lbFormInfoCompanyName.Text = ConstantsHelper.GetString(2849);
            // 
            // FormCompanyName
            // 
            this.FormCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormCompanyName.Location = new System.Drawing.Point(ResourceTables.GetIntAt(187), ResourceTables.GetIntAt(185));
            this.FormCompanyName.Margin = new System.Windows.Forms.Padding(3);
            this.FormCompanyName.Name = "FormCompanyName";
            this.FormCompanyName.Size = new System.Drawing.Size(ResourceTables.GetIntAt(188), ResourceTables.GetIntAt(21));
            this.FormCompanyName.TabIndex = ResourceTables.GetIntAt(79);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(ResourceTables.GetIntAt(92), ResourceTables.GetIntAt(153));
            this.button1.Margin = new System.Windows.Forms.Padding(5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(ResourceTables.GetIntAt(37), ResourceTables.GetIntAt(58));
            this.button1.TabIndex = ResourceTables.GetIntAt(6);
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Button1Click);
            // 
            // txtVersion
            // 
            this.txtVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(1), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(ResourceTables.GetIntAt(104), ResourceTables.GetIntAt(189));
            this.txtVersion.Multiline = true;
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(ResourceTables.GetIntAt(190), ResourceTables.GetIntAt(191));
            this.txtVersion.TabIndex = ResourceTables.GetIntAt(59);
            // 
            // LicenseKey
            // 
            this.LicenseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LicenseKey.Location = new System.Drawing.Point(ResourceTables.GetIntAt(187), ResourceTables.GetIntAt(10));
            this.LicenseKey.Margin = new System.Windows.Forms.Padding(3);
            this.LicenseKey.Name = "LicenseKey";
            this.LicenseKey.Size = new System.Drawing.Size(ResourceTables.GetIntAt(192), ResourceTables.GetIntAt(21));
            this.LicenseKey.TabIndex = ResourceTables.GetIntAt(140);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(ResourceTables.GetIntAt(184), ResourceTables.GetIntAt(10));
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(ResourceTables.GetIntAt(64), ResourceTables.GetIntAt(21));
            this.label1.TabIndex = ResourceTables.GetIntAt(52);
            this.label1.Text = ConstantsHelper.GetString(2986);
            // 
            // DlgAbout
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(ResourceTables.GetIntAt(193), ResourceTables.GetIntAt(194));
            this.Controls.Add(this.LicenseKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.FormCompanyName);
            this.Controls.Add(this.lbFormInfoCompanyName);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.FormInfoCopyright);
            this.Controls.Add(this.FormProductName);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloatAt(3), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Mirrors the 64-byte DOS header field for field, so that sizeof sizes the read buffer and
        /// Marshal.PtrToStructure maps it; field order must not change. Trace: 2 magic bytes plus
        /// 13 ushorts reach 28, Reserved adds 8 to 36, the two OEM fields reach 40, OemReservedData
        /// adds 20, so NewHeaderOffset sits at offset 60.
        /// </summary>
        private unsafe struct DosHeader
        {
            public fixed byte Magic[2];
            public ushort LastPageBytes;
            public ushort PageCount;
            public ushort RelocCount;
            public ushort HeaderParagraphs;
            public ushort MinAlloc;
            public ushort MaxAlloc;
            public ushort InitSs;
            public ushort InitSp;
            public ushort Checksum;
            public ushort InitIp;
            public ushort InitCs;
            public ushort RelocTableOffset;
            public ushort OverlayNumber;
            public fixed ushort Reserved[4];
            public ushort OemId;
            public ushort OemInfo;
            public fixed ushort OemReservedData[10];
            public int NewHeaderOffset;
        }
    }
}
