using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Viewer.InstallerBootstrapper.Checks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Viewer.InstallerBootstrapper.Tests {

    /// <summary>
    /// The stand-in Windows host of the tests: a fresh current folder holding the installation
    /// media, and a registry store of the test run's own, as stubs/start lays them for a run.
    /// </summary>
    internal static class Host {
        internal const string ProcessorKey = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";
        internal const string WebViewKey =
            @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
        private const string OfflineInstallerFile = "MicrosoftEdgeWebView2RuntimeInstallerX64.exe";

        private static readonly string Stubs =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        internal static readonly string StandInOfflineInstaller = Path.Combine(Stubs, OfflineInstallerFile);

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        static Host() {
            // Mono reads this once, when the registry is first touched: the machine's own store is
            // never written.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
            Environment.SetEnvironmentVariable("PATH", Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        private static string NewFolder()
            => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// A null offline installer, processor or WebView2 version leaves that one out.
        /// </summary>
        internal static void Prepare(bool media = true, string offlineInstaller = null, string processor = "AMD64",
                                     string webView = null, string windowsVersion = "10.0.19045") {
            Environment.SetEnvironmentVariable("WINDOWS_VERSION", windowsVersion);
            Directory.SetCurrentDirectory(NewFolder());
            if (media)
                File.WriteAllText(AdsdInstallerCheck.InstallerFile, "stand-in package");
            if (offlineInstaller != null) {
                // File.Exists takes the backslash as part of the name; Process.Start makes it a folder.
                Directory.CreateDirectory("Prerequisites");
                symlink(offlineInstaller, "Prerequisites/" + OfflineInstallerFile);
                symlink(offlineInstaller, @"Prerequisites\" + OfflineInstallerFile);
            }
            SetValue(ProcessorKey, "PROCESSOR_ARCHITECTURE", processor);
            SetValue(WebViewKey, "pv", webView);
        }

        private static void SetValue(string key, string name, string value) {
            if (value == null) {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
                return;
            }
            using (var registryKey = Registry.LocalMachine.CreateSubKey(key))
                registryKey.SetValue(name, value);
        }

        /// <summary>
        /// The lines the stand-in msiexec wrote; it runs apart from the test, so this waits for them.
        /// </summary>
        internal static string[] InstallLog() {
            for (var tries = 0; tries < 100 && !File.Exists("msiexec.log"); tries++)
                Thread.Sleep(100);
            return File.ReadAllLines("msiexec.log");
        }
    }
}
