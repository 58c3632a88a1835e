/*
 * Stand-in for gdi32.dll ("GDI32.dll"), for the call TrayProgrammer makes: GetDeviceCaps with
 * PLANES and BITSPIXEL, answered from the X display (one plane; bits per pixel = the default
 * screen's depth). A device context here is a window handle (see user32.c).
 */
#include <dlfcn.h>
#include <stddef.h>

#define BITSPIXEL 12
#define PLANES 14

typedef void *(*XOpenDisplay_t)(const char *);
typedef int (*XDefaultScreen_t)(void *);
typedef int (*XDefaultDepth_t)(void *, int);

static int display_depth(void)
{
	void *lib = dlopen("libX11.so.6", RTLD_LAZY);
	if (!lib)
		return 0;
	XOpenDisplay_t open = (XOpenDisplay_t)dlsym(lib, "XOpenDisplay");
	XDefaultScreen_t screen = (XDefaultScreen_t)dlsym(lib, "XDefaultScreen");
	XDefaultDepth_t depth = (XDefaultDepth_t)dlsym(lib, "XDefaultDepth");
	static void *display;
	if (!display && open)
		display = open(NULL);
	if (!display || !screen || !depth)
		return 0;
	return depth(display, screen(display));
}

int GetDeviceCaps(int hdc, int nIndex)
{
	if (hdc == 0)
		return 0;
	switch (nIndex) {
	case PLANES:
		return 1;
	case BITSPIXEL:
		return display_depth();
	default:
		return 0;
	}
}
