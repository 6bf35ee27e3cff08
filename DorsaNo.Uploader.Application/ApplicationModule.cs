/*
 * Builds a new service collection that holds the status handler and the three services as
 * singletons. It binds the FolderWatch and Sftp sections to their settings types and registers a
 * transient writable wrapper for AppSettings.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Handler;
using DorsaNo.Uploader.Application.Service;

namespace DorsaNo.Uploader.Application;

public static class ApplicationModule
{
    public static IServiceCollection SetupApplicationModule(IConfiguration configuration)
    {
        var services = new ServiceCollection();
        ConfigureServices(services);
        services.Configure<FolderWatchSettings>(configuration.GetSection("FolderWatch"));
        services.Configure<SftpFileUploadSettings>(configuration.GetSection("Sftp"));
        // The root configuration is bound here, not a section, so AppSettings is filled from
        // top-level keys.
        services.Configure<AppSettings>(configuration);
        services.AddTransient<IWritableOptions<AppSettings>, WritableOptions<AppSettings>>();
        return services;
    }

    private static void ConfigureServices(ServiceCollection services)
    {
        // Handler
        services.AddSingleton<UploadStatusHandler>();
        // Services
        services.AddSingleton<FolderWatchService>();
        services.AddSingleton<FileUploaderService>();
        services.AddSingleton<AppSettingsService>();
    }
}
