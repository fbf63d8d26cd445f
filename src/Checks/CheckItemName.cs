/*
 * Holds check names as constants; each string equals the Name of one check class, so it can serve
 * as a key for the ordinal InstallationCheckList indexer.
 */
namespace Viewer.InstallerBootstrapper.Checks {
    internal static class CheckItemName {
        internal const string Processor = "Processor";
        internal const string OperatingSystem = "Operating System";
        internal const string WebViewInstallation = "Microsoft WebView 2 Installation";
        internal const string ViewerInstallation = "ADSD Installer";
        internal const string WebviewOfflineInstaller = "WebView2 Offline Installer";
    }
}
