namespace DorsaNo.Uploader.Client
{
    partial class Upload
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Upload));
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            txtbx_output = new TextBox();
            uploadProgressBig = new ProgressBar();
            pictureBox1 = new PictureBox();
            lbl_file_sizes_total = new Label();
            lbl_files_local = new Label();
            label3 = new Label();
            lbl_nmb_of_files = new Label();
            history = new TabPage();
            uploadHistoryTable = new DataGridView();
            tabInstellingen = new TabPage();
            statusBox = new GroupBox();
            labelReadyForUpload = new Label();
            labelConnectToSftp = new Label();
            labelConfiguredFolder = new Label();
            labelStatusConnectedInternet = new Label();
            groupBox1 = new GroupBox();
            tbUploaderLogin = new TextBox();
            tbUploaderWachtwoord = new TextBox();
            label2 = new Label();
            label1 = new Label();
            btn_login = new Button();
            groupBoxLocalSettings = new GroupBox();
            lbl_localfolder = new Label();
            tb_LocalFolder = new TextBox();
            btn_localFolderSelect = new Button();
            tabLogs = new TabPage();
            copyLogFileButton = new Button();
            logFilesComboBox = new ComboBox();
            refreshLogFiles = new Button();
            logContentsTextBox = new TextBox();
            trayIcon = new NotifyIcon(components);
            trayMenu = new ContextMenuStrip(components);
            trayMenuItemOpen = new ToolStripMenuItem();
            trayMenuItemClose = new ToolStripMenuItem();
            folderBrowserDialog1 = new FolderBrowserDialog();
            openFileDialog1 = new OpenFileDialog();
            statusStrip1 = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            uploadProgressStatusBar = new ToolStripProgressBar();
            toolStripStatusLabel2 = new ToolStripStatusLabel();
            lblVersion = new Label();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            history.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)uploadHistoryTable).BeginInit();
            tabInstellingen.SuspendLayout();
            statusBox.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBoxLocalSettings.SuspendLayout();
            tabLogs.SuspendLayout();
            trayMenu.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(history);
            tabControl1.Controls.Add(tabInstellingen);
            tabControl1.Controls.Add(tabLogs);
            tabControl1.Location = new Point(-2, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(476, 454);
            tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(lblVersion);
            tabPage1.Controls.Add(txtbx_output);
            tabPage1.Controls.Add(uploadProgressBig);
            tabPage1.Controls.Add(pictureBox1);
            tabPage1.Controls.Add(lbl_file_sizes_total);
            tabPage1.Controls.Add(lbl_files_local);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(lbl_nmb_of_files);
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(468, 426);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Uploader";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtbx_output
            // 
            txtbx_output.Location = new Point(32, 265);
            txtbx_output.Multiline = true;
            txtbx_output.Name = "txtbx_output";
            txtbx_output.Size = new Size(412, 49);
            txtbx_output.TabIndex = 43;
            // 
            // uploadProgressBig
            // 
            uploadProgressBig.Location = new Point(32, 320);
            uploadProgressBig.Name = "uploadProgressBig";
            uploadProgressBig.Size = new Size(412, 23);
            uploadProgressBig.TabIndex = 41;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(86, 80);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(288, 73);
            pictureBox1.TabIndex = 39;
            pictureBox1.TabStop = false;
            // 
            // lbl_file_sizes_total
            // 
            lbl_file_sizes_total.Location = new Point(225, 226);
            lbl_file_sizes_total.Name = "lbl_file_sizes_total";
            lbl_file_sizes_total.Size = new Size(90, 15);
            lbl_file_sizes_total.TabIndex = 38;
            lbl_file_sizes_total.Text = "tellen...";
            lbl_file_sizes_total.TextAlign = ContentAlignment.TopRight;
            // 
            // lbl_files_local
            // 
            lbl_files_local.Location = new Point(225, 211);
            lbl_files_local.Name = "lbl_files_local";
            lbl_files_local.Size = new Size(90, 15);
            lbl_files_local.TabIndex = 37;
            lbl_files_local.Text = "tellen...";
            lbl_files_local.TextAlign = ContentAlignment.TopRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            label3.Location = new Point(150, 226);
            label3.Name = "label3";
            label3.Size = new Size(45, 15);
            label3.TabIndex = 36;
            label3.Text = "Grootte";
            // 
            // lbl_nmb_of_files
            // 
            lbl_nmb_of_files.AutoSize = true;
            lbl_nmb_of_files.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            lbl_nmb_of_files.Location = new Point(150, 211);
            lbl_nmb_of_files.Name = "lbl_nmb_of_files";
            lbl_nmb_of_files.Size = new Size(73, 15);
            lbl_nmb_of_files.TabIndex = 35;
            lbl_nmb_of_files.Text = "# bestanden";
            // 
            // history
            // 
            history.Controls.Add(uploadHistoryTable);
            history.Location = new Point(4, 24);
            history.Name = "history";
            history.Padding = new Padding(3);
            history.Size = new Size(468, 426);
            history.TabIndex = 2;
            history.Text = "Historie";
            history.UseVisualStyleBackColor = true;
            // 
            // uploadHistoryTable
            // 
            uploadHistoryTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            uploadHistoryTable.EditMode = DataGridViewEditMode.EditProgrammatically;
            uploadHistoryTable.Location = new Point(0, 0);
            uploadHistoryTable.Name = "uploadHistoryTable";
            uploadHistoryTable.Size = new Size(468, 426);
            uploadHistoryTable.TabIndex = 1;
            // 
            // tabInstellingen
            // 
            tabInstellingen.Controls.Add(statusBox);
            tabInstellingen.Controls.Add(groupBox1);
            tabInstellingen.Controls.Add(groupBoxLocalSettings);
            tabInstellingen.Location = new Point(4, 24);
            tabInstellingen.Name = "tabInstellingen";
            tabInstellingen.Padding = new Padding(3);
            tabInstellingen.Size = new Size(468, 426);
            tabInstellingen.TabIndex = 1;
            tabInstellingen.Text = "Instellingen";
            tabInstellingen.UseVisualStyleBackColor = true;
            // 
            // statusBox
            // 
            statusBox.Controls.Add(labelReadyForUpload);
            statusBox.Controls.Add(labelConnectToSftp);
            statusBox.Controls.Add(labelConfiguredFolder);
            statusBox.Controls.Add(labelStatusConnectedInternet);
            statusBox.Location = new Point(6, 141);
            statusBox.Name = "statusBox";
            statusBox.Size = new Size(451, 206);
            statusBox.TabIndex = 5;
            statusBox.TabStop = false;
            statusBox.Text = "Status";
            // 
            // labelReadyForUpload
            // 
            labelReadyForUpload.AutoSize = true;
            labelReadyForUpload.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            labelReadyForUpload.Location = new Point(7, 159);
            labelReadyForUpload.Name = "labelReadyForUpload";
            labelReadyForUpload.Size = new Size(133, 20);
            labelReadyForUpload.TabIndex = 3;
            labelReadyForUpload.Text = "Klaar voor upload";
            // 
            // labelConnectToSftp
            // 
            labelConnectToSftp.AutoSize = true;
            labelConnectToSftp.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            labelConnectToSftp.Location = new Point(6, 116);
            labelConnectToSftp.Name = "labelConnectToSftp";
            labelConnectToSftp.Size = new Size(123, 20);
            labelConnectToSftp.TabIndex = 2;
            labelConnectToSftp.Text = "Verbonden SFTP";
            // 
            // labelConfiguredFolder
            // 
            labelConfiguredFolder.AutoSize = true;
            labelConfiguredFolder.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            labelConfiguredFolder.Location = new Point(7, 75);
            labelConfiguredFolder.Name = "labelConfiguredFolder";
            labelConfiguredFolder.Size = new Size(108, 20);
            labelConfiguredFolder.TabIndex = 1;
            labelConfiguredFolder.Text = "Map ingesteld";
            // 
            // labelStatusConnectedInternet
            // 
            labelStatusConnectedInternet.AutoSize = true;
            labelStatusConnectedInternet.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            labelStatusConnectedInternet.Location = new Point(6, 35);
            labelStatusConnectedInternet.Name = "labelStatusConnectedInternet";
            labelStatusConnectedInternet.Size = new Size(177, 20);
            labelStatusConnectedInternet.TabIndex = 0;
            labelStatusConnectedInternet.Text = "Verbonden met internet";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tbUploaderLogin);
            groupBox1.Controls.Add(tbUploaderWachtwoord);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(btn_login);
            groupBox1.Location = new Point(6, 58);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(451, 77);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Account instellingen";
            // 
            // tbUploaderLogin
            // 
            tbUploaderLogin.BorderStyle = BorderStyle.FixedSingle;
            tbUploaderLogin.Location = new Point(149, 22);
            tbUploaderLogin.Margin = new Padding(3, 2, 3, 2);
            tbUploaderLogin.Name = "tbUploaderLogin";
            tbUploaderLogin.Size = new Size(209, 23);
            tbUploaderLogin.TabIndex = 4;
            // 
            // tbUploaderWachtwoord
            // 
            tbUploaderWachtwoord.BorderStyle = BorderStyle.FixedSingle;
            tbUploaderWachtwoord.Location = new Point(149, 47);
            tbUploaderWachtwoord.Margin = new Padding(3, 2, 3, 2);
            tbUploaderWachtwoord.Name = "tbUploaderWachtwoord";
            tbUploaderWachtwoord.Size = new Size(209, 23);
            tbUploaderWachtwoord.TabIndex = 5;
            tbUploaderWachtwoord.UseSystemPasswordChar = true;
            tbUploaderWachtwoord.Enter += tbUploaderWachtwoord_Enter;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(7, 49);
            label2.Name = "label2";
            label2.Size = new Size(124, 15);
            label2.TabIndex = 4;
            label2.Text = "Uploader wachtwoord";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(7, 24);
            label1.Name = "label1";
            label1.Size = new Size(85, 15);
            label1.TabIndex = 3;
            label1.Text = "Uploader login";
            // 
            // btn_login
            // 
            btn_login.FlatStyle = FlatStyle.Flat;
            btn_login.Location = new Point(364, 22);
            btn_login.Name = "btn_login";
            btn_login.Size = new Size(81, 48);
            btn_login.TabIndex = 2;
            btn_login.Text = "Inloggen";
            btn_login.UseVisualStyleBackColor = true;
            btn_login.Click += Btn_login_Click;
            // 
            // groupBoxLocalSettings
            // 
            groupBoxLocalSettings.Controls.Add(lbl_localfolder);
            groupBoxLocalSettings.Controls.Add(tb_LocalFolder);
            groupBoxLocalSettings.Controls.Add(btn_localFolderSelect);
            groupBoxLocalSettings.Location = new Point(6, 6);
            groupBoxLocalSettings.Name = "groupBoxLocalSettings";
            groupBoxLocalSettings.Size = new Size(451, 46);
            groupBoxLocalSettings.TabIndex = 3;
            groupBoxLocalSettings.TabStop = false;
            groupBoxLocalSettings.Text = "Lokale instellingen";
            // 
            // lbl_localfolder
            // 
            lbl_localfolder.AutoSize = true;
            lbl_localfolder.Location = new Point(7, 20);
            lbl_localfolder.Name = "lbl_localfolder";
            lbl_localfolder.Size = new Size(68, 15);
            lbl_localfolder.TabIndex = 3;
            lbl_localfolder.Text = "Lokale map";
            // 
            // tb_LocalFolder
            // 
            tb_LocalFolder.BorderStyle = BorderStyle.FixedSingle;
            tb_LocalFolder.Location = new Point(149, 16);
            tb_LocalFolder.Name = "tb_LocalFolder";
            tb_LocalFolder.Size = new Size(209, 23);
            tb_LocalFolder.TabIndex = 0;
            // 
            // btn_localFolderSelect
            // 
            btn_localFolderSelect.FlatStyle = FlatStyle.Flat;
            btn_localFolderSelect.Font = new Font("Segoe UI", 9F);
            btn_localFolderSelect.Location = new Point(364, 16);
            btn_localFolderSelect.Name = "btn_localFolderSelect";
            btn_localFolderSelect.Size = new Size(81, 23);
            btn_localFolderSelect.TabIndex = 1;
            btn_localFolderSelect.Text = "Bladeren";
            btn_localFolderSelect.UseVisualStyleBackColor = true;
            btn_localFolderSelect.Click += Btn_localFolderSelect_Click;
            // 
            // tabLogs
            // 
            tabLogs.Controls.Add(copyLogFileButton);
            tabLogs.Controls.Add(logFilesComboBox);
            tabLogs.Controls.Add(refreshLogFiles);
            tabLogs.Controls.Add(logContentsTextBox);
            tabLogs.Location = new Point(4, 24);
            tabLogs.Name = "tabLogs";
            tabLogs.Padding = new Padding(3);
            tabLogs.Size = new Size(468, 426);
            tabLogs.TabIndex = 3;
            tabLogs.Text = "Logs";
            tabLogs.UseVisualStyleBackColor = true;
            // 
            // copyLogFileButton
            // 
            copyLogFileButton.Enabled = false;
            copyLogFileButton.Location = new Point(360, 397);
            copyLogFileButton.Name = "copyLogFileButton";
            copyLogFileButton.Size = new Size(102, 23);
            copyLogFileButton.TabIndex = 3;
            copyLogFileButton.Text = "Kopieer bestand";
            copyLogFileButton.UseVisualStyleBackColor = true;
            copyLogFileButton.Click += copyLogFileButton_Click;
            // 
            // logFilesComboBox
            // 
            logFilesComboBox.FormattingEnabled = true;
            logFilesComboBox.Location = new Point(3, 6);
            logFilesComboBox.Name = "logFilesComboBox";
            logFilesComboBox.Size = new Size(378, 23);
            logFilesComboBox.TabIndex = 2;
            logFilesComboBox.SelectedValueChanged += logFilesComboBox_SelectedValueChanged;
            // 
            // refreshLogFiles
            // 
            refreshLogFiles.Location = new Point(387, 6);
            refreshLogFiles.Name = "refreshLogFiles";
            refreshLogFiles.Size = new Size(75, 23);
            refreshLogFiles.TabIndex = 1;
            refreshLogFiles.Text = "Verversen";
            refreshLogFiles.UseVisualStyleBackColor = true;
            refreshLogFiles.Click += refreshLogFiles_Click;
            // 
            // logContentsTextBox
            // 
            logContentsTextBox.Location = new Point(3, 43);
            logContentsTextBox.Multiline = true;
            logContentsTextBox.Name = "logContentsTextBox";
            logContentsTextBox.ScrollBars = ScrollBars.Vertical;
            logContentsTextBox.Size = new Size(462, 348);
            logContentsTextBox.TabIndex = 0;
            // 
            // trayIcon
            // 
            trayIcon.BalloonTipText = "DorsaNo Uploader";
            trayIcon.BalloonTipTitle = "DorsaNo Uploader";
            trayIcon.ContextMenuStrip = trayMenu;
            trayIcon.Icon = (Icon)resources.GetObject("trayIcon.Icon");
            trayIcon.Text = "DorsaNo Uploader";
            trayIcon.Visible = true;
            trayIcon.DoubleClick += NotifyIcon1_DoubleClick;
            // 
            // trayMenu
            // 
            trayMenu.Items.AddRange(new ToolStripItem[] { trayMenuItemOpen, trayMenuItemClose });
            trayMenu.Name = "contextMenuStrip1";
            trayMenu.Size = new Size(122, 48);
            // 
            // trayMenuItemOpen
            // 
            trayMenuItemOpen.Name = "trayMenuItemOpen";
            trayMenuItemOpen.Size = new Size(121, 22);
            trayMenuItemOpen.Text = "Openen";
            trayMenuItemOpen.Click += trayMenuItemOpen_Click;
            // 
            // trayMenuItemClose
            // 
            trayMenuItemClose.Name = "trayMenuItemClose";
            trayMenuItemClose.Size = new Size(121, 22);
            trayMenuItemClose.Text = "Afsluiten";
            trayMenuItemClose.Click += trayMenuItemClose_Click;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { lblStatus, uploadProgressStatusBar, toolStripStatusLabel2 });
            statusStrip1.Location = new Point(0, 451);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(471, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(39, 17);
            lblStatus.Text = "Status";
            // 
            // uploadProgressStatusBar
            // 
            uploadProgressStatusBar.Name = "uploadProgressStatusBar";
            uploadProgressStatusBar.Size = new Size(225, 16);
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.IsLink = true;
            toolStripStatusLabel2.LinkColor = Color.FromArgb(207, 47, 9);
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new Size(190, 17);
            toolStripStatusLabel2.Spring = true;
            toolStripStatusLabel2.Text = "www.dorsano.nl";
            toolStripStatusLabel2.TextAlign = ContentAlignment.MiddleRight;
            toolStripStatusLabel2.Click += Lbl_linkdorsano_LinkClicked;
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(404, 408);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(61, 15);
            lblVersion.TabIndex = 44;
            lblVersion.Text = "v20250224";
            // 
            // Upload
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(471, 473);
            Font = new Font("Segoe UI", 9F);
            Controls.Add(statusStrip1);
            Controls.Add(tabControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "Upload";
            Text = "DorsaNo Uploader";
            FormClosing += Upload_FormClosing;
            Load += Upload_Load;
            Resize += Upload_Resize;
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            history.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)uploadHistoryTable).EndInit();
            tabInstellingen.ResumeLayout(false);
            statusBox.ResumeLayout(false);
            statusBox.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBoxLocalSettings.ResumeLayout(false);
            groupBoxLocalSettings.PerformLayout();
            tabLogs.ResumeLayout(false);
            tabLogs.PerformLayout();
            trayMenu.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabInstellingen;
        private Button btn_localFolderSelect;
        private TextBox tb_LocalFolder;
        private GroupBox groupBoxLocalSettings;
        private Label lbl_localfolder;
        private Label lbl_file_sizes_total;
        public Label lbl_nmb_of_files;
        public Label label3;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private Button btn_login;
        private TextBox tbUploaderLogin;
        private TextBox tbUploaderWachtwoord;
        private Label label2;
        private Label label1;
        public Label lbl_files_local;
        private ProgressBar uploadProgressBig;
        private TextBox txtbx_output;
        private NotifyIcon trayIcon;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private TabPage history;
        private DataGridView uploadHistoryTable;
        private TabPage tabLogs;
        private Button refreshLogFiles;
        private TextBox logContentsTextBox;
        private ComboBox logFilesComboBox;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;
        private ToolStripProgressBar uploadProgressStatusBar;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private GroupBox statusBox;
        private Label labelStatusConnectedInternet;
        private Label labelConfiguredFolder;
        private Label labelReadyForUpload;
        private Label labelConnectToSftp;
        private Button copyLogFileButton;
        private ContextMenuStrip trayMenu;
        private ToolStripMenuItem trayMenuItemOpen;
        private ToolStripMenuItem trayMenuItemClose;
        private Label lblVersion;
    }
}
