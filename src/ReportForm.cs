using System;
using System.Diagnostics;
using System.Windows.Forms;
using Viewer.InstallerBootstrapper.Checks;

namespace Viewer.InstallerBootstrapper {

    public partial class ReportForm : Form {

        private readonly InstallationCheckList _installationChecks = new InstallationCheckList()
            .Add<ProcessorCheck>().Add<OsVersionCheck>().Add<WebView2Check>().Add<AdsdInstallerCheck>();

        public bool IsSilentMode { get; }

        public ReportForm(bool silentMode) {
            IsSilentMode = silentMode;
            InitializeComponent();
        }

        private void ReportForm_Load(object sender, EventArgs e) {
            RunChecks();
            // Program's context ends the run only once the message loop has started, so the silent
            // run, doing what the Install button allows, is posted to that loop rather than done here.
            if (IsSilentMode)
                BeginInvoke(new Action(() => {
                    if (installButton.Enabled) Install();
                    Close();
                }));
        }

        private void RunChecks() {
            _installationChecks.Run();
            resultsView.Items.Clear();
            // A row holds one line, so the line breaks in a message become spaces.
            foreach (var check in _installationChecks.Results)
                resultsView.Items.Add(new ListViewItem(
                    new[] { check.Name, check.Status.ToString(), check.Message.Replace('\n', ' ') }));
            resultsView.AutoResizeColumn(messageColumn.Index, ColumnHeaderAutoResizeStyle.ColumnContent);
            installButton.Enabled = _installationChecks.Status() != CheckStatus.Fail;
        }

        /// <summary>
        /// Returns true when Windows Installer was started. A fix that failed leaves its check
        /// short of Pass in the new rows, so nothing is started.
        /// </summary>
        private bool Install() {
            if (_installationChecks.FixesAvailable) {
                _installationChecks.TryPerformFixes();
                RunChecks();
            }

            var status = _installationChecks.Status();
            if (status != CheckStatus.Pass && status != CheckStatus.Warning)
                return false;

            Process.Start("msiexec", $"/i \"{AdsdInstallerCheck.InstallerFile}\"" + (IsSilentMode ? " /quiet" : ""));
            return true;
        }

        private void InstallButton_Click(object sender, EventArgs e) {
            if (Install()) Close();
        }

        private void CloseButton_Click(object sender, EventArgs e) => Close();
    }
}
