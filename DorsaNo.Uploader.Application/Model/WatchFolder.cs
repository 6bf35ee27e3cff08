namespace DorsaNo.Uploader.Application.Model;

/// <summary>
/// Folders that needs to be watched.
/// </summary>
/// <param name="SourceFolderName">The local folder</param>
/// <param name="DestinationFolderName">The server folder</param>
public record WatchFolder(string SourceFolderName, string DestinationFolderName);
