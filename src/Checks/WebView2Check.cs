/*
 * Decides whether the WebView2 runtime is present by reading its version from the registry. When
 * it is absent, a nested check list holding only the offline installer check is run, and its
 * combined status and messages become this check's result, so a missing runtime is Fixable when
 * local media exist and Fail otherwise. TryPerformFix hands over to that nested list.
 */
using System;
using System.Security;
using Microsoft.Win32;

namespace Viewer.InstallerBootstrapper.Checks {

    public class WebView2Check : IInstallationCheck, IFixable {

        private readonly InstallationCheckList _installationChecks
            = new InstallationCheckList().Add<WebView2OfflineInstallerCheck>();

        public string Message { get; private set; }
        public CheckStatus Status { get; private set; }
        public string Name => "Microsoft WebView 2 Installation";
        public string Description => "Checking for WebView2 installation";

        private static bool WebViewIsInstalled() {

            try {
                using(var regKey =
                    Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}")) {

                    if(regKey == null)
                        return false;

                    var versionString = regKey.GetValue("pv").ToString();

                    if (!string.IsNullOrEmpty(versionString) && versionString != "0.0.0.0")
                        return true;
                }

            } catch(Exception exc) when(exc is SecurityException ||
                                         exc is ArgumentNullException ||
                                         exc is ObjectDisposedException ||
                                         exc is System.IO.IOException ||
                                         exc is UnauthorizedAccessException ||
                                         exc is NullReferenceException) {

                return false;
            }

            return false;
        }


        public CheckStatus Run() {
            if(WebViewIsInstalled()) {
                Message = "Installed";
                Status = CheckStatus.Pass;
            } else {
                _installationChecks.Run();
                Message = "Microsoft WebView 2 is not installed : " + _installationChecks.Messages();
                Status = _installationChecks.Status();
            }

            return Status;
        }

        /// <summary>
        /// Depends on Run having set the nested check's Status; before that, no fix is Fixable and
        /// the nested list returns true.
        /// </summary>
        public bool TryPerformFix() {
            return _installationChecks.TryPerformFixes();
        }
    }
}
