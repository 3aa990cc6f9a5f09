/* Stand-in for a serial port's modem-control lines on a pseudo-terminal. The IO server's
 * System.IO.Ports.SerialPort (Mono) sets DTR and RTS when it opens a port; a pty made by socat has
 * no such lines and refuses those ioctls, so Open fails. Preloaded into mono (LD_PRELOAD), this
 * answers the modem-control ioctls that a pty refuses as if the lines were there, all low, and
 * passes every other call on unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = next(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
