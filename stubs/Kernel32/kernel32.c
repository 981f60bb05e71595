/*
 * Stand-in for the one function of the Windows kernel32.dll that the core's disk sensor imports
 * (005 Sensors/DiskSensor.Local.cs, NativeMethods.GetDiskFreeSpaceEx, CharSet.Unicode): the free
 * and total bytes of the file system that holds a directory, read with statvfs. Built by
 * Kernel32.csproj into libkernel32.so beside Cysaren.dll; Mono maps the import to it through
 * Cysaren.dll.config. As kernel32 does, it returns 0 on failure with the error code (a Win32
 * code where one matches) left for Marshal.GetLastWin32Error.
 */
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/statvfs.h>

#define EXPORT __attribute__((visibility("default")))

/* The UTF-16 path as UTF-8 (surrogate pairs joined); the caller frees it. */
static char *ToUtf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length])
        length++;
    char *result = malloc(length * 3 + 1);
    char *out = result;
    if (!result)
        return 0;
    for (size_t i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            *out++ = (char)c;
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return result;
}

/*
 * BOOL GetDiskFreeSpaceExW(LPCWSTR lpDirectoryName, PULARGE_INTEGER lpFreeBytesAvailableToCaller,
 *                          PULARGE_INTEGER lpTotalNumberOfBytes, PULARGE_INTEGER lpTotalNumberOfFreeBytes)
 */
EXPORT int GetDiskFreeSpaceExW(const uint16_t *directoryName, int64_t *freeBytesAvailable, int64_t *totalBytes,
                               int64_t *totalFreeBytes)
{
    struct statvfs info;
    char *path = directoryName ? ToUtf8(directoryName) : 0;
    int result = path && statvfs(path, &info) == 0;
    int error = errno;
    free(path);
    if (!result)
    {
        /* ERROR_PATH_NOT_FOUND and ERROR_ACCESS_DENIED; other errno values are passed on. */
        errno = (error == ENOENT || error == ENOTDIR) ? 3 : (error == EACCES || error == EPERM) ? 5 : error;
        return 0;
    }
    if (freeBytesAvailable)
        *freeBytesAvailable = (int64_t)info.f_bavail * info.f_frsize;
    if (totalBytes)
        *totalBytes = (int64_t)info.f_blocks * info.f_frsize;
    if (totalFreeBytes)
        *totalFreeBytes = (int64_t)info.f_bfree * info.f_frsize;
    return 1;
}
