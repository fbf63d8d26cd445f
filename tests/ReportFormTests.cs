/*
 * Drives the report window through a real message loop and checks what it shows and what it
 * starts. RunSetup posts a test's work with BeginInvoke so that it runs from inside the loop, and
 * a timer ends any run that never finishes. Outcomes are read from the rows, the Install button,
 * the registry and msiexec.log, which the msiexec placed first on PATH by Host writes, so an
 * absent log means no installer was started.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Viewer.InstallerBootstrapper.Tests {

    /// <summary>
    /// Runs the report window as Main does, with a test's work posted to the message loop. The run
    /// must end by the window closing itself, or by the test closing it.
    /// </summary>
    public class ReportFormTests {

        private static void RunSetup(bool silentMode, Action<ReportForm> whileShown = null) {
            var form = new ReportForm(silentMode);
            // Stays true unless the watchdog fires, so a form that never closes fails the
            // assertion below instead of hanging the test run.
            var endedInTime = true;
            using (var context = new ADViewerSetupApplicationContext(form))
            using (var watchdog = new Timer { Interval = 20000, Enabled = true }) {
                watchdog.Tick += (sender, e) => { endedInTime = false; context.ExitThread(); };
                // Posting rather than calling makes the work run from the loop Application.Run
                // starts, as a user's click would.
                if (whileShown != null)
                    form.BeginInvoke(whileShown, form);
                Application.Run(context);
            }
            Assert.True(endedInTime, "The run did not end");
        }

        /// <summary>
        /// Joins each row's cells with a bar, as in "Processor|Pass|Detected 64-bit", so a whole
        /// row compares as one string.
        /// </summary>
        private static string[] Rows(Form form) => form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
            .Select(row => string.Join("|", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text)))
            .ToArray();

        /// <summary>
        /// Found by its text, since the designer's fields are private.
        /// </summary>
        private static Button InstallButton(Form form) => form.Controls.OfType<Button>().Single(b => b.Text == "Install");

        [Fact]
        public void ReportShowsARowForEachCheck() {
            // With a WebView2 version set and the defaults otherwise, every check passes.
            Host.Prepare(webView: "131.0.2903.70");
            string[] rows = null;
            var installEnabled = false;
            RunSetup(false, form => {
                rows = Rows(form);
                installEnabled = InstallButton(form).Enabled;
                form.Close();
            });

            Assert.Equal(new[] {
                "Processor|Pass|Detected 64-bit",
                "Operating System|Pass|Major:10, Build:19045",
                "Microsoft WebView 2 Installation|Pass|Installed",
                "ADSD Installer|Pass|Available"
            }, rows);
            Assert.True(installEnabled);
            // Reading the rows and closing starts nothing, so no log appears.
            Assert.False(File.Exists("msiexec.log"));
        }

        [Fact]
        public void InstallFixesWebView2ThenStartsTheInstaller() {
            // WebView2 is missing but fixable: the click fixes it, reruns the checks and, with all
            // now passing, starts the package without the quiet flag.
            Host.Prepare(offlineInstaller: Host.StandInOfflineInstaller);
            RunSetup(false, form => InstallButton(form).PerformClick());

            // The fix left behind the version value that WebView2Check reads.
            using (var key = Registry.LocalMachine.OpenSubKey(Host.WebViewKey))
                Assert.NotNull(key?.GetValue("pv"));
            Assert.Equal(new[] { @"installed Install\ADViewer.msi quiet=no" }, Host.InstallLog());
        }

        [Fact]
        public void InstallStartsWindowsInstallerWithThePackage() {
            // A warning from the operating system still lets Install start the package.
            Host.Prepare(webView: "131.0.2903.70", windowsVersion: "10.0.14393");
            RunSetup(false, form => InstallButton(form).PerformClick());

            Assert.Equal(new[] { @"installed Install\ADViewer.msi quiet=no" }, Host.InstallLog());
        }

        [Fact]
        public void BlockedSetupDisablesInstallAndStartsNothing() {
            // Without the package the list fails and Install is disabled, so the click has no
            // effect.
            Host.Prepare(media: false, webView: "131.0.2903.70");
            string[] rows = null;
            var installEnabled = true;
            RunSetup(false, form => {
                InstallButton(form).PerformClick();
                rows = Rows(form);
                installEnabled = InstallButton(form).Enabled;
                form.Close();
            });

            Assert.Equal(@"ADSD Installer|Fail|The installation media is not present: Install\ADViewer.msi", rows[3]);
            Assert.False(installEnabled);
            Assert.False(File.Exists("msiexec.log"));
        }

        [Fact]
        public void FailedFixKeepsTheWindowOpenAndStartsNothing() {
            // Using /bin/false as the offline installer makes the fix fail, so the rerun leaves
            // WebView2 Fixable, Install returns false and the window stays open.
            Host.Prepare(offlineInstaller: "/bin/false");
            string[] rows = null;
            var stillOpen = false;
            RunSetup(false, form => {
                InstallButton(form).PerformClick();
                rows = Rows(form);
                stillOpen = form.Visible;
                form.Close();
            });

            Assert.True(stillOpen);
            Assert.StartsWith("Microsoft WebView 2 Installation|Fixable|", rows[2]);
            Assert.False(File.Exists("msiexec.log"));
        }

        [Fact]
        public void SilentRunFixesInstallsQuietlyAndEndsByItself() {
            // No work is posted: Load alone fixes, installs with /quiet and closes the form.
            Host.Prepare(offlineInstaller: Host.StandInOfflineInstaller);
            RunSetup(true);

            Assert.Equal(new[] { @"installed Install\ADViewer.msi quiet=yes" }, Host.InstallLog());
        }

        [Fact]
        public void SilentRunOnABlockedSetupEndsWithoutFixingOrInstalling() {
            // A failing operating system disables Install, so the silent run closes without the
            // fix that would have created the WebView2 key.
            Host.Prepare(offlineInstaller: Host.StandInOfflineInstaller, windowsVersion: "6.3.9600");
            RunSetup(true);

            using (var key = Registry.LocalMachine.OpenSubKey(Host.WebViewKey))
                Assert.Null(key);
            Assert.False(File.Exists("msiexec.log"));
        }
    }
}
