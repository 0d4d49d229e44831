/*
 * Stand-in for the Windows system libraries (KERNEL32.DLL, user32.dll, shell32.dll) that the
 * program P/Invokes, for running it under Mono on Linux, where those DLLs do not exist.
 * The build compiles it on non-Windows systems only and places copies under each DLL name the
 * DllImports use, beside the executable.
 *
 * - GetPrivateProfileString / WritePrivateProfileString do the real work on the .ini file
 *   (sections and keys matched without regard to case, the default value, the file created on
 *   first write), so the settings persist between runs as on Windows.
 * - The window, hook and icon calls are plain stand-ins: no hook is installed, no window is
 *   moved and no icon is returned.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 4096

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* If the line is "[name]", returns name (trimmed, in place); otherwise NULL. */
static char *section_name(char *line)
{
    char *s = trim(line), *close;
    if (*s != '[') return NULL;
    close = strchr(s, ']');
    if (close == NULL) return NULL;
    *close = '\0';
    return trim(s + 1);
}

/* If the line is "key=value" and key matches, returns value (trimmed, in place); otherwise NULL. */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (eq == NULL) return NULL;
    *eq = '\0';
    if (strcasecmp(trim(line), key) != 0) { *eq = '='; return NULL; }
    return trim(eq + 1);
}

uint32_t GetPrivateProfileString(const char *app, const char *key, const char *def,
                                 char *buf, uint32_t size, const char *file)
{
    char line[LINE_MAX_LEN];
    const char *found = def ? def : "";
    char value[LINE_MAX_LEN];
    int in_section = 0;
    size_t n;
    FILE *f;

    if (buf == NULL || size == 0) return 0;
    f = fopen(file, "r");
    if (f != NULL && app != NULL && key != NULL)
    {
        while (fgets(line, sizeof line, f) != NULL)
        {
            char copy[LINE_MAX_LEN], *name, *v;
            strcpy(copy, line);
            if ((name = section_name(copy)) != NULL) { in_section = strcasecmp(name, app) == 0; continue; }
            if (in_section && (v = key_value(line, key)) != NULL)
            {
                strncpy(value, v, sizeof value - 1);
                value[sizeof value - 1] = '\0';
                found = value;
                break;
            }
        }
    }
    if (f != NULL) fclose(f);

    n = strlen(found);
    if (n > size - 1) n = size - 1;
    memcpy(buf, found, n);
    buf[n] = '\0';
    return (uint32_t)n;
}

int32_t WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char line[LINE_MAX_LEN];
    char *out = NULL;
    size_t len = 0;
    FILE *mem, *f;
    int in_section = 0, section_seen = 0, written = 0;

    if (app == NULL || key == NULL || value == NULL) return 0;
    mem = open_memstream(&out, &len);
    if (mem == NULL) return 0;

    f = fopen(file, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof line, f) != NULL)
        {
            char copy[LINE_MAX_LEN], *name;
            strcpy(copy, line);
            if ((name = section_name(copy)) != NULL)
            {
                /* Leaving the wanted section without finding the key: add it at its end. */
                if (in_section && !written) { fprintf(mem, "%s=%s\n", key, value); written = 1; }
                in_section = strcasecmp(name, app) == 0;
                if (in_section) section_seen = 1;
            }
            else if (in_section && !written)
            {
                strcpy(copy, line);
                if (key_value(copy, key) != NULL)
                {
                    fprintf(mem, "%s=%s\n", key, value);
                    written = 1;
                    continue;
                }
            }
            fputs(line, mem);
            if (line[strlen(line) - 1] != '\n') fputc('\n', mem);
        }
        fclose(f);
    }
    if (!written)
    {
        if (!section_seen) fprintf(mem, "[%s]\n", app);
        fprintf(mem, "%s=%s\n", key, value);
    }
    fclose(mem);

    f = fopen(file, "w");
    if (f == NULL) { free(out); return 0; }
    fwrite(out, 1, len, f);
    fclose(f);
    free(out);
    return 1;
}

/* Window and hook calls: nothing to hook or move without Windows. */
intptr_t GetWindowLong(intptr_t hWnd, int32_t index) { return 0; }
int32_t GetCurrentThreadId(void) { return 0; }
intptr_t SetWindowsHookEx(int32_t idHook, void *proc, intptr_t hInstance, int32_t threadId) { return 0; }
int32_t UnhookWindowsHookEx(intptr_t hHook) { return 1; }
intptr_t CallNextHookEx(intptr_t hHook, int32_t code, intptr_t wParam, intptr_t lParam) { return 0; }
int32_t GetWindowRect(intptr_t hWnd, int32_t *rect) { memset(rect, 0, 4 * sizeof(int32_t)); return 0; }
int32_t SetWindowPos(intptr_t hWnd, intptr_t after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { return 0; }

/* Shell icon calls: no icon, so the tree shows its default image. */
intptr_t SHGetFileInfo(const void *path, uint32_t attributes, void *info, uint32_t size, uint32_t flags) { return 0; }
int32_t DestroyIcon(intptr_t handle) { return 1; }
