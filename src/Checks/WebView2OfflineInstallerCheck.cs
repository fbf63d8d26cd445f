/*
 * Checks for the bundled WebView2 runtime installer and, as a fix, runs it elevated and waits for
 * it to finish.
 */
using System.Diagnostics;
using System.IO;

namespace Viewer.InstallerBootstrapper.Checks {

    public class WebView2OfflineInstallerCheck : IInstallationCheck, IFixable {
        private const string InstallerFile =
            @"Prerequisites\MicrosoftEdgeWebView2RuntimeInstallerX64.exe";

        public string Message { get; private set; }
        public CheckStatus Status { get; private set; }
        public string Name => "WebView2 Offline Installer";
        public string Description => "Checking for WebView2 offline installation media";

        public CheckStatus Run() {
            // A present installer marks the check Fixable rather than Pass, since the runtime
            // still has to be installed from it.
            Status = File.Exists(InstallerFile) ? CheckStatus.Fixable : CheckStatus.Fail;
            Message = Status == CheckStatus.Fixable ? "Installing WebView2" :
                                                      "No local WebView2 installation media was found. " +
                                                      "The installers can be found at the following link " +
                                                      "https://developer.microsoft.com/en-us/microsoft-" +
                                                      "edge/webview2?form=MA13LH#download";

            return Status;
        }

        public bool TryPerformFix() {
            // The file is checked again because the fix can be called without a fresh Run.
            if (!File.Exists(InstallerFile)) return false;

            // The runas verb asks Windows to start the installer with administrator rights; the
            // call blocks until the installer exits, and only exit code 0 counts as success.
            using (var installer = Process.Start(new ProcessStartInfo {
                FileName = InstallerFile,
                Verb = "runas"
            })) {

                if (installer == null)
                    return false;

                installer.WaitForExit();

                return installer.ExitCode == 0;
            }
        }
    }
}
