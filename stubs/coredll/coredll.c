/* Stand-in for coredll.dll, of which MISC.GetCurrentDirectory in 010_HSDAQNet imports only
 * GetModuleFileName.  GetModuleFileName(0, buffer, size) writes the path of the running
 * executable (read from /proc/self/exe) and returns its length, 0 when it does not fit. */
#include <stdint.h>
#include <unistd.h>

uint32_t GetModuleFileName(void *module, char *buffer, int size)
{
    if (module || !buffer || size <= 0) return 0;
    ssize_t n = readlink("/proc/self/exe", buffer, (size_t)size - 1);
    if (n <= 0) return 0;
    buffer[n] = 0;
    return (uint32_t)n;
}
