/*
 * ptyshim: замена для LD_PRELOAD, чтобы SerialPort из Mono мог открыть псевдотерминал (pty).
 * На pty не работают ioctl линий модема (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC: ENOTTY/EINVAL):
 * эта библиотека отвечает на них сама (DTR, RTS, CTS, DSR, DCD подняты), остальные ioctl идут в libc.
 * Еще pty не принимает четность (tcsetattr с PARENB: EINVAL): тогда termios ставится без четности.
 * Сборка: gcc -shared -fPIC -O2 -o libptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc == 0 || (errno != ENOTTY && errno != EINVAL))
		return rc;
	switch (request) {
	case TIOCMGET: *(int *)arg = lines; return 0;
	case TIOCMSET: lines = *(int *)arg | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
	case TIOCMBIS: lines |= *(int *)arg; return 0;
	case TIOCMBIC: lines &= ~*(int *)arg; return 0;
	}
	return rc;
}

int tcsetattr(int fd, int optional_actions, const struct termios *termios_p)
{
	static int (*real_tcsetattr)(int, int, const struct termios *);
	struct termios without_parity;
	int rc;

	if (!real_tcsetattr)
		real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
	rc = real_tcsetattr(fd, optional_actions, termios_p);
	if (rc == 0 || errno != EINVAL || !(termios_p->c_cflag & PARENB))
		return rc;
	without_parity = *termios_p;
	without_parity.c_cflag &= ~(PARENB | PARODD | CMSPAR);
	return real_tcsetattr(fd, optional_actions, &without_parity);
}
