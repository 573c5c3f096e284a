/*
 * Stand-in for Windows' user32.dll (FindWindow, EnumWindows, GetWindowText, GetClassName,
 * SendMessage, SetForegroundWindow), for running and testing the app here under Mono on X11.
 * It is not a real user32: "windows" are the top-level X windows of $DISPLAY.
 *
 * - A handle handed out (FindWindow/EnumWindows) is the first child of a top-level X window,
 *   which is what a Mono Form's Handle is. Calls that take a handle accept that child, the
 *   top-level itself, or a window-manager frame around it.
 * - Title: _NET_WM_NAME (UTF-8), else WM_NAME. Class: WM_CLASS res_class, else res_name.
 * - SendMessage posts an X ClientMessage of type _SWF_PostMessageAtom with
 *   data.l = {hwnd, msg, wParam, lParam}, which Mono's WinForms turns into a window message.
 *   It always returns 0. It cannot wait for the message to be handled, as the Windows call
 *   does, so it keeps the order another way: Mono's queue mixes up its messages when more than
 *   ten arrive at once (it grows without unwrapping), so each call waits for the X server to
 *   take the event and then 1 ms more, and the receiver takes them one at a time.
 * Strings are UTF-8 (Mono marshals default-CharSet strings as UTF-8).
 * Build: gcc -shared -fPIC -o libuser32.so user32.c -lX11
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;                        /* our own connection, opened on first use */
static XErrorHandler prev_handler;

/* Errors on our connection (bad window ids) are ignored; others go to whoever had the handler. */
static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy)
        return 0;
    return prev_handler ? prev_handler(d, e) : 0;
}

/* Takes the lock and installs the error handler; returns 0 when there is no display. */
static int begin(void)
{
    pthread_mutex_lock(&lock);
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    if (!dpy) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    XErrorHandler old = XSetErrorHandler(on_error);
    prev_handler = (old == on_error) ? NULL : old;
    return 1;
}

static void end(void)
{
    XSync(dpy, False);                      /* deliver any pending error while ours is installed */
    XSetErrorHandler(prev_handler);
    pthread_mutex_unlock(&lock);
}

static Atom atom(const char *name) { return XInternAtom(dpy, name, False); }

static int exists(Window w)
{
    XWindowAttributes a;
    return w && XGetWindowAttributes(dpy, w, &a);
}

/* Children of w, bottom-to-top; caller XFree()s. */
static Window *children(Window w, unsigned *n, Window *parent)
{
    Window root, par = 0, *kids = NULL;
    *n = 0;
    if (!XQueryTree(dpy, w, &root, &par, &kids, n)) {
        *n = 0;
        kids = NULL;
    }
    if (parent)
        *parent = par;
    return kids;
}

static int has_wm_state(Window w)
{
    Atom type = None;
    int fmt;
    unsigned long n, left;
    unsigned char *data = NULL;
    XGetWindowProperty(dpy, w, atom("WM_STATE"), 0, 0, False, AnyPropertyType,
                       &type, &fmt, &n, &left, &data);
    if (data)
        XFree(data);
    return type != None;
}

/* For a child of the root: the app's top-level inside it (itself when there is no WM frame). */
static Window client_of(Window top)
{
    if (has_wm_state(top))
        return top;
    unsigned n;
    Window found = top, *kids = children(top, &n, NULL);
    for (unsigned i = 0; i < n; i++)
        if (has_wm_state(kids[i])) { found = kids[i]; break; }
    if (kids)
        XFree(kids);
    return found;
}

/* The handle given out for a top-level: its first child (a Mono Form's Handle), else itself. */
static Window handle_of(Window client)
{
    unsigned n;
    Window h = client, *kids = children(client, &n, NULL);
    if (n > 0)
        h = kids[0];
    if (kids)
        XFree(kids);
    return h;
}

/* Any window id (Form handle, top-level, frame, deeper child) -> its root child (frame). */
static Window frame_of(Window w)
{
    Window root = DefaultRootWindow(dpy);
    for (int depth = 0; w && w != root && depth < 64; depth++) {
        Window parent = 0;
        unsigned n;
        Window *kids = children(w, &n, &parent);
        if (kids)
            XFree(kids);
        if (!parent)
            return 0;                       /* no such window */
        if (parent == root)
            return w;
        w = parent;
    }
    return 0;
}

static Window toplevel_of(Window w)
{
    Window f = frame_of(w);
    return f ? client_of(f) : 0;
}

/* Title as malloc'd UTF-8 ("" when none). */
static char *title_of(Window w)
{
    Atom type = None;
    int fmt;
    unsigned long n = 0, left;
    unsigned char *data = NULL;
    if (XGetWindowProperty(dpy, w, atom("_NET_WM_NAME"), 0, 4096, False, atom("UTF8_STRING"),
                           &type, &fmt, &n, &left, &data) == Success && data && type != None && fmt == 8) {
        char *s = strndup((char *)data, n);
        XFree(data);
        return s;
    }
    if (data)
        XFree(data);
    XTextProperty tp;
    if (XGetWMName(dpy, w, &tp) && tp.value) {
        char **list = NULL;
        int count = 0;
        char *s = NULL;
        if (Xutf8TextPropertyToTextList(dpy, &tp, &list, &count) >= Success && list && count > 0)
            s = strdup(list[0]);
        else
            s = strndup((char *)tp.value, tp.nitems);
        if (list)
            XFreeStringList(list);
        XFree(tp.value);
        return s;
    }
    return strdup("");
}

