/*
 * Reports whether the ADSD installer package exists, passing when the file is found and failing
 * with the expected path otherwise.
 */
using System.IO;

namespace Viewer.InstallerBootstrapper.Checks {



    public class AdsdInstallerCheck : IInstallationCheck {


        /// <summary>
        /// Relative path, so File.Exists resolves it against the process's current working
        /// directory, not the executable's folder.
        /// </summary>
        public const string InstallerFile = @"Install\ADViewer.msi";

        public string Description => "Checking for ADSD installation media";
        public string Message { get; private set; }
        public CheckStatus Status { get; private set; }
        public string Name { get; } = "ADSD Installer";

        public CheckStatus Run() {
            Status = File.Exists(InstallerFile) ? CheckStatus.Pass : CheckStatus.Fail;
            Message = Status == CheckStatus.Pass ? "Available" : $@"The installation media is not present: {InstallerFile}";
            return Status;
        }
    }
}
