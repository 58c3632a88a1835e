/*
 * Stand-in for user32.dll, for the calls TrayProgrammer makes:
 * - GetDesktopWindow / GetWindowDC: the desktop is the X display's root window, and a window's
 *   device context is the window itself (GetDeviceCaps in gdi32 reads the display from it);
 * - ShowWindowAsync / SetForegroundWindow: show and raise another instance's main window. Under
 *   Mono that window is no native window handle this library can reach, so both report failure
 *   (FALSE), as Windows does for a handle that is not a window;
 * - FlashWindow: the X counterpart of a flashing taskbar button is the urgency hint of the
 *   top-level window (the window's ancestor whose parent is the root): bInvert TRUE toggles it,
 *   FALSE clears it; returns whether it was set before.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*XOpenDisplay_t)(const char *);
typedef int (*XDefaultScreen_t)(void *);
typedef unsigned long (*XRootWindow_t)(void *, int);
typedef int (*XQueryTree_t)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
typedef int (*XFree_t)(void *);
typedef int (*XFlush_t)(void *);

/* XWMHints of Xutil.h */
typedef struct {
	long flags;
	int input;
	int initial_state;
	unsigned long icon_pixmap;
	unsigned long icon_window;
	int icon_x, icon_y;
	unsigned long icon_mask;
	unsigned long window_group;
} WMHints;
#define XUrgencyHint (1L << 8)
typedef WMHints *(*XGetWMHints_t)(void *, unsigned long);
typedef int (*XSetWMHints_t)(void *, unsigned long, WMHints *);

static void *x11(void)
{
	static void *lib;
	if (!lib)
		lib = dlopen("libX11.so.6", RTLD_LAZY);
	return lib;
}

/* This library's connection to $DISPLAY, NULL without a display. */
static void *x_display(void)
{
	static void *display;
	void *lib = x11();
	XOpenDisplay_t open = lib ? (XOpenDisplay_t)dlsym(lib, "XOpenDisplay") : NULL;
	if (!display && open)
		display = open(NULL);
	return display;
}

/* The root window of the default screen of $DISPLAY, 0 without a display. */
int GetDesktopWindow(void)
{
	void *lib = x11();
	void *display = x_display();
	if (!lib || !display)
		return 0;
	XDefaultScreen_t screen = (XDefaultScreen_t)dlsym(lib, "XDefaultScreen");
	XRootWindow_t root = (XRootWindow_t)dlsym(lib, "XRootWindow");
	if (!screen || !root)
		return 0;
	return (int)root(display, screen(display));
}

int GetWindowDC(int hWnd)
{
	return hWnd;
}

int ShowWindowAsync(void *hWnd, int nCmdShow)
{
	return 0;
}

int SetForegroundWindow(void *hWnd)
{
	return 0;
}

int FlashWindow(int hWnd, int bInvert)
{
	void *lib = x11();
	void *display = x_display();
	if (!lib || !display || !hWnd)
		return 0;
	XQueryTree_t tree = (XQueryTree_t)dlsym(lib, "XQueryTree");
	XFree_t xfree = (XFree_t)dlsym(lib, "XFree");
	XFlush_t flush = (XFlush_t)dlsym(lib, "XFlush");
	XGetWMHints_t get = (XGetWMHints_t)dlsym(lib, "XGetWMHints");
	XSetWMHints_t set = (XSetWMHints_t)dlsym(lib, "XSetWMHints");
	if (!tree || !xfree || !flush || !get || !set)
		return 0;
	unsigned long window = (unsigned long)hWnd, root, parent, *children;
	unsigned int count;
	while (tree(display, window, &root, &parent, &children, &count)) {
		if (children)
			xfree(children);
		if (!parent || parent == root)
			break;
		window = parent;
	}
	WMHints hints = { 0 };
	WMHints *old = get(display, window);
	if (old) {
		hints = *old;
		xfree(old);
	}
	int was = (hints.flags & XUrgencyHint) != 0;
	if (bInvert)
		hints.flags ^= XUrgencyHint;
	else
		hints.flags &= ~XUrgencyHint;
	set(display, window, &hints);
	flush(display);
	return was;
}
