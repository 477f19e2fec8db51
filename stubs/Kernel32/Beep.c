/* Stands in for Beep of Kernel32.dll, which Mono lacks: the program's config maps Kernel32.dll
 * to this library (libKernel32.so). Sounds the terminal bell and, as Beep does, returns only
 * after the duration (in milliseconds). The frequency cannot be chosen for the bell. Returns
 * non-zero when the bell was sounded. */
#include <fcntl.h>
#include <unistd.h>

int Beep(unsigned int frequency, unsigned int duration)
{
    int ok = 0;
    int fd = open("/dev/tty", O_WRONLY | O_NOCTTY);
    (void)frequency;
    if (fd >= 0) {
        ok = write(fd, "\a", 1) == 1;
        close(fd);
    }
    usleep(duration * 1000);
    return ok;
}
