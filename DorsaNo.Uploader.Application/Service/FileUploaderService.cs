/*
 * Keeps one SFTP client, built from the Sftp settings, and uploads watched files into a remote
 * folder named after the local source folder. The constructor applies the current settings and
 * subscribes to later changes through a 300 ms debounce. Each applied change checks host and
 * credentials, decrypts the password and runs a test connection, and a client is kept only when
 * that test passes. Ready state goes out through OnReadyChanged, and upload progress and
 * completion go out through their own events. A static semaphore keeps the connection test and
 * uploads from running at the same time.
 */
using Microsoft.Extensions.Options;
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Model;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using Serilog;
using System.Runtime.CompilerServices;

namespace DorsaNo.Uploader.Application.Service;

public delegate void FileUploadProgressChanged(FileUploadProgress progress);

public delegate void FileUploadCompleted();

public delegate void ReadyChanged(ReadyState state);

public class FileUploaderService
{
    /// <summary>
    /// Inside the class this nested delegate hides the namespace-level one of the same name, so
    /// OnReadyChanged is typed with this one and outside callers refer to it as
    /// FileUploaderService.ReadyChanged.
    /// </summary>
    public delegate void ReadyChanged(ReadyState state);

    /// <summary>
    /// Static, so every instance shares it; an initial count of 1 lets only one holder at a time
    /// use or replace the client.
    /// </summary>
    private static readonly SemaphoreSlim _clientSemaphore = new(1);

    private readonly IOptionsMonitor<SftpFileUploadSettings> _fileUploadSettingsMonitor;

    private ConnectionInfo? _connectionInfo;

    private SftpClient? _client;

    public event FileUploadProgressChanged OnFileUploadProgress;

    public event FileUploadCompleted OnFileUploadCompleted;

    /// <summary>
    /// True once a connection test has passed and a client is stored; the client itself may still
    /// be disconnected.
    /// </summary>
    public bool Ready => _client != null;

    public string ReadyMessage { get; private set; } = string.Empty;

    public event ReadyChanged OnReadyChanged;

    public FileUploaderService(IOptionsMonitor<SftpFileUploadSettings> fileUploadSettingsMonitor)
    {
        try
        {
            // A failure here, for example from decrypting the password, is only logged so
            // construction still succeeds and later setting changes can recover.
            SftpUploadSettingsChanged(fileUploadSettingsMonitor.CurrentValue);
        }
        catch (Exception e)
        {
            Log.Warning(e, "Could not set initial SFTP settings, maybe not configured yet.");
        }
        fileUploadSettingsMonitor.OnChange(Debounce<SftpFileUploadSettings>(SftpUploadSettingsChanged));
        _fileUploadSettingsMonitor = fileUploadSettingsMonitor;
    }

    /// <summary>
    /// Blank host or credentials clear the connection info and report not ready without any network
    /// call. Otherwise the decrypted password is used for a test, and a failed test also clears the
    /// info.
    /// </summary>
    private void SftpUploadSettingsChanged(SftpFileUploadSettings options)
    {
        if (string.IsNullOrWhiteSpace(options.Host))
        {
            OnReadyChanged?.Invoke(new ReadyState(false, "SFTP host is niet gezet"));
            _connectionInfo = null;
            return;
        }

        if (string.IsNullOrWhiteSpace(options.Username) || string.IsNullOrWhiteSpace(options.Password))
        {
            OnReadyChanged?.Invoke(new ReadyState(false, "SFTP gebruikersnaam en/of wachtwoord is niet gezet"));
            _connectionInfo = null;
            return;
        }

        _connectionInfo = new PasswordConnectionInfo(options.Host, options.Port, options.Username, EncryptionHelper.TryDecryptPassword(options.Password));
        if (!TryConnect())
        {
            // With the info cleared, Connect and Disconnect log empty host and port, and a later
            // test returns false straight away.
            _connectionInfo = null;
        }
    }

