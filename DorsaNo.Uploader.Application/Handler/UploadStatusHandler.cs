/*
 * Combines three readiness signals (folder chosen, credentials valid, internet reachable) into one
 * ReadyToUpload flag and one StatusChanged event. The folder and uploader services' ready events
 * are forwarded with the combined flag and the source's message, while CheckInternetConnectedAsync
 * probes connectivity and raises the event only when its result flips.
 */
using DorsaNo.Uploader.Application.Model;
using DorsaNo.Uploader.Application.Service;

namespace DorsaNo.Uploader.Application.Handler;

public delegate void StatusChanged(ReadyState state);

public class UploadStatusHandler
{
    private readonly FileUploaderService _fileUploaderService;
    private readonly FolderWatchService _folderWatchService;
    /// <summary>
    /// Static, so every instance reuses one client for the probes.
    /// </summary>
    private static readonly HttpClient _client = new();

    public StatusChanged OnStatusChanged;

    public bool FolderSelected => _folderWatchService.Ready;
    public bool InternetConnected { get; private set; }
    public bool ValidCredentials => _fileUploaderService.Ready;
    public bool ReadyToUpload => FolderSelected && InternetConnected && ValidCredentials;

    public UploadStatusHandler(FileUploaderService fileUploaderService, FolderWatchService folderWatchService)
    {
        _fileUploaderService = fileUploaderService;
        _folderWatchService = folderWatchService;

        _folderWatchService.OnReadyChanged += OnFolderWatchReadyChanged;
        _fileUploaderService.OnReadyChanged += OnFileUploaderReadyChanged;
    }

    private void OnFileUploaderReadyChanged(ReadyState state)
    {
        // The flag sent is the combined ReadyToUpload, not the uploader's own state.
        OnStatusChanged?.Invoke(new ReadyState(ReadyToUpload, state.Message));
    }

    private void OnFolderWatchReadyChanged(ReadyState state)
    {
        OnStatusChanged?.Invoke(new ReadyState(ReadyToUpload, state.Message));
    }

    public async Task CheckInternetConnectedAsync()
    {
        try
        {
            // The probe target comes from DORSANO_CONNECTIVITY_URI, falling back to the built-in
            // address when the variable is unset.
            HttpResponseMessage response = await _client.GetAsync(Environment.GetEnvironmentVariable("DORSANO_CONNECTIVITY_URI") ?? "https://www.connectivity.example");

            response.EnsureSuccessStatusCode(); // Will throw if status code is not 2xx

            // InternetConnected starts false, so the first successful probe raises the event while
            // a first failure raises nothing.
            if (!InternetConnected) // Significant change
            {
                InternetConnected = true;
                OnStatusChanged?.Invoke(new ReadyState(InternetConnected, "Internetverbinding actief"));
            }
        }
        catch (Exception)
        {
            if (InternetConnected) // Significant change
            {
                InternetConnected = false;
                OnStatusChanged?.Invoke(new ReadyState(false, "Geen internetverbinding"));
            }
        }
    }
}
