/* Заглушка линий модема для псевдотерминала (LD_PRELOAD).
 * Стоит вместо драйвера USB-порта прибора: Mono SerialPort.Open() ставит DTR/RTS
 * ioctl-ами TIOCMBIS/TIOCMBIC/TIOCMGET/TIOCMSET, а pty отвечает ENOTTY
 * ("Inappropriate ioctl for device"). Здесь такие вызовы, когда настоящий ioctl
 * вернул ENOTTY, ведутся по хранимым битам линий на дескриптор.
 * Сборка: gcc -shared -fPIC -O2 -o ptymodem.so ptymodem.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[1024];

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r != -1 || errno != ENOTTY || fd < 0 || fd >= 1024)
        return r;
    int *bits = (int *)arg;
    switch (req) {
    case TIOCMGET: *bits = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; break;
    case TIOCMSET: lines[fd] = *bits; break;
    case TIOCMBIS: lines[fd] |= *bits; break;
    case TIOCMBIC: lines[fd] &= ~*bits; break;
    default: return r;
    }
    errno = 0;
    return 0;
}
