/*
 * Stand-in for coredll.dll, the Windows CE system library, for the calls ObbevexView makes:
 * - the registry (RegOpenKeyEx, RegQueryValueEx, RegSetValueExW, RegCloseKey), kept in the text
 *   file coredll.reg in the working directory, .reg style:
 *       [HKEY_LOCAL_MACHINE\Drivers\BuiltIn\Serial]
 *       "Index"=4:01000000            (type:data in hex)
 *   A key exists when the file names it or a key below it; as on Windows, values are set only
 *   in keys that exist, and what is set is written back to the file at once;
 * - LocalAlloc/LocalFree;
 * - ShellExecuteEx: runs the file when it is a program, else hands it to xdg-open;
 * - SystemIdleTimerReset: resets the X server's screen saver timer.
 * Strings from Mono arrive as UTF-8, except those the caller encodes itself as UTF-16.
 */
#include <dlfcn.h>
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

extern char **environ;

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define REG_FILE "coredll.reg"

/* ---- registry ---- */

struct reg_value {
    int key;
    char *name;
    unsigned int type;
    unsigned char *data;
    int len;
};

static char **keys;
static int nkeys;
static struct reg_value *values;
static int nvalues;
static int loaded;
static char *handles[256];   /* open keys: handle = index + 1 */

static const char *root_name(unsigned int root)
{
    switch (root) {
    case 0x80000000u: return "HKEY_CLASSES_ROOT";
    case 0x80000001u: return "HKEY_CURRENT_USER";
    case 0x80000002u: return "HKEY_LOCAL_MACHINE";
    case 0x80000003u: return "HKEY_USERS";
    }
    return NULL;
}

static int find_key(const char *path)
{
    for (int i = 0; i < nkeys; i++)
        if (strcasecmp(keys[i], path) == 0)
            return i;
    return -1;
}

static int add_key(const char *path)
{
    int i = find_key(path);
    if (i >= 0)
        return i;
    keys = realloc(keys, (nkeys + 1) * sizeof *keys);
    keys[nkeys] = strdup(path);
    return nkeys++;
}

static int key_exists(const char *path)
{
    size_t n = strlen(path);
    for (int i = 0; i < nkeys; i++)
        if (strncasecmp(keys[i], path, n) == 0 && (keys[i][n] == 0 || keys[i][n] == '\\'))
            return 1;
    return 0;
}

static struct reg_value *find_value(int key, const char *name)
{
    for (int i = 0; i < nvalues; i++)
        if (values[i].key == key && strcasecmp(values[i].name, name) == 0)
            return &values[i];
    return NULL;
}

static void set_value(int key, const char *name, unsigned int type, const unsigned char *data, int len)
{
    struct reg_value *v = find_value(key, name);
    if (!v) {
        values = realloc(values, (nvalues + 1) * sizeof *values);
        v = &values[nvalues++];
        v->key = key;
        v->name = strdup(name);
        v->data = NULL;
    }
    v->type = type;
    v->len = len;
    v->data = realloc(v->data, len ? len : 1);
    memcpy(v->data, data, len);
}

static void load(void)
{
    char line[8192];
    int key = -1;
    FILE *f;

    if (loaded)
        return;
    loaded = 1;
    f = fopen(REG_FILE, "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '[') {
            char *end = strrchr(line, ']');
            if (end) {
                *end = 0;
                key = add_key(line + 1);
            }
        } else if (line[0] == '"' && key >= 0) {
            char *end = strchr(line + 1, '"');
            unsigned int type;
            int len = 0;
            unsigned char data[4096];
            char *p;
            if (!end || end[1] != '=')
                continue;
            *end = 0;
            type = (unsigned int)strtoul(end + 2, &p, 10);
            if (*p == ':')
                p++;
            while (p[0] && p[1] && len < (int)sizeof data) {
                unsigned int b;
                sscanf(p, "%2x", &b);
                data[len++] = (unsigned char)b;
                p += 2;
            }
            set_value(key, line + 1, type, data, len);
        }
    }
    fclose(f);
}

static void save(void)
{
    FILE *f = fopen(REG_FILE, "w");
    if (!f)
        return;
    for (int k = 0; k < nkeys; k++) {
        fprintf(f, "[%s]\n", keys[k]);
        for (int i = 0; i < nvalues; i++) {
            if (values[i].key != k)
                continue;
            fprintf(f, "\"%s\"=%u:", values[i].name, values[i].type);
            for (int j = 0; j < values[i].len; j++)
                fprintf(f, "%02x", values[i].data[j]);
            fputc('\n', f);
        }
    }
    fclose(f);
}

/* The full path of an open key or root key; NULL for a bad handle. */
static const char *key_path(unsigned int hKey)
{
    if (hKey >= 1 && hKey <= 256)
        return handles[hKey - 1];
    return root_name(hKey);
}

