/*
 * Compares the running Windows version against Windows 10 build 14393, failing older systems and
 * warning on that exact build.
 */
using Viewer.InstallerBootstrapper.Interop;

namespace Viewer.InstallerBootstrapper.Checks {

    public class OsVersionCheck : IInstallationCheck {
        private const int MinBuildVersion = 14393;
        private const int MinOsVersion = 10;

        /// <summary>
        /// Read once when the check is constructed, so an RtlGetVersion failure throws from the
        /// constructor, not from Run.
        /// </summary>
        private readonly Osversioninfoex _osVersion = NtDllInterop.GetOsVersion();

        public string Name => "Operating System";
        public string Description => "Checking Operating System compatibility";
        public string Message { get; private set; }
        public CheckStatus Status { get; private set; }

        /// <summary>
        /// Examples: major 6 fails whatever the build; major 10 build 10240 fails; build 14393
        /// warns; build 19045 passes and reports both numbers. Only the build is compared once the
        /// major version is at least 10.
        /// </summary>
        public CheckStatus Run() {
            if (_osVersion.MajorVersion < MinOsVersion) {
                Message = "Unsupported Operating System\n" +
                          "OS Versions earlier than Windows 10 are not supported";

                Status = CheckStatus.Fail;

            } else if(_osVersion.BuildNumber< MinBuildVersion) {
                Message = "Unsupported Operating System\n" +
                          "Windows 10 must be release 1607 or newer";

                Status = CheckStatus.Fail;

            } else if(_osVersion.BuildNumber == MinBuildVersion) {
                Message = "Please ensure that all security patches are installed,\n" +
                          "Otherwise the application may fail to start.";

                Status = CheckStatus.Warning;

            } else {
                Message = $"Major:{_osVersion.MajorVersion}, Build:{_osVersion.BuildNumber}";
                Status = CheckStatus.Pass;
            }

            return Status;
        }
    }
}
