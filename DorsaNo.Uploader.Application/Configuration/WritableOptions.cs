/*
 * Adds write-back to the options pattern: Update runs a caller's edit on the snapshot's settings
 * object and then rewrites appsettings.json in the application data folder with that whole object,
 * while Value reads the monitor's current value.
 */
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using DorsaNo.Uploader.Application.Helper;

namespace DorsaNo.Uploader.Application.Configuration;

public interface IWritableOptions<out T> : IOptions<T> where T : class, new()
{
    void Update(Action<T> applyChanges);
}

public class WritableOptions<T> : IWritableOptions<T> where T : class, new()
{
    private readonly IOptionsMonitor<T> _options;
    private readonly IOptionsSnapshot<T> _snapshot;
    private readonly string _filePath;

    public WritableOptions(
        IOptionsMonitor<T> options,
        IOptionsSnapshot<T> snapshot)
    {
        _filePath = ApplicationFileHelper.GetPath("appsettings.json");
        _options = options;
        _snapshot = snapshot;
    }

    public T Value => _options.CurrentValue;

    public void Update(Action<T> applyChanges)
    {
        var settings = _snapshot.Value;
        applyChanges(settings);
        SaveToFile();
    }

    private void SaveToFile()
    {
        // The whole object is written, indented, replacing the file; the folder must already
        // exist, which ApplicationFileHelper.Initialize ensures.
        var json = JsonConvert.SerializeObject(_snapshot.Value, Formatting.Indented);
        File.WriteAllText(_filePath, json);
    }
}
