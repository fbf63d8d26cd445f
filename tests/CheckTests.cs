/*
 * Exercises each installation check and the check list against host states laid by Host.Prepare,
 * which gives a fresh current folder and resets the WINDOWS_VERSION variable and the registry
 * values. Every test prepares the host first and only then constructs its checks, since the
 * operating-system check reads its version when constructed, as the throwing constructor shows.
 * The cases run one at a time, by the assembly attribute in Host, because they share the process's
 * current directory and registry store.
 */
using System;
using System.ComponentModel;
using Viewer.InstallerBootstrapper.Checks;
using Xunit;

namespace Viewer.InstallerBootstrapper.Tests {

    public class CheckTests {

        /// <summary>
        /// The cases bracket the limits: build 10586 of major 10 still fails, 14393 only warns and
        /// 19045 passes, while a major-6 version fails.
        /// </summary>
        [Theory]
        [InlineData("6.3.9600", CheckStatus.Fail)]
        [InlineData("10.0.10586", CheckStatus.Fail)]
        [InlineData("10.0.14393", CheckStatus.Warning)]
        [InlineData("10.0.19045", CheckStatus.Pass)]
        public void OsVersionCheckNeedsWindows10Release1607(string windowsVersion, CheckStatus expected) {
            Host.Prepare(windowsVersion: windowsVersion);
            var check = new OsVersionCheck();

            Assert.Equal(expected, check.Run());
            // The message is checked only when passing, where it shows the major version and build
            // of the prepared string.
            if (expected == CheckStatus.Pass)
                Assert.Equal("Major:10, Build:19045", check.Message);
        }

        [Fact]
        public void OsVersionCheckThrowsWhenRtlGetVersionFails() {
            // A version that is not numeric makes the constructor itself throw Win32Exception,
            // before Run is ever called.
            Host.Prepare(windowsVersion: "ten");
            Assert.Throws<Win32Exception>(() => new OsVersionCheck());
        }

        /// <summary>
        /// A null processor deletes the key in Host.SetValue, so a missing value fails just as a
        /// 32-bit one does.
        /// </summary>
        [Theory]
        [InlineData("AMD64", CheckStatus.Pass)]
        [InlineData("x86", CheckStatus.Fail)]
        [InlineData(null, CheckStatus.Fail)]
        public void ProcessorCheckNeedsAmd64(string processor, CheckStatus expected) {
            Host.Prepare(processor: processor);
            Assert.Equal(expected, new ProcessorCheck().Run());
        }

        [Fact]
        public void WebView2CheckPassesWhenInstalledAndFixesFromOfflineMedia() {
            Host.Prepare(webView: "131.0.2903.70");
            Assert.Equal(CheckStatus.Pass, new WebView2Check().Run());

            // Preparing again clears the WebView2 version but links the offline installer under
            // Prerequisites, so the check turns Fixable and passes once the fix has run.
            Host.Prepare(offlineInstaller: Host.StandInOfflineInstaller);
            var check = new WebView2Check();
            Assert.Equal(CheckStatus.Fixable, check.Run());
            Assert.True(check.TryPerformFix());
            Assert.Equal(CheckStatus.Pass, check.Run());
        }

        [Fact]
        public void WebView2CheckFailsWithoutOfflineMedia() {
            // With neither a WebView2 version nor offline media, nothing can fix the check, so it
            // reports Fail rather than Fixable.
            Host.Prepare();
            var check = new WebView2Check();

            Assert.Equal(CheckStatus.Fail, check.Run());
            Assert.StartsWith("Microsoft WebView 2 is not installed : No local WebView2 installation media", check.Message);
        }

        [Fact]
        public void AdsdInstallerCheckNeedsTheMedia() {
            Host.Prepare();
            Assert.Equal(CheckStatus.Pass, new AdsdInstallerCheck().Run());

            // The message ends with the package path, so the report names the missing file.
            Host.Prepare(media: false);
            var check = new AdsdInstallerCheck();
            Assert.Equal(CheckStatus.Fail, check.Run());
            Assert.EndsWith(AdsdInstallerCheck.InstallerFile, check.Message);
        }

        [Fact]
        public void CheckListStatusRanksFailOverFixableOverWarning() {
            Assert.Equal(CheckStatus.Pass, new InstallationCheckList().Run().Status());

            // The operating system is read once, so it warns throughout.
            Host.Prepare(media: false, offlineInstaller: Host.StandInOfflineInstaller, windowsVersion: "10.0.14393");
            // One list is rerun after each Prepare: the first state holds a Fail, a Fixable and a
            // Warning and ranks Fail; the second drops the missing media; the third also drops the
            // fixable WebView2.
            var list = new InstallationCheckList().Add<OsVersionCheck>().Add<WebView2Check>().Add<AdsdInstallerCheck>();
            Assert.Equal(CheckStatus.Fail, list.Run().Status());

            Host.Prepare(offlineInstaller: Host.StandInOfflineInstaller);
            Assert.Equal(CheckStatus.Fixable, list.Run().Status());

            Host.Prepare(webView: "131.0.2903.70");
            Assert.Equal(CheckStatus.Warning, list.Run().Status());
        }

        [Fact]
        public void CheckListFindsChecksByTheirExactName() {
            Host.Prepare();
            var list = new InstallationCheckList().Add<ProcessorCheck>().Add<OsVersionCheck>().Add<WebView2Check>()
                .Add<AdsdInstallerCheck>().Add<WebView2OfflineInstallerCheck>();

            Assert.IsType<ProcessorCheck>(list[CheckItemName.Processor]);
            Assert.IsType<OsVersionCheck>(list[CheckItemName.OperatingSystem]);
            Assert.IsType<WebView2Check>(list[CheckItemName.WebViewInstallation]);
            Assert.IsType<AdsdInstallerCheck>(list[CheckItemName.ViewerInstallation]);
            Assert.IsType<WebView2OfflineInstallerCheck>(list[CheckItemName.WebviewOfflineInstaller]);
            // Lookup matches the exact name: a lower-case name gives null instead of throwing,
            // while adding ProcessorCheck a second time throws ArgumentException.
            Assert.Null(list["processor"]);
            Assert.Throws<ArgumentException>(() => list.Add<ProcessorCheck>());
            // Here TryPerformFixes returns true in a host without a WebView2 version or offline
            // media, where the WebView2 check alone would report Fail.
            Assert.True(list.TryPerformFixes());
        }
    }
}
