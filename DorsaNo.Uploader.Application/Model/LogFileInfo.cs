namespace DorsaNo.Uploader.Application.Model;

/// <summary>
/// A log file, as listed on the Logs tab.
/// </summary>
public record LogFileInfo(string FileName, string FilePath);
