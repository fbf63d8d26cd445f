/* Stand-in for Windows' ntdll.dll, built as libntdll.so beside ADViewerSetup.exe so that Mono
 * finds it. It holds the one function the program calls, RtlGetVersion, and reports the Windows
 * version given by the setting WINDOWS_VERSION, as major.minor.build (10.0.19045, say). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

/* The head of OSVERSIONINFOEXW, as NtDllInterop lays it out; the rest is left untouched. */
typedef struct {
    int32_t OSVersionInfoSize;
    int32_t MajorVersion;
    int32_t MinorVersion;
    int32_t BuildNumber;
    int32_t PlatformId;
} OsVersionInfo;

#define STATUS_SUCCESS 0
#define STATUS_UNSUCCESSFUL 0xC0000001u

uint32_t RtlGetVersion(OsVersionInfo *info) {
    const char *setting = getenv("WINDOWS_VERSION");
    char rest;
    if (setting == NULL || sscanf(setting, "%d.%d.%d%c", &info->MajorVersion, &info->MinorVersion,
                                  &info->BuildNumber, &rest) != 3)
        return STATUS_UNSUCCESSFUL;
    info->PlatformId = 2; /* VER_PLATFORM_WIN32_NT */
    return STATUS_SUCCESS;
}
