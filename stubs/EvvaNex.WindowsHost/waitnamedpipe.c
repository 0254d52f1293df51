/* Stand-in for kernel32!WaitNamedPipe (NamedPipeHelper.IsNamedPipeAvailable), which Mono on Linux lacks;
 * EvvaNex.Common.dll.config maps kernel32.dll to this library. Mono serves the pipe \\.\pipe\<name> as the
 * Unix socket CoreFxPipe_<name> in the folder Path.GetTempPath() gives ($TMPDIR, $TMP, $TEMP, else /tmp),
 * so a server is there while that socket exists. The name comes as a UTF-8 char* (CharSet.Auto under Mono).
 * As on Windows, a timeout of 0 means the default wait of 50 ms. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

int WaitNamedPipe(const char *name, unsigned int timeout)
{
    const char *slash = strrchr(name, '\\');
    const char *dir = getenv("TMPDIR");
    char path[4096];
    struct stat st;
    unsigned int waited;

    if (dir == NULL) dir = getenv("TMP");
    if (dir == NULL) dir = getenv("TEMP");
    if (dir == NULL) dir = "/tmp";
    snprintf(path, sizeof path, "%s/CoreFxPipe_%s", dir, slash ? slash + 1 : name);
    for (waited = 0; stat(path, &st) != 0 || !S_ISSOCK(st.st_mode); waited++)
    {
        if (waited >= (timeout ? timeout : 50)) return 0;
        usleep(1000);
    }
    return 1;
}
