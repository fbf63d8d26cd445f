/*
 * Reads the Windows version through the ntdll RtlGetVersion function into a struct laid out like
 * the native extended version record. GetOsVersion sets the struct's own size first, makes the
 * call, and turns any non-success status into a Win32Exception carrying the raw status code.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace Viewer.InstallerBootstrapper.Interop {
    /// <summary>
    /// Only success is named; any other value is an error status.
    /// </summary>
    internal enum NtStatus : uint {
        StatusSuccess = 0
    }

    /// <summary>
    /// Field order, types and the 128-character inline CSDVersion string must match the native
    /// layout, because the struct is passed by reference and filled in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct Osversioninfoex {
        public int OSVersionInfoSize;
        public int MajorVersion;
        public int MinorVersion;
        public int BuildNumber;
        public int PlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string CSDVersion;
        public ushort ServicePackMajor;
        public ushort ServicePackMinor;
        public SuiteMask SuiteMask;
        public ProductType ProductType;
        public byte Reserved;
    }

    internal enum ProductType : byte {
        Workstation = 0x0000001,
        DomainController = 0x0000002,
        Server = 0x0000003
    }

    [Flags]
    public enum SuiteMask : ushort {
        VER_SUITE_BACKOFFICE = 0x00000004,
        VER_SUITE_BLADE = 0x00000400,
        VER_SUITE_COMPUTE_SERVER = 0x00004000,
        VER_SUITE_DATACENTER = 0x00000080,
        VER_SUITE_ENTERPRISE = 0x0000002,
        VER_SUITE_EMBEDDEDNT = 0x00000040,
        VER_SUITE_PERSONAL = 0x00000200,
        VER_SUITE_SINGLEUSERTS = 0x00000100,
        VER_SUITE_SMALLBUSINESS = 0x00000001,
        VER_SUITE_SMALLBUSINESS_RESTRICTED = 0x00000020,
        VER_SUITE_STORAGE_SERVER = 0x00002000,
        VER_SUITE_TERMINAL = 0x00000010,
        VER_SUITE_WH_SERVER = 0x00008000
    }

    internal static class NtDllInterop {
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [SecurityCritical]
        private static extern NtStatus RtlGetVersion(ref Osversioninfoex versionInfo);

        internal static Osversioninfoex GetOsVersion() {
            // The size field tells the native function how large the caller's buffer is;
            // Marshal.SizeOf measures the marshaled layout, not the managed one.
            var osVersion = new Osversioninfoex { OSVersionInfoSize = Marshal.SizeOf(typeof(Osversioninfoex)) };

            var status = RtlGetVersion(ref osVersion);
            if (status != NtStatus.StatusSuccess)
                throw new Win32Exception((int)status, "RtlGetVersion failed");

            return osVersion;
        }
    }
}
