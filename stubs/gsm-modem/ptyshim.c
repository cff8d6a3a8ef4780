/* Stands in for the modem-control lines and the custom-baud settings of a serial port (a UART
   driver), which a pty lacks: loaded into a Mono process with LD_PRELOAD, it makes TIOCMGET,
   TIOCMSET, TIOCMBIS, TIOCMBIC, TIOCGSERIAL and TIOCSSERIAL succeed on a pty, so that
   System.IO.Ports.SerialPort can open the GSM modem stand-in (DtrEnable, baud 1).
   Build: gcc -shared -fPIC -O2 -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <unistd.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

static int lines = TIOCM_DTR | TIOCM_RTS; /* DTR/RTS as set by the caller */
static struct serial_struct ser = { .baud_base = 115200 };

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
	if (r == 0 || !isatty(fd))
		return r;
	switch (req) {
	case TIOCMGET: /* the modem is always ready: CTS, DSR and carrier on */
		*(int *)arg = lines | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
		break;
	case TIOCMSET: lines = *(int *)arg; break;
	case TIOCMBIS: lines |= *(int *)arg; break;
	case TIOCMBIC: lines &= ~*(int *)arg; break;
	case TIOCGSERIAL: memcpy(arg, &ser, sizeof ser); break;
	case TIOCSSERIAL: memcpy(&ser, arg, sizeof ser); break;
	default: return r;
	}
	errno = 0;
	return 0;
}
