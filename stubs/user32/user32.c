/*
 * Stand-in for the Windows user32.dll entry points that the programs call (013 LiveUpdater: GetClassLong,
 * SetClassLong, AnimateWindow, ShowWindowAsync, SetForegroundWindow). Built with gcc into libuser32.so
 * (stubs/build.sh), with the second name libUser32.so for the declarations that say "User32.dll": Mono
 * matches the library name with its case. Mono finds both through LD_LIBRARY_PATH.
 *
 * Mono looks a DllImport up under its own name first, then with the charset suffix ("A" for CharSet.Ansi and
 * for CharSet.Auto on Linux); like user32, this library exports GetClassLong and SetClassLong only as the
 * A and W names.
 *
 * There is no Windows window manager here (Mono's Windows Forms draw through X11), so these calls keep what
 * they are given and give it back: a class long stays set per window and index, a window keeps its last
 * show command and shown/hidden state, and the last window brought to the front is kept.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

#define SW_HIDE 0
#define AW_HIDE 0x00010000

typedef struct {
    void *hwnd;
    int index;         /* a class long's index, or SHOW_STATE for the window's show command */
    int32_t value;
} entry;

#define SHOW_STATE 0x7fffffff

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static entry *entries;
static size_t count;
static void *foreground;

/* Sets the value kept for (hwnd, index) and returns the value it had (0 when none). */
static int32_t keep(void *hwnd, int index, int32_t value)
{
    size_t i;
    int32_t old = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < count && !(entries[i].hwnd == hwnd && entries[i].index == index); i++)
        ;
    if (i == count) {
        entries = realloc(entries, (count + 1) * sizeof(entry));
        entries[count].hwnd = hwnd;
        entries[count].index = index;
        entries[count].value = 0;
        count++;
    }
    old = entries[i].value;
    entries[i].value = value;
    pthread_mutex_unlock(&lock);
    return old;
}

static int32_t kept(void *hwnd, int index)
{
    size_t i;
    int32_t value = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < count; i++)
        if (entries[i].hwnd == hwnd && entries[i].index == index)
            value = entries[i].value;
    pthread_mutex_unlock(&lock);
    return value;
}

uint32_t GetClassLongA(void *hwnd, int index)
{
    return (uint32_t)kept(hwnd, index);
}

uint32_t GetClassLongW(void *hwnd, int index)
{
    return GetClassLongA(hwnd, index);
}

/* Returns the value the class long had before. */
uint32_t SetClassLongA(void *hwnd, int index, int32_t value)
{
    return (uint32_t)keep(hwnd, index, value);
}

uint32_t SetClassLongW(void *hwnd, int index, int32_t value)
{
    return SetClassLongA(hwnd, index, value);
}

/* Shows or hides the window at once (there is no animation to play); AW_HIDE hides it. */
int AnimateWindow(void *hwnd, uint32_t time, uint32_t flags)
{
    (void)time;
    if (hwnd == NULL)
        return 0;
    keep(hwnd, SHOW_STATE, (flags & AW_HIDE) ? SW_HIDE : 1);
    return 1;
}

/* Keeps the show command; nonzero when it was taken (the asynchronous call only posts it in Windows). */
int ShowWindowAsync(void *hwnd, int cmd_show)
{
    if (hwnd == NULL)
        return 0;
    keep(hwnd, SHOW_STATE, cmd_show);
    return 1;
}

/* Keeps the window as the foreground window; a null window fails, as in Windows. */
int SetForegroundWindow(void *hwnd)
{
    if (hwnd == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    foreground = hwnd;
    pthread_mutex_unlock(&lock);
    return 1;
}
