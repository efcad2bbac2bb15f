/*
 * Stand-in for the Windows kernel32.dll entry points that the programs declare with DllImport("kernel32") or
 * DllImport("kernel32.dll"): GetPrivateProfileString, WritePrivateProfileString (the INI file API) and
 * SetProcessWorkingSetSize. Built with gcc into libkernel32.so (stubs/build.sh); Mono finds it for both names
 * (it tries lib<name>.so, with ".dll" dropped) through LD_LIBRARY_PATH.
 *
 * Which names Mono looks up: a DllImport without ExactSpelling is tried under its own name first, then with
 * the charset suffix, which is "A" for CharSet.Ansi (the default) and for CharSet.Auto on Linux, "W" for
 * CharSet.Unicode. Ansi strings are marshalled as UTF-8, Unicode strings as UTF-16. So the declarations
 * without a CharSet bind to GetPrivateProfileStringA / WritePrivateProfileStringA and get UTF-8; the "W"
 * names take UTF-16 (sizes in UTF-16 units). Like kernel32, this library exports only the A and W names.
 *
 * The INI files are really read and written, the way the Windows profile API does it:
 * - section and key names match without regard to case; names and values are trimmed of blanks, and a
 *   value in matching single or double quotes loses them; lines starting with ';' are comments;
 * - a null section returns the list of section names, a null key the list of the section's key names:
 *   each name ends with a NUL and the list with one more; when the buffer is too small the last name is
 *   cut and the return value is size - 2; a value that does not fit is cut to size - 1 characters;
 * - a missing file, section or key gives the default (null counts as ""), with its trailing blanks dropped;
 * - writing a null key removes the section, a null value removes the key; a missing file is created, a
 *   missing folder is not (the call fails and returns 0); other lines are kept as they are.
 * Paths: a '\' is taken as '/', as Mono 6.8 with MONO_IOMAP=all takes it in the managed file calls (which keep
 * a drive letter and the case of names as they are), so the program and this library reach the same file.
 * The files are UTF-8 (the "ANSI" of Mono); a UTF-8 byte order mark is skipped and kept.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <malloc.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef uint16_t WCHAR;

/* The profile API is serialised within the process, as in Windows. */
static pthread_mutex_t profile_lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- paths ---------------------------------------------------------------------------------------- */

static int path_exists(const char *p)
{
    struct stat st;
    return lstat(p, &st) == 0;
}

/* Maps a Windows path to this machine as Mono 6.8 does for the managed file calls with MONO_IOMAP=all: '\' is
 * '/'; nothing else changes (a drive letter stays, names keep their case). Returns a malloc'd string. */
static char *map_path(const char *in)
{
    char *p = strdup(in), *q;
    for (q = p; *q; q++)
        if (*q == '\\')
            *q = '/';
    return p;
}

/* ---- the file as lines ------------------------------------------------------------------------------ */

typedef struct {
    char *data;      /* file content, without a leading byte order mark */
    size_t size;
    int bom;         /* the file starts with a UTF-8 byte order mark */
    int crlf;        /* the file's lines end in CR LF */
    size_t nlines;
    char **line;     /* each line, without its line end, NUL-terminated (points into data) */
} inifile;

static void ini_free(inifile *f)
{
    free(f->data);
    free(f->line);
}

/* Reads the file into lines. Returns 0 when it cannot be read (a missing file gives no lines). */
static int ini_load(const char *path, inifile *f)
{
    FILE *fp = fopen(path, "rb");
    size_t i, start = 0;
    memset(f, 0, sizeof *f);
    f->crlf = 1;               /* a new file gets the line end of Windows */
    if (!fp)
        return 0;
    fseek(fp, 0, SEEK_END);
    f->size = (size_t)ftell(fp);
    fseek(fp, 0, SEEK_SET);
    f->data = malloc(f->size + 1);
    f->size = fread(f->data, 1, f->size, fp);
    fclose(fp);
    f->data[f->size] = '\0';
    if (f->size >= 3 && memcmp(f->data, "\xEF\xBB\xBF", 3) == 0) {
        f->bom = 1;
        memmove(f->data, f->data + 3, f->size - 2);
        f->size -= 3;
    }
    if (f->size > 0)
        f->crlf = strstr(f->data, "\r\n") != NULL;
    f->line = malloc(sizeof(char *) * (f->size + 1));
    for (i = 0; i <= f->size; i++) {
        if (i == f->size || f->data[i] == '\n') {
            if (i == f->size && start == i)
                break;
            f->data[i] = '\0';
            if (i > start && f->data[i - 1] == '\r')
                f->data[i - 1] = '\0';
            f->line[f->nlines++] = f->data + start;
            start = i + 1;
        }
    }
    return 1;
}

