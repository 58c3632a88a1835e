/*
 * Stand-in for user32.dll, for the calls TrayProgrammer makes:
 * - GetDesktopWindow / GetWindowDC: the desktop is the X display's root window, and a window's
 *   device context is the window itself (GetDeviceCaps in gdi32 reads the display from it);
 * - ShowWindowAsync / SetForegroundWindow: show and raise another instance's main window. Under
 *   Mono that window is no native window handle this library can reach, so both report failure
 *   (FALSE), as Windows does for a handle that is not a window.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*XOpenDisplay_t)(const char *);
typedef int (*XDefaultScreen_t)(void *);
typedef unsigned long (*XRootWindow_t)(void *, int);

static void *x11(void)
{
	static void *lib;
	if (!lib)
		lib = dlopen("libX11.so.6", RTLD_LAZY);
	return lib;
}

/* The root window of the default screen of $DISPLAY, 0 without a display. */
int GetDesktopWindow(void)
{
	void *lib = x11();
	if (!lib)
		return 0;
	XOpenDisplay_t open = (XOpenDisplay_t)dlsym(lib, "XOpenDisplay");
	XDefaultScreen_t screen = (XDefaultScreen_t)dlsym(lib, "XDefaultScreen");
	XRootWindow_t root = (XRootWindow_t)dlsym(lib, "XRootWindow");
	static void *display;
	if (!display && open)
		display = open(NULL);
	if (!display || !screen || !root)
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
