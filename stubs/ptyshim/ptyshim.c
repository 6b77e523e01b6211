/* Stand-in for the modem-control lines a pty lacks: an LD_PRELOAD library that makes ioctl
 * TIOCMBIS, TIOCMBIC, TIOCMGET and TIOCMSET succeed where the terminal has no such lines (the
 * socat pty of the serial path), so Mono's SerialPort.Open, which sets RTS/DTR, works there.
 * TIOCMGET then reports CTS, DSR and CD up. Every other ioctl goes through unchanged.
 * Build: gcc -shared -fPIC -o bin/ptyshim.so stubs/ptyshim/ptyshim.c -ldl
 * Use:   LD_PRELOAD=$PWD/bin/ptyshim.so mono bin/NORRENO-Integrate.exe */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, request, arg);
    if (r < 0 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        return 0;
    }
    return r;
}
