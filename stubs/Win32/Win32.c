/*
 * Stand-in for the Windows system libraries the plug-in P/Invokes (user32.dll, kernel32.dll, gdi32.dll) when it runs
 * under Mono on Linux, where they do not exist. Mapped by ApplicationWaveForm.dll.config (dllmap). Only the entry
 * points the program calls (Win32APIWrapper):
 *   kernel32: GetPrivateProfileString (reads the INI file for real),
 *             Wow64DisableWow64FsRedirection / Wow64RevertWow64FsRedirection (no WOW64 here: FALSE),
 *   user32:   window handles are Mono's X11 window ids, so the window functions work on the X server:
 *             SetParent, GetWindow (GW_CHILD / GW_OWNER / GW_HWNDNEXT / GW_HWNDPREV), GetWindowRect, MoveWindow,
 *             SetFocus, SendMessage (WM_SYSCOMMAND SC_RESTORE maps the window), CallNextHookEx (no Windows hook
 *             chain exists: LocalWindowsHook takes the keys from the Windows Forms message loop; returns 0),
 *   gdi32:    DeleteObject (GDI handles do not exist here: FALSE).
 * Build: gcc -shared -fPIC -o libWin32.so Win32.c -lX11
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

/* ------------------------------------------------------------------ kernel32 */

static char *trim(char *s)
{
	char *end;
	while (*s && isspace((unsigned char)*s)) s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
	return s;
}

static uint32_t copy_out(const char *value, char *out, int size)
{
	size_t n;
	if (out == NULL || size <= 0) return 0;
	n = strlen(value);
	if ((int)n > size - 1) n = (size_t)(size - 1);
	memcpy(out, value, n);
	out[n] = '\0';
	return (uint32_t)n;
}

/* Value of key in [section] of an INI file (names compare without case); the default when there is none. */
uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *file)
{
	char line[4096];
	int in_section = 0;
	FILE *fp = (file != NULL && section != NULL && key != NULL) ? fopen(file, "r") : NULL;
	if (fp != NULL)
	{
		while (fgets(line, sizeof line, fp) != NULL)
		{
			char *p = trim(line), *eq;
			if (*p == ';' || *p == '#' || *p == '\0') continue;
			if (*p == '[')
			{
				char *close = strchr(p, ']');
				if (close != NULL) *close = '\0';
				in_section = strcasecmp(trim(p + 1), section) == 0;
				continue;
			}
			if (!in_section || (eq = strchr(p, '=')) == NULL) continue;
			*eq = '\0';
			if (strcasecmp(trim(p), key) == 0)
			{
				uint32_t n = copy_out(trim(eq + 1), out, size);
				fclose(fp);
				return n;
			}
		}
		fclose(fp);
	}
	return copy_out(def != NULL ? def : "", out, size);
}

int Wow64DisableWow64FsRedirection(void **old)
{
	if (old != NULL) *old = NULL;
	return 0;
}

int Wow64RevertWow64FsRedirection(void *old)
{
	return 0;
}

/* ------------------------------------------------------------------ user32 */

static Display *display(void)
{
	static Display *d;
	if (d == NULL) d = XOpenDisplay(NULL);
	return d;
}

static int ignore_errors(Display *d, XErrorEvent *e)
{
	return 0;
}

static Window parent_of(Display *d, Window w)
{
	Window root, parent, *children = NULL;
	unsigned int n;
	if (!XQueryTree(d, w, &root, &parent, &children, &n)) return 0;
	if (children) XFree(children);
	return parent == root ? 0 : parent;
}

/* Makes child a child window of parent; returns the previous parent. */
void *SetParent(void *child, void *parent)
{
	Display *d = display();
	Window old;
	if (d == NULL || child == NULL) return NULL;
	XSetErrorHandler(ignore_errors);
	old = parent_of(d, (Window)(uintptr_t)child);
	{
		/* Mono: Handle is the client window inside the control's whole window; move the whole window (dialogs' finding) */
		Window whole = old;
		if (whole == 0 || whole == DefaultRootWindow(d)) whole = (Window)(uintptr_t)child;
		else old = parent_of(d, whole);
		XReparentWindow(d, whole, parent != NULL ? (Window)(uintptr_t)parent : DefaultRootWindow(d), 0, 0);
	}
	XFlush(d);
	return (void *)(uintptr_t)old;
}

