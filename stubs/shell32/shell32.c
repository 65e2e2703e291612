/*
 * Stand-in for the Windows shell library (shell32.dll) on this machine: only SHFileOperation,
 * as CopyFileorFolder.DoCopy calls it. Built by gcc into a shared library named shell32.dll next
 * to SyncServer2.dll, where Mono's DllImport finds it. Mono marshals the CharSet.Auto strings of
 * SHFILEOPSTRUCT as UTF-8, each ending at its first NUL, so pFrom and pTo are each taken as one
 * path, the only form DoCopy passes.
 * Only FO_COPY is done: a file, or a folder tree, copied into pTo when it is an existing folder,
 * else to pTo itself. Returns 0 on success, non-zero when the source is missing or a copy fails.
 */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define FO_COPY 0x0002
#define DE_INVALIDFILES 0x7C

typedef struct {
    void *hwnd;
    unsigned int wFunc;
    const char *pFrom;
    const char *pTo;
    short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const char *lpszProgressTitle;
} SHFILEOPSTRUCT;

static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb");
    if (!in) return errno ? errno : 1;
    FILE *out = fopen(to, "wb");
    if (!out) { fclose(in); return errno ? errno : 1; }
    char buffer[65536];
    size_t n;
    int rc = 0;
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        if (fwrite(buffer, 1, n, out) != n) { rc = EIO; break; }
    fclose(in);
    if (fclose(out) != 0 && rc == 0) rc = EIO;
    return rc;
}

static int copy_tree(const char *from, const char *to)
{
    struct stat st;
    if (stat(from, &st) != 0) return DE_INVALIDFILES;
    if (!S_ISDIR(st.st_mode)) return copy_file(from, to);
    if (mkdir(to, 0777) != 0 && errno != EEXIST) return errno;
    DIR *dir = opendir(from);
    if (!dir) return errno;
    int rc = 0;
    struct dirent *entry;
    while (rc == 0 && (entry = readdir(dir)) != NULL) {
        if (strcmp(entry->d_name, ".") == 0 || strcmp(entry->d_name, "..") == 0) continue;
        size_t a = strlen(from) + strlen(entry->d_name) + 2, b = strlen(to) + strlen(entry->d_name) + 2;
        char *src = malloc(a), *dst = malloc(b);
        snprintf(src, a, "%s/%s", from, entry->d_name);
        snprintf(dst, b, "%s/%s", to, entry->d_name);
        rc = copy_tree(src, dst);
        free(src);
        free(dst);
    }
    closedir(dir);
    return rc;
}

int SHFileOperation(SHFILEOPSTRUCT *op)
{
    if (!op || op->wFunc != FO_COPY || !op->pFrom || !op->pTo) return 1;
    struct stat st;
    const char *from = op->pFrom, *to = op->pTo;
    if (stat(from, &st) != 0) return DE_INVALIDFILES;
    char *target = NULL;
    if (stat(to, &st) == 0 && S_ISDIR(st.st_mode)) {
        const char *slash = strrchr(from, '/');
        const char *name = slash ? slash + 1 : from;
        size_t n = strlen(to) + strlen(name) + 2;
        target = malloc(n);
        snprintf(target, n, "%s/%s", to, name);
        to = target;
    }
    int rc = copy_tree(from, to);
    free(target);
    op->fAnyOperationsAborted = rc != 0;
    return rc;
}
