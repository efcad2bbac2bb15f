/* Stand-in for the modem lines (DTR, RTS, ...) of a serial port, on the pseudo-terminals that stand in for the
 * instruments' serial ports here (stubs/devices/simulator.py --pty). Mono's SerialPort sets DTR and RTS when it
 * opens a port (ioctl TIOCMGET, then TIOCMSET) and fails the open when they fail; Linux has no modem lines on a
 * pty and answers ENOTTY. Loaded with LD_PRELOAD, this keeps the lines' bits per file descriptor for a pty that
 * refuses them: TIOCMGET reads them, TIOCMSET/TIOCMBIS/TIOCMBIC write them. Every other ioctl, and every one a
 * real serial port answers, goes through unchanged. Build: gcc -shared -fPIC -o libptyserial.so ptyserial.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FD 4096

static int lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    int *bits;
    int result;

    va_start(ap, request);
    bits = va_arg(ap, int *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, bits);
    if (result == -1 && errno == ENOTTY && fd >= 0 && fd < MAX_FD && bits != 0
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *bits = lines[fd];
        else if (request == TIOCMSET)
            lines[fd] = *bits;
        else if (request == TIOCMBIS)
            lines[fd] |= *bits;
        else
            lines[fd] &= ~*bits;
        errno = 0;
        result = 0;
    }
    return result;
}
