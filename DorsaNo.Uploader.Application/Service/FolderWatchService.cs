/*
 * Watches a configured root folder, which a helper expands into watch folders that each pair a
 * source folder to scan with a destination folder for finished files. CheckFoldersAsync uploads
 * each allowed, ready top-level file through FileUploaderService. After a successful upload it
 * moves the file to the destination under a free name and raises OnFileUploaded. The folder
 * setting is applied at construction and again, debounced, on each change, and OnReadyChanged
 * reports a selected folder, no selection or a missing folder. GetWatchFolderCounts totals the
 * files and bytes found in the source folders.
 */
using Microsoft.Extensions.Options;
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Model;
using Serilog;
using System.Collections.Concurrent;

namespace DorsaNo.Uploader.Application.Service;

public class FolderWatchService
{
    private readonly FileUploaderService _fileUploaderService;

    /// <summary>
    /// A bag keeps no order, so watch folders may be checked in any order.
    /// </summary>
    private readonly ConcurrentBag<WatchFolder> _watchFolders = new();

    private string? _currentWatchFolder;

    public delegate void FileUploaded(string fileName, long fileSize, bool success);

    public delegate void SyncedFilesCountChanged(int syncedFilesCount);

    /// <summary>
    /// Stays true after the first non-blank path is applied, because blank paths are ignored later
    /// and never clear it.
    /// </summary>
    public bool IsRunning => !string.IsNullOrWhiteSpace(_currentWatchFolder);


    // Event om te melden dat de service bestanden heeft geupload
    public event FileUploaded? OnFileUploaded;

    public bool Ready => !string.IsNullOrWhiteSpace(_currentWatchFolder);

    public event FileUploaderService.ReadyChanged OnReadyChanged;

    public FolderWatchService(FileUploaderService fileUploaderService, IOptionsMonitor<FolderWatchSettings> watchFolderOptionsMonitor)
    {
        _fileUploaderService = fileUploaderService;
        try
        {
            UpdateWatchFolder(watchFolderOptionsMonitor.CurrentValue);
        }
        catch (Exception e)
        {
            Log.Warning(e, "Could not set initial watch folder, maybe not configured yet.");
        }
        // Same debounce as in FileUploaderService: within 300 ms of quiet only the last settings
        // change is applied.
        watchFolderOptionsMonitor.OnChange(Debounce<FolderWatchSettings>(UpdateWatchFolder));
    }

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
    /// Returns null when the folder is usable, otherwise a Dutch message for a blank path, a
    /// missing folder or a failed write.
    /// </summary>
    public static string? ValidateWatchFolder(string folderPath)
    {
        if (string.IsNullOrWhiteSpace(folderPath))
        {
            return "Map mag niet leeg zijn";
        }
        if (!Directory.Exists(folderPath))
        {
            return "Map bestaat niet";
        }
        try
        {
            // Write access is proven by creating and removing a probe file with a random name, so
            // no file of the user's is replaced.
            var probeFilePath = Path.Combine(folderPath, Path.GetRandomFileName());
            File.Create(probeFilePath).Dispose();
            File.Delete(probeFilePath);
        }
        catch (Exception e)
        {
            return "Kan niet schrijven naar map: " + e.Message;
        }
        return null;
    }

    public void UpdateWatchFolder(FolderWatchSettings settings)
    {
        // Returns early for a blank path or the path already in use, so repeated change notices do
        // not rebuild the folder list.
        if (string.IsNullOrWhiteSpace(settings.FolderPath) || _currentWatchFolder == settings.FolderPath)
        {
            return;
        }
        var folders = FolderWatchHelper.GenerateWatchFolderPaths(settings.FolderPath);
        _watchFolders.Clear();
        foreach (var folder in folders)
        {
            _watchFolders.Add(folder);
        }
        _currentWatchFolder = settings.FolderPath;
        OnReadyChanged?.Invoke(new ReadyState(true, $"Map '{settings.FolderPath}' geselecteerd"));
    }

