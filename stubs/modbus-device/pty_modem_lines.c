/*
 * Stand-in for the modem control lines of a serial port, which the pseudo-terminal of the
 * Modbus device stand-in (modbus_device.py) does not have. Mono's SerialPort.Open reads the
 * lines (ioctl TIOCMGET) to set DTR and RTS and fails on a pseudo-terminal, whose driver has no
 * such lines. Preloaded into the process that opens the port (LD_PRELOAD), this reads them as
 * all off there; every other ioctl goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*next_ioctl)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (next_ioctl == NULL)
		next_ioctl = (int (*)(int, unsigned long, ...)) dlsym(RTLD_NEXT, "ioctl");
	result = next_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY && request == TIOCMGET) {
		*(int *) arg = 0;
		return 0;
	}
	return result;
}