enum { GW_HWNDFIRST = 0, GW_HWNDLAST = 1, GW_HWNDNEXT = 2, GW_HWNDPREV = 3, GW_OWNER = 4, GW_CHILD = 5 };

/* GW_CHILD: the top child window; GW_OWNER: the parent; GW_HWNDNEXT/PREV: the sibling below/above. */
void *GetWindow(void *hwnd, uint32_t cmd)
{
	Display *d = display();
	Window root, parent, *children = NULL, result = 0;
	unsigned int n = 0, i;
	if (d == NULL || hwnd == NULL) return NULL;
	XSetErrorHandler(ignore_errors);
	if (cmd == GW_OWNER) return (void *)(uintptr_t)parent_of(d, (Window)(uintptr_t)hwnd);
	if (cmd == GW_CHILD)
	{
		if (XQueryTree(d, (Window)(uintptr_t)hwnd, &root, &parent, &children, &n) && n > 0) result = children[n - 1];
	}
	else if (XQueryTree(d, parent_of(d, (Window)(uintptr_t)hwnd) ? parent_of(d, (Window)(uintptr_t)hwnd) : DefaultRootWindow(d),
	                    &root, &parent, &children, &n))
	{
		for (i = 0; i < n; i++)
		{
			if (children[i] != (Window)(uintptr_t)hwnd) continue;
			if (cmd == GW_HWNDNEXT && i > 0) result = children[i - 1];
			if (cmd == GW_HWNDPREV && i + 1 < n) result = children[i + 1];
		}
		if (cmd == GW_HWNDFIRST && n > 0) result = children[n - 1];
		if (cmd == GW_HWNDLAST && n > 0) result = children[0];
	}
	if (children) XFree(children);
	return (void *)(uintptr_t)result;
}

/* Window rectangle in screen coordinates. */
int GetWindowRect(void *hwnd, RECT *rect)
{
	Display *d = display();
	Window root, child;
	int x, y;
	unsigned int w, h, border, depth;
	if (d == NULL || hwnd == NULL || rect == NULL) return 0;
	XSetErrorHandler(ignore_errors);
	if (!XGetGeometry(d, (Window)(uintptr_t)hwnd, &root, &x, &y, &w, &h, &border, &depth)) return 0;
	XTranslateCoordinates(d, (Window)(uintptr_t)hwnd, root, 0, 0, &x, &y, &child);
	rect->left = x;
	rect->top = y;
	rect->right = x + (int)w;
	rect->bottom = y + (int)h;
	return 1;
}

int MoveWindow(void *hwnd, int x, int y, int width, int height, int repaint)
{
	Display *d = display();
	if (d == NULL || hwnd == NULL || width <= 0 || height <= 0) return 0;
	XSetErrorHandler(ignore_errors);
	XMoveResizeWindow(d, (Window)(uintptr_t)hwnd, x, y, (unsigned int)width, (unsigned int)height);
	XFlush(d);
	return 1;
}

void *GetFocus(void)
{
	Display *d = display();
	Window focus = 0;
	int revert;
	if (d == NULL) return NULL;
	XGetInputFocus(d, &focus, &revert);
	return focus > PointerRoot ? (void *)(uintptr_t)focus : NULL;
}

/* Gives the window the keyboard focus; returns the window that had it. */
void *SetFocus(void *hwnd)
{
	Display *d = display();
	void *old = GetFocus();
	if (d == NULL || hwnd == NULL) return old;
	XSetErrorHandler(ignore_errors);
	XSetInputFocus(d, (Window)(uintptr_t)hwnd, RevertToParent, CurrentTime);
	XFlush(d);
	return old;
}

enum { WM_SYSCOMMAND = 0x0112, SC_RESTORE = 0xF120 };

void *SendMessage(void *hwnd, uint32_t msg, void *wparam, void *lparam)
{
	Display *d = display();
	if (d != NULL && hwnd != NULL && msg == WM_SYSCOMMAND && (uintptr_t)wparam == SC_RESTORE)
	{
		XSetErrorHandler(ignore_errors);
		XMapRaised(d, (Window)(uintptr_t)hwnd);
		XFlush(d);
	}
	return NULL;
}

int CallNextHookEx(void *hook, int code, void *wparam, void *lparam)
{
	return 0;
}

/* ------------------------------------------------------------------ gdi32 */

int DeleteObject(void *object)
{
	return 0;
}
