/* Stand-in for the modem lines of a serial port on a pseudo-terminal. Mono's SerialPort sets
   DTR and RTS with TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, which a pty refuses with ENOTTY
   ("Inappropriate ioctl for device"), so Open throws. Preloaded (LD_PRELOAD), this library
   answers those ioctls where the device refuses them, keeping the line state it was given. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int modem_lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY && arg != 0) {
		switch (request) {
		case TIOCMGET: *(int *)arg = modem_lines; return 0;
		case TIOCMSET: modem_lines = *(int *)arg; return 0;
		case TIOCMBIS: modem_lines |= *(int *)arg; return 0;
		case TIOCMBIC: modem_lines &= ~*(int *)arg; return 0;
		}
	}
	return result;
}
