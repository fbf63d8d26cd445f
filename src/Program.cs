/*
 * Starts the setup window and keeps the message loop alive until that window's handle is
 * destroyed. A -silent argument, matched case-insensitively, puts the form into silent mode, where
 * it is shown and hidden at zero opacity so its handle exists without a visible window.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Viewer.InstallerBootstrapper {

    internal class ADViewerSetupApplicationContext : ApplicationContext {
        private ReportForm form;

        public ADViewerSetupApplicationContext(ReportForm form) {
            this.form = form;
            this.form.HandleDestroyed += OnFormDestroy;

            // Showing once creates the window handle; opacity 0 keeps that brief show invisible,
            // and opacity is restored after hiding.
            if (this.form.IsSilentMode) {
                this.form.Opacity = 0;
                this.form.Show();
                this.form.Hide();
                this.form.Opacity = 1;
            } else {
                this.form.Show();
            }
        }

        private void OnFormDestroy(object sender, EventArgs e) {
            // A handle destroyed only to be recreated must not end the loop, so exit happens only
            // on a real destroy.
            if (sender is Form form && !form.RecreatingHandle) {
                form.HandleDestroyed -= OnFormDestroy;
                this.ExitThread();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && form != null) {
                if (!form.IsDisposed)
                    form.Dispose();

                form = null;
            }

            base.Dispose(disposing);
        }
    }
    internal static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            var silentMode = args.Any(arg => arg.ToLowerInvariant().Equals("-silent", StringComparison.Ordinal));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ADViewerSetupApplicationContext(new ReportForm(silentMode)));

        }
    }
}