    /// <summary>
    /// Only the top level of each source folder is read. A file that is skipped or fails to upload
    /// stays where it is and is picked up again on a later call. A missing source folder is
    /// reported and the rest are still checked.
    /// </summary>
    public async Task CheckFoldersAsync(CancellationToken cancellationToken = default)
    {
        if (_watchFolders.IsEmpty)
        {
            OnReadyChanged?.Invoke(new ReadyState(false, "Geen map geselecteerd om te synchroniseren"));
            return;
        }

        foreach (var watchFolder in _watchFolders.ToArray())
        {
            if (!Directory.Exists(watchFolder.SourceFolderName))
            {
                OnReadyChanged?.Invoke(new ReadyState(false, "Folder " + watchFolder.SourceFolderName + " bestaat niet"));
                continue;
            }

            var sourceFilePaths = Directory.GetFiles(watchFolder.SourceFolderName);
            if (sourceFilePaths.Length > 0)
            {
                // The connection is opened only when the folder has files, but the finally below
                // disconnects in every case.
                _fileUploaderService.Connect();
            }
            try
            {
                foreach (string filePath in sourceFilePaths)
                {
                    Log.Information("Starting upload of file: {filePath}", filePath);
                    if (!FolderWatchHelper.IsFileAllowed(filePath))
                    {
                        Log.Warning("File {filePath} is not allowed for upload", filePath);
                        continue;
                    }

                    if (!FileReadyHelper.FileIsReadyForUpload(filePath))
                    {
                        Log.Warning("File {filePath} is not ready for upload", filePath);
                        continue;
                    }

                    if (!await _fileUploaderService.UploadFileAsync(watchFolder, filePath, cancellationToken))
                    {
                        Log.Warning("File {filePath} could not be uploaded", filePath);
                        continue;
                    }
                    FileInfo fileInfo = new FileInfo(filePath);
                    string originalFileName = Path.GetFileName(filePath);
                    // The size is read before the move, since the file is no longer at filePath
                    // afterwards.
                    long fileSize = fileInfo.Length;
                    // Avoids overwriting an earlier file with the same name in the destination
                    // folder.
                    string fileName = GetUniqueDestinationFileName(watchFolder.DestinationFolderName, Path.GetFileName(filePath));
                    string destinationFilePath = Path.Combine(watchFolder.DestinationFolderName, fileName);
                    // Moved only after a successful upload; a move failure still disconnects below.
                    File.Move(filePath, destinationFilePath);
                    OnFileUploaded?.Invoke(originalFileName, fileSize, true);
                }
            }
            finally
            {
                _fileUploaderService.Disconnect();
            }
        }
    }

    public (int fileCount, long totalFileSize) GetWatchFolderCounts()
    {
        var fileCount = 0;
        var totalFileSize = 0L;
        foreach (WatchFolder dir in _watchFolders)
        {
            // Counts files in subfolders too, while the upload scan looks at the top level only.
            // A missing folder is skipped, as in the upload scan.
            if (!Directory.Exists(dir.SourceFolderName))
            {
                continue;
            }
            var files = Directory.GetFiles(dir.SourceFolderName, "*", SearchOption.AllDirectories);
            fileCount += files.Length;
            // Each file's length is read again from disk, and the total is summed as a long.
            totalFileSize += files.Select(x => new FileInfo(x)).Sum(x => x.Length);
        }
        return (fileCount, totalFileSize);
    }

    /// <summary>
    /// Returns a bare file name; the caller combines it with the directory.
    /// </summary>
    private static string GetUniqueDestinationFileName(string directory, string destinationFileName)
    {
        string extension = Path.GetExtension(destinationFileName);
        if (!File.Exists(Path.Combine(directory, destinationFileName)))
        {
            return destinationFileName;
        }
        // Example: if a.txt and a (0).txt exist in the directory, the loop tries a (1).txt and
        // returns it when it is free; this matches the remote naming in FileUploaderService.
        var fileName = Path.GetFileNameWithoutExtension(destinationFileName) + " (0)" + extension;
        int count = 1;
        while (File.Exists(Path.Combine(directory, fileName)))
        {
            fileName = $"{Path.GetFileNameWithoutExtension(destinationFileName)} ({count}){extension}";
            count++;
        }
        return fileName;
    }
}