/* Copies s[0..n) trimmed of blanks into a malloc'd string. */
static char *trimmed(const char *s, size_t n)
{
    while (n > 0 && isspace((unsigned char)*s)) {
        s++;
        n--;
    }
    while (n > 0 && isspace((unsigned char)s[n - 1]))
        n--;
    return strndup(s, n);
}

/* If line is a section header, returns its name (malloc'd), else NULL. */
static char *section_name(const char *line)
{
    const char *end;
    while (isspace((unsigned char)*line))
        line++;
    if (*line != '[')
        return NULL;
    line++;
    end = strchr(line, ']');
    return trimmed(line, end ? (size_t)(end - line) : strlen(line));
}

/* If line is a key line, returns its key name (malloc'd) and sets *value (malloc'd), else NULL. */
static char *key_name(const char *line, char **value)
{
    const char *eq;
    char *name;
    while (isspace((unsigned char)*line))
        line++;
    if (*line == '\0' || *line == ';' || *line == '[')
        return NULL;
    eq = strchr(line, '=');
    name = trimmed(line, eq ? (size_t)(eq - line) : strlen(line));
    if (value) {
        size_t n;
        *value = eq ? trimmed(eq + 1, strlen(eq + 1)) : strdup("");
        n = strlen(*value);
        if (n >= 2 && ((*value)[0] == '"' || (*value)[0] == '\'') && (*value)[n - 1] == (*value)[0]) {
            memmove(*value, *value + 1, n - 2);
            (*value)[n - 2] = '\0';
        }
    }
    return name;
}

/* Finds the section: sets *first to its first line after the header and *end to the line after its last
 * one; returns the header line's index or -1. */
static long find_section(const inifile *f, const char *section, size_t *first, size_t *end)
{
    size_t i;
    for (i = 0; i < f->nlines; i++) {
        char *name = section_name(f->line[i]);
        int match = name && strcasecmp(name, section) == 0;
        free(name);
        if (match) {
            size_t j = i + 1;
            while (j < f->nlines) {
                char *next = section_name(f->line[j]);
                free(next);
                if (next)
                    break;
                j++;
            }
            *first = i + 1;
            *end = j;
            return (long)i;
        }
    }
    return -1;
}

/* Finds the key's line in [first, end), or -1; sets *value (malloc'd) when found. */
static long find_key(const inifile *f, size_t first, size_t end, const char *key, char **value)
{
    size_t i;
    for (i = first; i < end; i++) {
        char *v = NULL;
        char *name = key_name(f->line[i], &v);
        int match = name && strcasecmp(name, key) == 0;
        free(name);
        if (match) {
            if (value)
                *value = v;
            else
                free(v);
            return (long)i;
        }
        free(v);
    }
    return -1;
}

/* ---- reading -------------------------------------------------------------------------------------- */

/* A growing list of NUL-terminated names. */
typedef struct {
    char *buf;
    size_t len;
} namelist;

static void list_add(namelist *l, const char *name)
{
    size_t n = strlen(name) + 1;
    l->buf = realloc(l->buf, l->len + n + 1);
    memcpy(l->buf + l->len, name, n);
    l->len += n;
}

/* The whole answer before it meets the caller's buffer: either one string or a list of names. */
typedef struct {
    int is_list;
    char *text;       /* the string, or the names each ending in NUL */
    size_t len;       /* bytes of text (for a list, including each name's NUL) */
} answer;

static answer profile_get(const char *section, const char *key, const char *def, const char *file)
{
    answer a = { 0, NULL, 0 };
    size_t first = 0, end = 0, i;
    long s = -1;
    inifile f;
    char *path = map_path(file);
    ini_load(path, &f);
    free(path);
    if (section != NULL)
        s = find_section(&f, section, &first, &end);
    if (section == NULL || (key == NULL && s >= 0)) {
        /* The list of section names, or of the section's key names. */
        namelist l = { NULL, 0 };
        for (i = section ? first : 0; i < (section ? end : f.nlines); i++) {
            char *name = section ? key_name(f.line[i], NULL) : section_name(f.line[i]);
            if (name && *name)
                list_add(&l, name);
            free(name);
        }
        if (l.len > 0 || section == NULL) {
            a.is_list = 1;
            a.text = l.buf;
            a.len = l.len;
        }
    } else if (key != NULL && s >= 0) {
        if (find_key(&f, first, end, key, &a.text) >= 0)
            a.len = strlen(a.text);
    }
    if (!a.is_list && a.text == NULL) {
        /* The default, with its trailing blanks dropped. */
        a.text = strdup(def ? def : "");
        a.len = strlen(a.text);
        while (a.len > 0 && isspace((unsigned char)a.text[a.len - 1]))
            a.text[--a.len] = '\0';
    }
    ini_free(&f);
    return a;
}

