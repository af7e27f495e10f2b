/*
 * Stand-in for the three clipboard calls of user32.dll that the project makes (OpenClipboard,
 * GetClipboardData, CloseClipboard, declared in src/CMC7Demo/Clipbrd.cs), over the X11 CLIPBOARD
 * selection of $DISPLAY. A CF_DIB handle is the descriptor of an in-memory file that holds the
 * packed DIB, which the recocmc7 stand-in reads; it stays valid until CloseClipboard.
 */
#define _GNU_SOURCE
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <poll.h>
#include <sys/mman.h>
#include <time.h>
#include <unistd.h>

#define CF_DIB 8
#define MAX_HANDLES 64
#define BMP_FILE_HEADER 14

static Display *display;
static Window window;
static int handles[MAX_HANDLES];
static int handle_count;

int OpenClipboard(int hwnd)
{
	(void)hwnd;
	if (display)
		return 1;
	display = XOpenDisplay(NULL);
	if (!display)
		return 0;
	window = XCreateSimpleWindow(display, DefaultRootWindow(display), 0, 0, 1, 1, 0, 0, 0);
	return 1;
}

static long now_ms(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

/* Waits about two seconds at most for the owner's answer: the owner may be this very process. */
static int wait_for_selection(XEvent *event)
{
	long deadline = now_ms() + 2000;
	struct pollfd p = { ConnectionNumber(display), POLLIN, 0 };
	for (;;) {
		while (XPending(display)) {
			XNextEvent(display, event);
			if (event->type == SelectionNotify && event->xselection.requestor == window)
				return 1;
		}
		if (now_ms() >= deadline)
			return 0;
		poll(&p, 1, (int)(deadline - now_ms()));
	}
}

int GetClipboardData(int wFormat)
{
	Atom clipboard, bmp, property, type;
	XEvent event;
	int format, fd = 0;
	unsigned long count, after;
	unsigned char *data = NULL;
	if (wFormat != CF_DIB || !display || handle_count == MAX_HANDLES)
		return 0;
	clipboard = XInternAtom(display, "CLIPBOARD", False);
	bmp = XInternAtom(display, "image/bmp", False);
	property = XInternAtom(display, "CMC7_CLIPBOARD", False);
	if (XGetSelectionOwner(display, clipboard) == None)
		return 0;
	XConvertSelection(display, clipboard, bmp, property, window, CurrentTime);
	XFlush(display);
	if (!wait_for_selection(&event) || event.xselection.property == None)
		return 0;
	if (XGetWindowProperty(display, window, property, 0, 0x7fffffff, True, AnyPropertyType,
			&type, &format, &count, &after, &data) != Success)
		return 0;
	if (type == bmp && format == 8 && count > BMP_FILE_HEADER) {
		fd = memfd_create("dib", 0);
		if (fd > 0 && write(fd, data + BMP_FILE_HEADER, count - BMP_FILE_HEADER)
				== (ssize_t)(count - BMP_FILE_HEADER))
			handles[handle_count++] = fd;
		else {
			if (fd > 0)
				close(fd);
			fd = 0;
		}
	}
	if (data)
		XFree(data);
	return fd;
}

int CloseClipboard(void)
{
	while (handle_count > 0)
		close(handles[--handle_count]);
	if (display) {
		XDestroyWindow(display, window);
		XCloseDisplay(display);
		display = NULL;
	}
	return 1;
}
