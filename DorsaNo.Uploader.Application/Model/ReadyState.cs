namespace DorsaNo.Uploader.Application.Model;

/// <summary>
/// Whether a part is ready, with the message to show for it.
/// </summary>
public record ReadyState(bool Ready, string Message);