/* Puts the answer into the caller's buffer of size units (bytes or UTF-16 units) as Windows does;
 * CONT(c) tells a unit that continues a character, so that a cut does not split one. */
#define DEFINE_COPY(fname, T, CONT)                                                                    \
    static unsigned long fname(const T *text, size_t len, int is_list, T *buffer, unsigned long size) \
    {                                                                                                  \
        size_t n, left, pos = 0, out = 0;                                                              \
        if (buffer == NULL || size == 0)                                                               \
            return 0;                                                                                  \
        if (!is_list) {                                                                                \
            n = len;                                                                                   \
            if (n > size - 1) {                                                                        \
                n = size - 1;                                                                          \
                while (n > 0 && CONT(text[n]))                                                         \
                    n--;                                                                               \
            }                                                                                          \
            memcpy(buffer, text, n * sizeof(T));                                                       \
            buffer[n] = 0;                                                                             \
            return (unsigned long)n;                                                                   \
        }                                                                                              \
        if (size == 1) {                                                                               \
            buffer[0] = 0;                                                                             \
            return 0;                                                                                  \
        }                                                                                              \
        left = size - 1;                                                                               \
        while (pos < len) {                                                                            \
            size_t nlen = 0;                                                                           \
            while (text[pos + nlen] != 0)                                                              \
                nlen++;                                                                                \
            if (nlen + 1 >= left) {                                                                    \
                /* The last name is cut and followed by two NULs: the return value is size - 2. */     \
                n = left - 1;                                                                          \
                while (n > 0 && CONT(text[pos + n]))                                                   \
                    n--;                                                                               \
                memcpy(buffer + out, text + pos, n * sizeof(T));                                       \
                memset(buffer + out + n, 0, (left - n + 1) * sizeof(T));                               \
                return size - 2;                                                                       \
            }                                                                                          \
            memcpy(buffer + out, text + pos, (nlen + 1) * sizeof(T));                                  \
            out += nlen + 1;                                                                           \
            left -= nlen + 1;                                                                          \
            pos += nlen + 1;                                                                           \
        }                                                                                              \
        buffer[out] = 0;                                                                               \
        return (unsigned long)out;                                                                     \
    }

#define UTF8_CONT(c) (((unsigned char)(c) & 0xC0) == 0x80)
#define UTF16_CONT(c) (((c) & 0xFC00) == 0xDC00)
DEFINE_COPY(copy_a, char, UTF8_CONT)
DEFINE_COPY(copy_w, WCHAR, UTF16_CONT)

/* ---- writing -------------------------------------------------------------------------------------- */

static void put_line(FILE *fp, const char *line, int crlf)
{
    fputs(line, fp);
    fputs(crlf ? "\r\n" : "\n", fp);
}

static int profile_write(const char *section, const char *key, const char *value, const char *file)
{
    inifile f;
    size_t first = 0, end = 0, i, skip_from = 0, skip_to = 0, insert_at = (size_t)-1;
    long s, k = -1;
    char *path, *replace = NULL, *existing = NULL;
    FILE *fp;
    int exists;
    if (section == NULL)
        return key == NULL && value == NULL;   /* all null: flush the (absent) cache */
    path = map_path(file);
    exists = ini_load(path, &f);
    if (!exists && path_exists(path)) {
        free(path);
        return 0;
    }
    s = find_section(&f, section, &first, &end);
    if (s >= 0 && key != NULL)
        k = find_key(&f, first, end, key, NULL);
    if (key == NULL || value == NULL) {
        /* Remove the section, or the key; nothing to do when it is not there. */
        if (s < 0 || (key != NULL && k < 0)) {
            ini_free(&f);
            free(path);
            return 1;
        }
        skip_from = key == NULL ? (size_t)s : (size_t)k;
        skip_to = key == NULL ? end : (size_t)k + 1;
    } else {
        /* A key that is there keeps its name as written; the line becomes name=value. */
        if (k >= 0)
            existing = key_name(f.line[k], NULL);
        replace = malloc(strlen(existing ? existing : key) + strlen(value) + 2);
        sprintf(replace, "%s=%s", existing ? existing : key, value);
        if (k < 0) {
            if (s >= 0) {
                /* After the section's last line that is not blank. */
                insert_at = (size_t)s + 1;
                for (i = first; i < end; i++) {
                    const char *p = f.line[i];
                    while (isspace((unsigned char)*p))
                        p++;
                    if (*p)
                        insert_at = i + 1;
                }
            }
        }
    }
    fp = fopen(path, "wb");
    free(path);
    if (!fp) {
        free(replace);
        free(existing);
        ini_free(&f);
        return 0;
    }
    if (f.bom)
        fputs("\xEF\xBB\xBF", fp);
    for (i = 0; i <= f.nlines; i++) {
        if (i == insert_at)
            put_line(fp, replace, f.crlf);
        if (i == f.nlines)
            break;
        if (i >= skip_from && i < skip_to)
            continue;
        put_line(fp, (long)i == k && replace ? replace : f.line[i], f.crlf);
    }
    if (replace && s < 0) {
        fprintf(fp, "[%s]", section);
        fputs(f.crlf ? "\r\n" : "\n", fp);
        put_line(fp, replace, f.crlf);
    }
    fclose(fp);
    free(replace);
    free(existing);
    ini_free(&f);
    return 1;
}

