/*
 * Connects the injected folder-watch, settings, uploader and status services to a tray-resident
 * Windows Forms window. The constructor fills the settings fields from the current settings,
 * subscribes to the services' events and binds an upload history list to the grid. Each event
 * handler passes its control updates through Invoke. On load, the form downloads a text body from
 * a URI and stores it as the upload host. Closing the window by the user only hides it to the
 * tray, while the tray menu's close item ends the application. The Logs tab lists log files, shows
 * the selected file's contents and copies that file to the clipboard.
 */
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Handler;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Model;
using DorsaNo.Uploader.Application.Service;
using Serilog;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace DorsaNo.Uploader.Client
{
    public partial class Upload : Form
    {
        private readonly FolderWatchService _folderWatchService;
        private readonly AppSettingsService _appSettingsService;
        private readonly FileUploaderService _fileUploaderService;
        private readonly UploadStatusHandler _uploadStatusHandler;
        /// <summary>
        /// A BindingList raises change notifications, so each record added here appears as a new
        /// grid row without rebinding.
        /// </summary>
        private BindingList<UploadedFileInfo> _fileHistory;

        /// <summary>
        /// Read once when the type is first used: the environment variable wins, otherwise the
        /// default address is used; the response body becomes the upload host.
        /// </summary>
        private static readonly string _uploaderUri = Environment.GetEnvironmentVariable("DORSANO_UPLOADER_URI") ?? "https://www.dorsano.nl/uploader.txt";
        private const string _dorsaNoUri = "https://www.dorsano.nl";
        /// <summary>
        /// Stands in for a stored password in the box; the Enter and login handlers compare the box
        /// text against it to tell whether the user typed a new one.
        /// </summary>
        private const string _passwordPlaceholder = "********";

        public Upload(
            FolderWatchService folderWatchService,
            AppSettingsService appSettingsService,
            FileUploaderService fileUploaderService,
            UploadStatusHandler uploadStatusHandler)
        {
            _fileUploaderService = fileUploaderService;
            _uploadStatusHandler = uploadStatusHandler;
            _folderWatchService = folderWatchService;
            _appSettingsService = appSettingsService;

            Icon = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location);

            InitializeComponent();

            // maximize venster niet toelaten
            MaximizeBox = false;

            // instellingen laden
            tb_LocalFolder.Text = _appSettingsService.Current.FolderWatch.FolderPath;

            // uploader loginnaam en wachtwoord
            tbUploaderLogin.Text = _appSettingsService.Current.Sftp.Username;
            // Only whether a password is stored is shown; the stored value itself never goes into
            // the text box.
            var hasPassword = !string.IsNullOrWhiteSpace(_appSettingsService.Current.Sftp.Password);
            tbUploaderWachtwoord.Text = hasPassword
                ? _passwordPlaceholder
                : String.Empty;

            // toon het totaal bestanden en bestandsgrootte
            lbl_file_sizes_total.Text = FormatFileSize(0L);

            // subscriptions toevoegen voor upload status
            _fileUploaderService.OnFileUploadProgress += OnFileUploadProgress;
            // These handlers assume the form handle exists when the events fire; only the status
            // handler checks IsHandleCreated before calling Invoke.
            _fileUploaderService.OnFileUploadCompleted += OnFileUploadCompleted;
            _folderWatchService.OnFileUploaded += OnFileUploaded;
            _uploadStatusHandler.OnStatusChanged += OnUploadStatusChanged;

            _fileHistory = [];

            // Binding generates one column per record property, and the lookups below find the
            // columns by those property names, so renaming a property of UploadedFileInfo breaks
            // them.
            uploadHistoryTable.DataSource = _fileHistory;
            uploadHistoryTable.ReadOnly = true;
            uploadHistoryTable.AllowUserToAddRows = false;
            uploadHistoryTable.AllowUserToDeleteRows = false;
            uploadHistoryTable.AllowUserToOrderColumns = false;
            uploadHistoryTable.AllowUserToResizeColumns = true;
            uploadHistoryTable.AllowUserToResizeRows = true;

            uploadHistoryTable.Columns["FileName"].HeaderText = "Bestand";
            uploadHistoryTable.Columns["FileName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            uploadHistoryTable.Columns["FileSize"].HeaderText = "Grootte";
            uploadHistoryTable.Columns["FileSize"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            uploadHistoryTable.Columns["Result"].HeaderText = "Resultaat";
            uploadHistoryTable.Columns["Result"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }

        /// <summary>
        /// One history row: FileSize holds text already formatted by FormatFileSize, and Result is
        /// either "Uploaded" or "Error".
        /// </summary>
        public record UploadedFileInfo(
            string FileName,
            string FileSize,
            string Result);

        private void OnFileUploadCompleted()
        {
            Invoke(() =>
            {
                lblStatus.Text = "Verbonden";
            });
        }

        private void OnFileUploaded(
            string fileName,
            long fileSize,
            bool success)
        {
            Invoke(() =>
            {
                // log de upload
                _fileHistory.Add(new UploadedFileInfo(
                    fileName,
                    FormatFileSize(fileSize),
                    success ? "Uploaded" : "Error")
                );
                // Unlike the history row, this line shows the raw byte count, e.g. "a.pdf - 1536 -
                // Uploaded".
                txtbx_output.Text = $"{fileName} - {fileSize} - {(success ? "Uploaded" : "Error")}";

                // update bestanden counters
                UpdateFileCounts();
            });
        }

        private void OnFileUploadProgress(
            FileUploadProgress progress)
        {
            Invoke(() =>
            {
                lblStatus.Text = "Uploaden";
                // Percentage must stay within 0 to 100, the default range of both bars, or the
                // Value setter throws.
                uploadProgressBig.Value = progress.Percentage;
                uploadProgressStatusBar.Value = progress.Percentage;
            });
        }

        private void Btn_localFolderSelect_Click(object sender, EventArgs e)
        {
            // bladerdialog tonen
            using var dialog = new FolderBrowserDialog();
            // A new dialog is created on each click; the designer's folderBrowserDialog1 is not
            // used here.
            var result = dialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                var selectedPath = dialog.SelectedPath;

                // A null result means the folder is accepted; any other value is shown as the
                // error and nothing is saved.
                var error = FolderWatchService.ValidateWatchFolder(selectedPath);
                if (error != null)
                {
                    MessageBox.Show(
                        error,
                        "Fout",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }

                _appSettingsService.SetWatchPath(selectedPath);
                tb_LocalFolder.Text = selectedPath;
            }
        }

        private void Lbl_linkdorsano_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                // UseShellExecute lets the operating system open the address in the default
                // browser instead of treating it as an executable.
                var ps = new ProcessStartInfo(_dorsaNoUri)
                {
                    UseShellExecute = true,
                };
                // Mono's shell execute opens no URL, so on Linux the desktop's opener is started.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    ps = new ProcessStartInfo("xdg-open", _dorsaNoUri);
                }
                Process.Start(ps);
            }
            catch (Exception ex)
            {
                // Failing to open the browser is only logged, so the click never surfaces an error
                // to the user.
                Log.Error(ex, "Error trying to open browser to dorsano");
            }
        }

        private void Btn_login_Click(object sender, EventArgs e)
        {
            // The untouched placeholder stands for the stored password, which is kept.
            var password = tbUploaderWachtwoord.Text == _passwordPlaceholder
                ? EncryptionHelper.TryDecryptPassword(_appSettingsService.Current.Sftp.Password)
                : tbUploaderWachtwoord.Text;
            // The credentials are validated before anything is saved; a non-null error string
            // stops the handler with the settings unchanged.
            var error = _fileUploaderService.ValidateUserPassword(
                tbUploaderLogin.Text,
                password);
            if (error != null)
            {
                MessageBox.Show(
                    error,
                    "Fout",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }

            MessageBox.Show(
                "Inloggegevens opgeslagen",
                "Succes",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            // The success message is shown first, and the login and resolved password are stored
            // only after the user dismisses it.
            _appSettingsService.UpdateLogin(
                tbUploaderLogin.Text,
                password);
        }

        private void NotifyIcon1_DoubleClick(object? sender, EventArgs e)
        {
            // The window was hidden when minimized, so it is shown again and then taken out of the
            // minimized state.
            Show();
            WindowState = FormWindowState.Normal;
        }

        private void Upload_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                // Minimizing hides the window, leaving only the tray icon to bring it back.
                Hide();
            }
        }

        private async void Upload_Load(object sender, EventArgs e)
        {
            try
            {
                // Exceptions are caught here because one escaping an async void handler would be
                // raised on the UI context.
                await UpdateSftpHostAsync();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not get upload host from server {uri}", _uploaderUri);
            }
        }

        private async Task UpdateSftpHostAsync()
        {
            using var httpClient = new HttpClient();
            using var response = await httpClient.GetAsync(_uploaderUri);

            // On a non-success status the stored host is left unchanged.
            if (!response.IsSuccessStatusCode)
            {
                Log.Error("Could not get upload host from server {uri}", _uploaderUri);
                return;
            }

            var content = await response.Content.ReadAsStringAsync();
            // The whole response body is passed on as the host, without trimming or checks.
            _appSettingsService.UpdateHost(content);
        }

        private void OnUploadStatusChanged(ReadyState state)
        { 
            if (!IsHandleCreated)
            {
                // Form handle not created yet, cannot invoke yet
                return;
            }

            Invoke(() =>
            {
                UpdateFileCounts();

                // update status
                lblStatus.Text = state.Ready ? "Verbonden" : state.Message;
                // Each flag maps to green when true and red when false; the status text shows the
                // handler's message only when not ready.
                lblStatus.ForeColor = GetColorForStatusType(state.Ready);
                labelConfiguredFolder.ForeColor = GetColorForStatusType(_uploadStatusHandler.FolderSelected);
                labelStatusConnectedInternet.ForeColor = GetColorForStatusType(_uploadStatusHandler.InternetConnected);
                labelConnectToSftp.ForeColor = GetColorForStatusType(_uploadStatusHandler.ValidCredentials);
                labelReadyForUpload.ForeColor = GetColorForStatusType(_uploadStatusHandler.ReadyToUpload);
            });
        }

        private static Color GetColorForStatusType(
            bool ready)
        {
            // The red matches the link color of the status bar label.
            return ready
                ? Color.FromArgb(116, 155, 18)
                : Color.FromArgb(207, 47, 9);
        }

        private static string FormatFileSize(
            long bytes)
        {
            var sizeSuffixes = new[] { "B", "KB", "MB", "GB", "TB" };
            var counter = 0;
            // Integer division drops the remainder at each step, e.g. 1536 bytes gives counter 1
            // and bytes 1, shown as "1 KB"; anything of 1024 TB or more stays in TB, and 0 gives
            // "0 B".
            while (bytes >= 1024 && counter < sizeSuffixes.Length - 1)
            {
                counter++;
                bytes /= 1024;
            }

            return $"{bytes:0.##} {sizeSuffixes[counter]}";
        }
        private void UpdateFileCounts()
        {
            // Counts are fetched again from the watch service on every call, so each status change
            // or upload refreshes them.
            var (fileCount, totalSize) = _folderWatchService.GetWatchFolderCounts();
            lbl_files_local.Text = fileCount.ToString();
            lbl_file_sizes_total.Text = FormatFileSize(totalSize);
        }

        private void refreshLogFiles_Click(object sender, EventArgs e)
        {
            // Newest-named files come first because the list is sorted on file name in descending
            // order.
            var files = LogFileHelper.FindLogs()
                .OrderByDescending(x => x.FileName)
                .ToList();

            // With no logs found the combo box keeps whatever list it showed before.
            if (files.Count > 0)
            {
                // The members are set before DataSource, so the first SelectedValueChanged already
                // gives the path.
                logFilesComboBox.DisplayMember = "FileName";
                logFilesComboBox.ValueMember = "FilePath";
                logFilesComboBox.DataSource = files;
                // Selecting the first entry raises SelectedValueChanged, which loads that file's
                // contents into the text box.
                logFilesComboBox.SelectedIndex = 0;
                logFilesComboBox.Refresh();
            }
        }

        private void logFilesComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // The pattern also fails on a null selection, which disables the copy button.
            if (logFilesComboBox.SelectedValue is not string filePath)
            {
                copyLogFileButton.Enabled = false;
                return;
            }

            logContentsTextBox.Text = LogFileHelper.GetLogContents(filePath);
            copyLogFileButton.Enabled = true;
        }

        private void copyLogFileButton_Click(object sender, EventArgs e)
        {
            // The selected path is placed on the clipboard as a file drop list, so the file itself
            // can be pasted into a folder.
            var filePaths = new System.Collections.Specialized.StringCollection
            {
                logFilesComboBox.SelectedValue as string
            };
            Clipboard.SetFileDropList(filePaths);
        }

        private void tbUploaderWachtwoord_Enter(object sender, EventArgs e)
        {
            // Clearing the placeholder on entry means the login handler then uses whatever the
            // user types instead of the stored password.
            if (tbUploaderWachtwoord.Text == _passwordPlaceholder)
            {
                tbUploaderWachtwoord.Text = String.Empty;
            }
        }

        private void Upload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are turned into hiding; other reasons, such as
            // Application.Exit or Windows shutdown, close the form normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                trayIcon.Visible = true;
                // minimize to tray
                Hide();
                // Cancelling keeps the form and its event subscriptions alive while it sits in the
                // tray.
                e.Cancel = true;
            }
        }

        private void trayMenuItemOpen_Click(object sender, EventArgs e)
        {
            // Only shows the window; unlike the double-click handler it does not reset
            // WindowState.
            Show();
        }

        private void trayMenuItemClose_Click(object sender, EventArgs e)
        {
            Close();
            // Application.Exit closes forms with the ApplicationExitCall reason, which the
            // FormClosing handler lets through, so the application actually ends.
            System.Windows.Forms.Application.Exit();
        }
    } // einde partial class
}