int RegOpenKeyEx(unsigned int hKey, const char *lpSubKey, int ulOptions, int samDesired, unsigned int *phkResult)
{
    const char *base = key_path(hKey);
    char *path, *p;

    (void)ulOptions;
    (void)samDesired;
    if (!base)
        return ERROR_INVALID_HANDLE;
    load();
    while (lpSubKey && *lpSubKey == '\\')    /* "\Software\..." names the same key as "Software\..." */
        lpSubKey++;
    path = malloc(strlen(base) + (lpSubKey ? strlen(lpSubKey) : 0) + 2);
    strcpy(path, base);
    if (lpSubKey && *lpSubKey) {
        strcat(path, "\\");
        strcat(path, lpSubKey);
    }
    p = path + strlen(path);
    while (p > path && p[-1] == '\\')
        *--p = 0;
    if (!key_exists(path)) {
        free(path);
        return ERROR_FILE_NOT_FOUND;
    }
    for (int i = 0; i < 256; i++) {
        if (!handles[i]) {
            handles[i] = path;
            *phkResult = (unsigned int)i + 1;
            return ERROR_SUCCESS;
        }
    }
    free(path);
    return ERROR_INVALID_HANDLE;
}

int RegCloseKey(unsigned int hKey)
{
    if (hKey < 1 || hKey > 256 || !handles[hKey - 1])
        return ERROR_INVALID_HANDLE;
    free(handles[hKey - 1]);
    handles[hKey - 1] = NULL;
    return ERROR_SUCCESS;
}

int RegQueryValueEx(unsigned int hKey, const char *lpValueName, int lpReserved, unsigned int *lpType,
                    unsigned char *lpData, int *lpcbData)
{
    const char *path = key_path(hKey);
    struct reg_value *v;
    int key;

    (void)lpReserved;
    if (!path)
        return ERROR_INVALID_HANDLE;
    load();
    key = find_key(path);
    v = key < 0 ? NULL : find_value(key, lpValueName ? lpValueName : "");
    if (!v)
        return ERROR_FILE_NOT_FOUND;
    if (lpType)
        *lpType = v->type;
    if (lpData) {
        if (*lpcbData < v->len) {
            *lpcbData = v->len;
            return ERROR_MORE_DATA;
        }
        memcpy(lpData, v->data, v->len);
    }
    *lpcbData = v->len;
    return ERROR_SUCCESS;
}

int RegSetValueExW(unsigned int hKey, const char *lpValueName, int lpReserved, unsigned int dwType,
                   const unsigned char *lpData, int cbData)
{
    const char *path = key_path(hKey);

    (void)lpReserved;
    if (!path)
        return ERROR_INVALID_HANDLE;
    load();
    set_value(add_key(path), lpValueName ? lpValueName : "", dwType, lpData, cbData);
    save();
    return ERROR_SUCCESS;
}

/* ---- memory ---- */

#define LMEM_ZEROINIT 0x40

void *LocalAlloc(int uFlags, int uBytes)
{
    return (uFlags & LMEM_ZEROINIT) ? calloc(1, uBytes) : malloc(uBytes);
}

void *LocalFree(void *hMem)
{
    free(hMem);
    return NULL;
}

/* ---- shell ---- */

typedef struct {
    unsigned int cbSize;
    unsigned int fMask;
    void *hwnd;
    const unsigned short *lpVerb;
    const unsigned short *lpFile;
    const unsigned short *lpParameters;
    const unsigned short *lpDirectory;
    int nShow;
    void *hInstApp;
    void *lpIDList;
    void *lpClass;
    void *hkeyClass;
    unsigned int dwHotKey;
    void *hIcon;
    void *hProcess;
} SHELLEXECUTEINFO;

/* UTF-16 to UTF-8, backslashes turned into slashes when path is set. */
static char *from_utf16(const unsigned short *s, int path)
{
    size_t n = 0, o = 0;
    char *out;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        unsigned int c = s[i];
        if (path && c == '\\')
            c = '/';
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xc0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3f));
        } else {
            out[o++] = (char)(0xe0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3f));
            out[o++] = (char)(0x80 | (c & 0x3f));
        }
    }
    out[o] = 0;
    return out;
}

/* Starts argv[0] (searched in PATH) without waiting; 1 when it started. */
static int spawn(char *const argv[])
{
    pid_t pid;
    return posix_spawnp(&pid, argv[0], NULL, NULL, argv, environ) == 0;
}

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
    char *file = from_utf16(info->lpFile, 1);
    char *parm = from_utf16(info->lpParameters, 0);
    int ok;

    if (!file)
        return 0;
    if (access(file, X_OK) == 0) {
        char *argv[] = { file, parm && *parm ? parm : NULL, NULL };
        ok = spawn(argv);
    } else {
        char *argv[] = { "xdg-open", file, NULL };
        ok = spawn(argv);
    }
    free(file);
    free(parm);
    return ok;
}

/* ---- power ---- */

void SystemIdleTimerReset(void)
{
    static void *x11, *display;
    static int (*reset)(void *), (*flush)(void *);

    if (!x11) {
        void *(*open_display)(const char *);
        x11 = dlopen("libX11.so.6", RTLD_LAZY);
        if (!x11)
            return;
        open_display = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
        reset = (int (*)(void *))dlsym(x11, "XResetScreenSaver");
        flush = (int (*)(void *))dlsym(x11, "XFlush");
        display = open_display ? open_display(NULL) : NULL;
    }
    if (display && reset && flush) {
        reset(display);
        flush(display);
    }
}
