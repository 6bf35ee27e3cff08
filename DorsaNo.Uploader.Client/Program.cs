using DorsaNo.Uploader.Application;
using DorsaNo.Uploader.Application.Handler;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Service;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace DorsaNo.Uploader.Client
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            using var services = CreateServices();
            _ = RunChecksAsync(services.GetRequiredService<UploadStatusHandler>(), services.GetRequiredService<FolderWatchService>());
            System.Windows.Forms.Application.Run(services.GetRequiredService<Upload>());
        }

        /// <summary>
        /// Creates the app-data folder, the log and the configuration, which reloads when
        /// appsettings.json changes, and registers the services with the form.
        /// </summary>
        public static ServiceProvider CreateServices()
        {
            ApplicationFileHelper.Initialize();
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File(ApplicationFileHelper.GetPath(Path.Combine("Logs", "FTPlog.txt")), rollingInterval: RollingInterval.Day)
                .CreateLogger();
            Log.Information("DorsaNo Uploader started");

            var configuration = new ConfigurationBuilder()
                .AddJsonFile(ApplicationFileHelper.GetPath("appsettings.json"), optional: false, reloadOnChange: true)
                .Build();
            var services = ApplicationModule.SetupApplicationModule(configuration);
            services.AddSingleton<Upload>();
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// Checks the internet connection and scans the watch folders again and again, on a
        /// background thread, for as long as the program runs.
        /// </summary>
        private static Task RunChecksAsync(UploadStatusHandler uploadStatusHandler, FolderWatchService folderWatchService)
        {
            return Task.Run(async () =>
            {
                while (true)
                {
                    try
                    {
                        await uploadStatusHandler.CheckInternetConnectedAsync();
                        await folderWatchService.CheckFoldersAsync();
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Error while checking the connection and the watch folders");
                    }
                    await Task.Delay(TimeSpan.FromSeconds(5));
                }
            });
        }
    }
}
