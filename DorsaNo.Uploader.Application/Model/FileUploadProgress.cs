namespace DorsaNo.Uploader.Application.Model;

/// <summary>
/// How far the upload of one file is.
/// </summary>
/// <param name="FilePath">The local file being uploaded</param>
/// <param name="Percentage">The part sent so far, 0 to 100</param>
public record FileUploadProgress(string FilePath, int Percentage);
