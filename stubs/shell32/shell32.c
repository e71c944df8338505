/* Stand-in for shell32.dll's SHGetSpecialFolderPath, which Linux lacks. Built into libshell32.so
 * beside the assemblies (Mono loads it for "shell32.dll"). Only folder 0x29 (CSIDL_SYSTEMX86) is
 * known: $WINDIR/SysWOW64. The buffer is MAX_PATH (260) characters, as on Windows. */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_SYSTEMX86 0x29
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *path, int folder, int create)
{
    const char *windir = getenv("WINDIR");
    (void)hwndOwner;
    (void)create;
    if (folder != CSIDL_SYSTEMX86 || windir == NULL)
    {
        path[0] = '\0';
        return 0;
    }
    return snprintf(path, MAX_PATH, "%s/SysWOW64", windir) < MAX_PATH;
}