    /// <summary>
    /// Each call bumps a shared counter and schedules a check after the delay; only the call whose
    /// number is still the latest when its delay ends runs func. Example: changes at 0 ms and 100
    /// ms get numbers 1 and 2. At 300 ms the counter is 2, so the first change is dropped, and the
    /// second runs at 400 ms.
    /// </summary>
    private static Action<T> Debounce<T>(Action<T> func, int milliseconds = 300)
    {
        int last = 0;
        return arg =>
        {
            var current = Interlocked.Increment(ref last);
            Task.Delay(milliseconds).ContinueWith(task =>
            {
                if (current == last) func(arg);
                task.Dispose();
            });
        };
    }

    /// <summary>
    /// Tests the given credentials against the configured host and port with a short-lived client,
    /// leaving the shared client and stored settings untouched. Returns null on success, otherwise
    /// a Dutch message that separates wrong credentials from other connection errors.
    /// </summary>
    public string? ValidateUserPassword(string username, string password)
    {
        try
        {
            var settings = _fileUploadSettingsMonitor.CurrentValue;
            if (string.IsNullOrEmpty(settings.Host))
            {
                return "Kan niet verbinden met sftp, adres ontbreekt";
            }

            using var connectionInfo = new PasswordConnectionInfo(settings.Host, settings.Port, username, password);
            using var client = new SftpClient(connectionInfo);
            client.Connect();
            client.Disconnect();
            return null;
        }
        catch (SshAuthenticationException e)
        {
            Log.Warning(e, "Authentication exception connecting to SFTP");
            return "Gebruikersnaam en/of wachtwoord zijn onjuist voor verbinden met SFTP";
        }
        catch (Exception e)
        {
            Log.Error(e, "Unknown error connecting to SFTP");
            return "Verbindingsfout met SFTP";
        }
    }

    /// <summary>
    /// Under the semaphore, drops the current client, proves the settings with a connect and
    /// disconnect, then stores a fresh unconnected client for uploads. On any failure it reports
    /// not ready, returns false and leaves _client null.
    /// </summary>
    private bool TryConnect()
    {
        try
        {
            if (_connectionInfo is null)
            {
                return false;
            }

            Log.Information("Connection test to SFTP: {host}:{port}", _connectionInfo.Host, _connectionInfo.Port);
            _clientSemaphore.Wait();
            // Cleared before the test, so a failed test leaves no stale client behind and Ready
            // turns false.
            _client?.Dispose();
            _client = null;
            using var client = new SftpClient(_connectionInfo);
            {
                client.Connect();
                client.Disconnect();
                Log.Information("Connection test to SFTP was succesfull", _connectionInfo.Host, _connectionInfo.Port);
                // The tested client is disposed when the using ends, so a separate new instance is
                // kept for later uploads.
                _client = new SftpClient(_connectionInfo);
                OnReadyChanged?.Invoke(new ReadyState(true, "Verbonden met SFTP"));
                return true;
            }
        }
        catch (SshAuthenticationException e)
        {
            Log.Warning(e, "Authentication error connecting to SFTP");
            OnReadyChanged?.Invoke(new ReadyState(false, "Authenticatie fout met SFTP"));
            return false;
        }
        catch (Exception e)
        {
            Log.Error(e, "Unknown error connecting to SFTP");
            OnReadyChanged?.Invoke(new ReadyState(false, "Verbindingsfout met SFTP"));
            return false;
        }
        finally
        {
            _clientSemaphore.Release();
        }
    }

    /// <summary>
    /// Does nothing when no client is stored.
    /// </summary>
    public void Disconnect()
    {
        Log.Information("Disconnected from SFTP: {host}:{port}", _connectionInfo?.Host, _connectionInfo?.Port);
        _client?.Disconnect();
    }

    public void Connect()
    {
        Log.Information("Connecting to SFTP: {host}:{port}", _connectionInfo?.Host, _connectionInfo?.Port);
        _client?.Connect();
    }

