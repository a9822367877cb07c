/*
 * Stand-in for the Windows INI functions of KERNEL32, which Linux lacks.
 * Built into libkernel32stub.so and loaded with LD_PRELOAD under Mono, so that
 * InitialFile's KERNEL32.DLL imports find these symbols in the process.
 * It keeps a plain INI file: [Section] lines and Key=Value lines, names
 * compared case-insensitively.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char **lines; int count; } IniLines;

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static void read_lines(const char *path, IniLines *ini)
{
    FILE *f = fopen(path, "r");
    char buf[65536];
    ini->lines = NULL;
    ini->count = 0;
    if (!f) return;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(buf);
    }
    fclose(f);
}

static void free_lines(IniLines *ini)
{
    int i;
    for (i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* The section name of a "[name]" line, written into out; 0 when the line is no section. */
static int section_name(const char *line, char *out, size_t size)
{
    char tmp[65536];
    char *s, *close;
    snprintf(tmp, sizeof tmp, "%s", line);
    s = trim(tmp);
    if (*s != '[' || !(close = strchr(s, ']'))) return 0;
    *close = '\0';
    snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* The index of the key's line inside the section, -1 when missing; *section_end is
   the line after the section's last line, or -1 when the section is missing. */
static int find_key(IniLines *ini, const char *app, const char *key, int *section_end)
{
    char name[65536], tmp[65536];
    int i, in_section = 0, found = -1;
    *section_end = -1;
    for (i = 0; i < ini->count; i++) {
        if (section_name(ini->lines[i], name, sizeof name)) {
            if (in_section) break;
            in_section = strcasecmp(name, app) == 0;
            if (in_section) *section_end = i + 1;
            continue;
        }
        if (!in_section) continue;
        if (*trim(strcpy(tmp, ini->lines[i])) != '\0') *section_end = i + 1;
        if (found < 0 && key) {
            char *eq = strchr(tmp, '=');
            if (eq) {
                *eq = '\0';
                if (strcasecmp(trim(tmp), key) == 0) found = i;
            }
        }
    }
    return found;
}

/* The value of the key, copied into out; 0 when the file, section or key is missing. */
static int lookup(const char *app, const char *key, const char *path, char *out, size_t size)
{
    IniLines ini;
    int end, at;
    read_lines(path, &ini);
    at = find_key(&ini, app, key, &end);
    if (at >= 0) snprintf(out, size, "%s", trim(strchr(ini.lines[at], '=') + 1));
    free_lines(&ini);
    return at >= 0;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *path)
{
    char value[65536];
    size_t len;
    if (!ret || size == 0) return 0;
    if (!lookup(app, key, path, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    len = strlen(value);
    if (len > size - 1) len = size - 1;
    memcpy(ret, value, len);
    ret[len] = '\0';
    return (unsigned int)len;
}

unsigned int GetPrivateProfileInt(const char *app, const char *key, int def, const char *path)
{
    char value[65536];
    if (!lookup(app, key, path, value, sizeof value)) return (unsigned int)def;
    return (unsigned int)(int)strtol(value, NULL, 10);
}

unsigned int WritePrivateProfileString(const char *app, const char *key, const char *value,
                                       const char *path)
{
    IniLines ini;
    FILE *f;
    int i, end, at;
    char line[65536];
    if (!app || !key) return 0;
    read_lines(path, &ini);
    at = find_key(&ini, app, key, &end);
    if (value) snprintf(line, sizeof line, "%s=%s", key, value);
    if (!(f = fopen(path, "w"))) { free_lines(&ini); return 0; }
    for (i = 0; i < ini.count; i++) {
        if (i == end && at < 0 && value) fprintf(f, "%s\n", line);
        if (i == at) { if (value) fprintf(f, "%s\n", line); continue; }
        fprintf(f, "%s\n", ini.lines[i]);
    }
    if (value && at < 0) {
        if (end < 0) fprintf(f, "[%s]\n%s\n", app, line);
        else if (end == ini.count) fprintf(f, "%s\n", line);
    }
    fclose(f);
    free_lines(&ini);
    return 1;
}
