/* Stand-in for the Windows file names that native code is handed here: MONO_IOMAP=all maps the '\' of a path for
 * Mono's own file calls, but System.Drawing hands its paths (Image.FromFile, Image.Save) to libgdiplus, which opens
 * them with fopen and so reads and writes "a\b.png" as one file name in the current folder. Loaded with LD_PRELOAD,
 * this reads every '\' of a path given to fopen as '/', as MONO_IOMAP does; a path without '\' goes through
 * unchanged. Build: gcc -shared -fPIC -o libgdipath.so gdipath.c -ldl
 *
 * It also holds GdipDeleteFontOffFinalizer, which the Mono configuration that stubs/build.sh writes beside it
 * (gdipath/mono-config, MONO_CONFIG) puts in the place of libgdiplus's GdipDeleteFont for System.Drawing: a Font
 * the finalizer thread frees while the window thread draws text now and then ends in "double free or corruption"
 * inside libgdiplus 6.1, so a font the GC collects is left to the process's end; Font.Dispose frees it as before. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <string.h>

static const char *unix_path(const char *path, char *buffer, size_t size)
{
    char *p;

    if (path == 0 || strchr(path, '\\') == 0 || strlen(path) >= size)
        return path;
    strcpy(buffer, path);
    for (p = buffer; *p; p++)
        if (*p == '\\')
            *p = '/';
    return buffer;
}

FILE *fopen(const char *path, const char *mode)
{
    static FILE *(*real_fopen)(const char *, const char *);
    char buffer[4096];

    if (!real_fopen)
        real_fopen = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, "fopen");
    return real_fopen(unix_path(path, buffer, sizeof buffer), mode);
}

int GdipDeleteFontOffFinalizer(void *font)
{
    static int (*real_delete)(void *);
    char thread[16] = "";

    pthread_getname_np(pthread_self(), thread, sizeof thread);
    if (strcmp(thread, "Finalizer") == 0)
        return 0;
    if (!real_delete)
        real_delete = (int (*)(void *))dlsym(dlopen("libgdiplus.so.0", RTLD_LAZY), "GdipDeleteFont");
    return real_delete(font);
}
