/*
 * Passes only when the registry reports an AMD64 processor architecture and the operating system
 * is 64-bit; otherwise fails.
 */
using System;
using Microsoft.Win32;

namespace Viewer.InstallerBootstrapper.Checks {
    public class ProcessorCheck : IInstallationCheck {

        public string Name => "Processor";
        public string Description => "Checking Processor compatibility";
        public string Message { get; private set; }
        public CheckStatus Status { get; private set; }

        private static bool IsAmd64Architecture() {
            using (var registryKey = Registry.LocalMachine.OpenSubKey(
                       @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment")) {
                // If the Environment key cannot be opened, the null-conditional chain yields null
                // and the method returns false.
                return registryKey?.GetValue("PROCESSOR_ARCHITECTURE").Equals("AMD64") ?? false;
            }
        }

        public CheckStatus Run() {
            // The registry value and the OS bitness must both agree for a pass.
            if (IsAmd64Architecture() && Environment.Is64BitOperatingSystem) {
                Status = CheckStatus.Pass;
                Message = "Detected 64-bit";
            } else {
                Status = CheckStatus.Fail;
                Message = "This application is only supported on 64 bit Intel architecture";
            }

            return Status;
        }
    }
}