/* ---- UTF-16 for the W names ----------------------------------------------------------------------- */

/* Converts len UTF-16 units (NULs included) to UTF-8; *out_len gets the bytes written. */
static char *utf16_to_utf8(const WCHAR *s, size_t len, size_t *out_len)
{
    char *out = malloc(len * 3 + 1), *o = out;
    size_t i;
    for (i = 0; i < len; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len && UTF16_CONT(s[i + 1]))
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *o++ = (char)c;
        } else if (c < 0x800) {
            *o++ = (char)(0xC0 | (c >> 6));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *o++ = (char)(0xE0 | (c >> 12));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xF0 | (c >> 18));
            *o++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = '\0';
    if (out_len)
        *out_len = (size_t)(o - out);
    return out;
}

static char *wide_arg(const WCHAR *s)
{
    size_t n = 0;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    return utf16_to_utf8(s, n, NULL);
}

/* Converts len UTF-8 bytes (NULs included) to UTF-16; *out_len gets the units written. */
static WCHAR *utf8_to_utf16(const char *s, size_t len, size_t *out_len)
{
    WCHAR *out = malloc((len + 1) * sizeof(WCHAR)), *o = out;
    const unsigned char *p = (const unsigned char *)s, *e = p + len;
    while (p < e) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- > 0 && p < e && UTF8_CONT(*p))
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            *o++ = (WCHAR)(0xD800 + (c >> 10));
            *o++ = (WCHAR)(0xDC00 + (c & 0x3FF));
        } else {
            *o++ = (WCHAR)c;
        }
    }
    *o = 0;
    *out_len = (size_t)(o - out);
    return out;
}

/* ---- the exported entry points -------------------------------------------------------------------- */

unsigned long GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buffer,
                                       unsigned long size, const char *file)
{
    answer a;
    unsigned long n;
    if (file == NULL)
        return 0;
    pthread_mutex_lock(&profile_lock);
    a = profile_get(section, key, def, file);
    pthread_mutex_unlock(&profile_lock);
    n = copy_a(a.text ? a.text : "", a.len, a.is_list, buffer, size);
    free(a.text);
    return n;
}

unsigned long GetPrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *def, WCHAR *buffer,
                                       unsigned long size, const WCHAR *file)
{
    char *s = wide_arg(section), *k = wide_arg(key), *d = wide_arg(def), *f = wide_arg(file);
    answer a;
    unsigned long n = 0;
    if (f != NULL) {
        WCHAR *w;
        size_t wlen;
        pthread_mutex_lock(&profile_lock);
        a = profile_get(s, k, d, f);
        pthread_mutex_unlock(&profile_lock);
        w = utf8_to_utf16(a.text ? a.text : "", a.len, &wlen);
        n = copy_w(w, wlen, a.is_list, buffer, size);
        free(w);
        free(a.text);
    }
    free(s);
    free(k);
    free(d);
    free(f);
    return n;
}

/* BOOL, widened to a long: some callers declare the result as long. */
long WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *file)
{
    int ok;
    if (file == NULL)
        return 0;
    pthread_mutex_lock(&profile_lock);
    ok = profile_write(section, key, value, file);
    pthread_mutex_unlock(&profile_lock);
    return ok;
}

long WritePrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *value, const WCHAR *file)
{
    char *s = wide_arg(section), *k = wide_arg(key), *v = wide_arg(value), *f = wide_arg(file);
    long ok = WritePrivateProfileStringA(s, k, v, f);
    free(s);
    free(k);
    free(v);
    free(f);
    return ok;
}

/* Trims the working set: with -1 for both sizes (what the callers pass) the heap gives its free pages back
 * to the system, the nearest this process has to Windows removing its pages. The sizes are taken as the
 * callers declare them (int). Only the calling process can be trimmed here, whatever handle is given. */
int SetProcessWorkingSetSize(void *process, int minimum, int maximum)
{
    (void)process;
    if (minimum == -1 && maximum == -1)
        malloc_trim(0);
    return 1;
}