/* Class as malloc'd string: WM_CLASS res_class, else res_name, else "". */
static char *class_of(Window w)
{
    XClassHint h = { NULL, NULL };
    char *s;
    if (!XGetClassHint(dpy, w, &h))
        return strdup("");
    s = strdup(h.res_class && *h.res_class ? h.res_class : (h.res_name ? h.res_name : ""));
    if (h.res_name) XFree(h.res_name);
    if (h.res_class) XFree(h.res_class);
    return s;
}

/* Copies UTF-8 src into dst of max bytes (with NUL), cut on a character boundary. */
static int copy_out(char *dst, int max, const char *src)
{
    if (!dst || max <= 0)
        return 0;
    int len = (int)strlen(src);
    if (len > max - 1) {
        len = max - 1;
        while (len > 0 && ((unsigned char)src[len] & 0xC0) == 0x80)
            len--;
    }
    memcpy(dst, src, len);
    dst[len] = 0;
    return len;
}

/* Listed windows: viewable top-levels, or any with a title. Top of the stack first. */
static Window *list_windows(int *count)
{
    unsigned n;
    Window *kids = children(DefaultRootWindow(dpy), &n, NULL);
    Window *out = calloc(n + 1, sizeof(Window));
    *count = 0;
    for (int i = (int)n - 1; i >= 0; i--) {
        XWindowAttributes a;
        if (!XGetWindowAttributes(dpy, kids[i], &a) || a.class == InputOnly)
            continue;
        Window c = client_of(kids[i]);
        char *t = title_of(c);
        int keep = a.map_state == IsViewable || (t && *t);
        free(t);
        if (keep)
            out[(*count)++] = c;
    }
    if (kids)
        XFree(kids);
    return out;
}

void *FindWindow(const char *cls, const char *title)
{
    Window found = 0;
    if (!begin())
        return NULL;
    int n;
    Window *tops = list_windows(&n);
    for (int i = 0; i < n && !found; i++) {
        char *t = title_of(tops[i]), *c = class_of(tops[i]);
        if ((!title || (t && strcmp(t, title) == 0)) && (!cls || strcmp(c, cls) == 0))
            found = handle_of(tops[i]);
        free(t);
        free(c);
    }
    free(tops);
    end();
    return (void *)found;
}

typedef int (*WNDENUMPROC)(void *hwnd, int lparam);

int EnumWindows(WNDENUMPROC proc, int lparam)
{
    if (!proc || !begin())
        return 0;
    int n;
    Window *tops = list_windows(&n);
    for (int i = 0; i < n; i++)
        tops[i] = handle_of(tops[i]);
    end();                                  /* the callback may call back into us */
    for (int i = 0; i < n; i++)
        if (!proc((void *)tops[i], lparam))
            break;
    free(tops);
    return 1;
}

/* GetWindowText and GetClassName: what get reads from the handle's top-level, copied into buf. */
static int copy_property(void *hwnd, char *buf, int max, char *(*get)(Window))
{
    int r = 0;
    if (buf && max > 0)
        buf[0] = 0;
    if (!begin())
        return 0;
    Window top = toplevel_of((Window)hwnd);
    if (top) {
        char *s = get(top);
        r = copy_out(buf, max, s);
        free(s);
    }
    end();
    return r;
}

int GetWindowText(void *hwnd, char *buf, int max)
{
    return copy_property(hwnd, buf, max, title_of);
}

int GetClassName(void *hwnd, char *buf, int max)
{
    return copy_property(hwnd, buf, max, class_of);
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    if (!begin())
        return 0;
    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.display = dpy;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.message_type = atom("_SWF_PostMessageAtom");
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)hwnd;
    ev.xclient.data.l[1] = msg;
    ev.xclient.data.l[2] = wparam;
    ev.xclient.data.l[3] = lparam;
    XSendEvent(dpy, (Window)hwnd, False, NoEventMask, &ev);
    end();                                  /* XSync: the server has the event */
    usleep(1000);
    return 0;
}

int SetForegroundWindow(void *hwnd)
{
    int ok = 0;
    if (!begin())
        return 0;
    Window frame = frame_of((Window)hwnd);
    if (frame && exists(frame)) {
        Window top = client_of(frame);
        XEvent ev;                          /* ask a window manager, if any, to activate it */
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = ClientMessage;
        ev.xclient.window = top;
        ev.xclient.message_type = atom("_NET_ACTIVE_WINDOW");
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = 2;
        XSendEvent(dpy, DefaultRootWindow(dpy), False,
                   SubstructureRedirectMask | SubstructureNotifyMask, &ev);
        XRaiseWindow(dpy, frame);
        XWindowAttributes a;
        if (XGetWindowAttributes(dpy, top, &a) && a.map_state == IsViewable)
            XSetInputFocus(dpy, top, RevertToParent, CurrentTime);
        ok = 1;
    }
    end();
    return ok;
}
