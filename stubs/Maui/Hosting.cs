// Stands in for MAUI hosting: the builder that MauiProgram configures, and the app it builds for the text window.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Hosting
{
    public class MauiApp(IServiceProvider services)
    {
        public static MauiAppBuilder CreateBuilder() => new();

        internal Application CreateApplication() => services.GetRequiredService<Application>();
    }

    public class MauiAppBuilder : ILoggingBuilder
    {
        public IServiceCollection Services { get; } = new ServiceCollection();
        public ILoggingBuilder Logging => this;

        public MauiApp Build()
        {
            AppInfo.SetCurrent(new HostAppInfo());
            DeviceInfo.SetCurrent(new HostDeviceInfo());
            FilePicker.SetDefault(new HostFilePicker());
            Browser.SetDefault(new HostBrowser());
            return new MauiApp(Services.BuildServiceProvider());
        }
    }

    public interface IFontCollection
    {
        IFontCollection AddFont(string filename, string alias);
    }

    public static class FontsMauiAppBuilderExtensions
    {
        /// <summary>
        /// Unlike MAUI, which registers the fonts so they can be drawn, this only records them as
        /// an alias-to-file dictionary singleton.
        /// </summary>
        public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection> configure)
        {
            var fonts = new FontCollection();
            configure(fonts);
            builder.Services.AddSingleton(fonts);
            return builder;
        }

        class FontCollection : Dictionary<string, string>, IFontCollection
        {
            public IFontCollection AddFont(string filename, string alias)
            {
                Add(alias, filename);
                return this;
            }
        }
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    using Microsoft.Maui.Hosting;

    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application
        {
            builder.Services.AddSingleton<Application, TApp>();
            return builder;
        }
    }
}