    /// <summary>
    /// Returns false instead of throwing for any failure, so a caller can skip the file and try it
    /// again later. The acquired flag keeps a cancelled wait from releasing a slot it never took.
    /// </summary>
    public async Task<bool> UploadFileAsync(WatchFolder folder, string filePath, CancellationToken cancellationToken = default)
    {
        if (_client is null)
        {
            Log.Warning("SFTP client is not connected");
            return false;
        }

        var acquired = false;
        try
        {
            await _clientSemaphore.WaitAsync(cancellationToken);
            acquired = true;
            if (!_client.IsConnected)
            {
                // The client is connected here when needed, so an upload also works without an
                // earlier Connect call.
                await _client.ConnectAsync(cancellationToken);
            }
            return await SendFileToSftp(folder, filePath, cancellationToken);
        }
        catch (IOException e) when (e.Message.Contains("used by another process", StringComparison.OrdinalIgnoreCase))
        {
            Log.Warning("File in use {filePath}", filePath);
            return false;
        }
        catch (Exception e)
        {
            Log.Error(e, "Error uploading file");
            return false;
        }
        finally
        {
            if (acquired)
            {
                _clientSemaphore.Release();
            }
        }
    }

    /// <summary>
    /// The remote target is a relative path made from the last segment of the source folder, e.g.
    /// source C:\scan\inbox and file a.pdf give inbox/a.pdf, unless that name is taken.
    /// FileShare.None keeps other processes off the local file while it is read; a file already
    /// open elsewhere throws the IOException handled by the caller.
    /// </summary>
    private async Task<bool> SendFileToSftp(WatchFolder folder, string filePath, CancellationToken cancellationToken)
    {
        if (_client == null)
        {
            Log.Warning("SFTP client is not connected");
            return false;
        }

        Log.Information("Opening file {filePath} for upload", filePath);
        string destinationFolder = new DirectoryInfo(folder.SourceFolderName).Name;
        string destinationFilePath = GetDestinationPath(_client, Path.GetFileName(filePath), destinationFolder);
        using FileStream fileStream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
        {
            const int bufferSize = 32768;
            byte[] memoryBuffer = new byte[bufferSize];
            long totalReadBytesCount = 0;
            long fileSize = fileStream.Length;
            Log.Information("Uploading file {filePath} to SFTP", filePath);
            using var sftpFileStream = await _client.OpenAsync(destinationFilePath, FileMode.OpenOrCreate, FileAccess.Write, cancellationToken);
            {
                // The loop stops at the length read at open, or on a zero-byte read. For an empty
                // file it never runs, so there is no division by zero, and completion is still
                // raised. Progress is a whole percent: 50,000 of 200,000 bytes gives 25.
                while (totalReadBytesCount < fileSize)
                {
                    int readBytesCount = await fileStream.ReadAsync(memoryBuffer, cancellationToken);
                    if (readBytesCount == 0)
                        break;

                    await sftpFileStream.WriteAsync(memoryBuffer, 0, readBytesCount, cancellationToken);
                    totalReadBytesCount += readBytesCount;
                    OnFileUploadProgress?.Invoke(new FileUploadProgress(filePath, (int)(totalReadBytesCount * 100 / fileSize)));
                }
            }
            Log.Information("File {filePath} uploaded to SFTP", filePath);
            OnFileUploadCompleted?.Invoke();
            return true;
        }
    }

    /// <summary>
    /// Finds a free remote name with one existence check per try: the plain name first, then 'name
    /// (0).ext', 'name (1).ext' and so on. Example: if report.pdf and report (0).pdf exist, the
    /// result is report (1).pdf.
    /// </summary>
    private static string GetDestinationPath(SftpClient client, string fileName, string destinationFolder)
    {
        string extension = Path.GetExtension(fileName);
        string destinationFilePath = destinationFolder + "/" + fileName;
        if (!client.Exists(destinationFilePath))
        {
            return destinationFilePath;
        }
        string newFileName = Path.GetFileNameWithoutExtension(fileName) + " (0)" + extension;
        destinationFilePath = destinationFolder + "/" + newFileName;
        int count = 1;
        while (client.Exists(destinationFilePath))
        {
            newFileName = $"{Path.GetFileNameWithoutExtension(fileName)} ({count}){extension}";
            destinationFilePath = destinationFolder + "/" + newFileName;
            count++;
        }
        return destinationFilePath;
    }
}
