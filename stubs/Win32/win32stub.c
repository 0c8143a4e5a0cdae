/*
 * Stand-in for the Windows entry points (user32, shell32, uxtheme) that Soldetix.Auriga.Bs.Win32
 * calls, for running under Mono on Linux. Soldetix.Auriga.Bs.Win32.dll.config maps those DLLs here.
 * Only the entry points called are here. Under Mono a window handle is an X window of Mono's
 * WinForms (its top-level X window is the parent), so window calls are done on the X display:
 *  - ShowWindow maps or withdraws the window; IsWindowVisible and IsIconic read its X state (a
 *    minimized window is visible, as on Windows);
 *  - PostMessageW posts into Mono's message queue through Mono's own X client message;
 *  - EnumThreadWindows goes through the windows on the display's screen;
 *  - GetCursorPos and GetKeyState ask the X server.
 * The notification area is plain: each icon of Shell_NotifyIconA is a small frameless square at
 * the screen's top right (the next one to the left), named (WM_NAME) by its tooltip, without its
 * image, a dock with a strut that a window manager keeps maximised windows clear of. A thread of
 * this library posts the mouse on it to the icon's window as the shell would (a move, a right
 * click's context menu, a left double click); beneath it a text window shows the tooltip while the
 * pointer is on the icon and the balloon while there is one.
 * NotifyAreaIcon / NotifyAreaInput (not Windows entry points) read an icon and give it the user's
 * mouse events the same way. LoadIconW gives one blank icon (a libgdiplus bitmap, which is
 * what Mono's Icon.FromHandle takes). Window longs are kept per window; themes, WM_SETICON and
 * foreground requests are accepted and change nothing; no window has a Windows class name.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <dlfcn.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef intptr_t LPARAM;
typedef uintptr_t WPARAM;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static Atom postMessageAtom, wmStateAtom;

/* Takes the lock and gives this library's own connection to the display (NULL without one). */
static Display *enter(void) {
  pthread_mutex_lock(&lock);
  if (!display && (display = XOpenDisplay(NULL)) != NULL) {
    postMessageAtom = XInternAtom(display, "_SWF_PostMessageAtom", False);
    wmStateAtom = XInternAtom(display, "WM_STATE", False);
  }
  return display;
}

static void leave(void) {
  if (display)
    XFlush(display);
  pthread_mutex_unlock(&lock);
}

/* Mono puts each window's X window inside an outer one, which is the one mapped and unmapped. */
static Window outer(Window window) {
  Window root, parent, *children = NULL;
  unsigned count;
  if (!XQueryTree(display, window, &root, &parent, &children, &count))
    return window;
  if (children)
    XFree(children);
  return parent == root ? window : parent;
}

static BOOL viewable(Window window) {
  XWindowAttributes attributes;
  return XGetWindowAttributes(display, window, &attributes) && attributes.map_state == IsViewable;
}

/* user32: windows */

BOOL ShowWindow(void *hWnd, int cmdShow) {
  BOOL wasVisible = 0;
  if (enter()) {
    wasVisible = viewable((Window) hWnd);
    if (cmdShow == 0) /* SW_HIDE: withdrawn, so a minimized window leaves the window manager too */
      XWithdrawWindow(display, outer((Window) hWnd), DefaultScreen(display));
    else
      XMapRaised(display, outer((Window) hWnd));
  }
  leave();
  return wasVisible;
}

BOOL IsIconic(void *hWnd);

/* A minimized window is still visible, as on Windows, where it keeps WS_VISIBLE. */
BOOL IsWindowVisible(void *hWnd) {
  BOOL visible = enter() && viewable((Window) hWnd);
  leave();
  return visible || IsIconic(hWnd);
}

/* Iconic is the WM_STATE a window manager gives a minimized window. */
BOOL IsIconic(void *hWnd) {
  BOOL iconic = 0;
  Atom type;
  int format;
  unsigned long count, after;
  unsigned char *state = NULL;
  if (enter() && XGetWindowProperty(display, outer((Window) hWnd), wmStateAtom, 0, 1, False, wmStateAtom,
                                    &type, &format, &count, &after, &state) == Success && state) {
    iconic = count == 1 && *(long *) state == IconicState;
    XFree(state);
  }
  leave();
  return iconic;
}

/* X windows belong to no thread: the windows on the display's screen, down to Mono's inner windows,
   are given, whichever thread made them (a program's forms are all made on its one UI thread). Hidden ones are left out, as Mono's Control.FromHandle throws on the hidden window of a
   plain NativeWindow; so a walk to the end is TRUE even without windows (on Windows the thread
   always has its hidden ones). */
BOOL EnumThreadWindows(unsigned threadId, BOOL (*callback)(void *, LPARAM), LPARAM lParam) {
  Window root, parent, *tops = NULL, *inner, *windows;
  unsigned topCount = 0, innerCount, count = 0, i, j;
  if (enter())
    XQueryTree(display, DefaultRootWindow(display), &root, &parent, &tops, &topCount);
  windows = malloc(sizeof(Window) * (topCount + 1));
  for (i = 0; i < topCount; i++) {
    if (!viewable(tops[i]))
      continue;
    windows[count++] = tops[i];
    inner = NULL;
    if (XQueryTree(display, tops[i], &root, &parent, &inner, &innerCount) && inner) {
      windows = realloc(windows, sizeof(Window) * (count + innerCount + topCount - i));
      for (j = 0; j < innerCount; j++)
        if (viewable(inner[j]))
          windows[count++] = inner[j];
      XFree(inner);
    }
  }
  if (tops)
    XFree(tops);
  leave();
  BOOL all = 1;
  for (i = 0; i < count && all; i++)
    all = callback((void *) windows[i], lParam);
  free(windows);
  return all;
}

void *GetAncestor(void *hWnd, unsigned flags) {
  return hWnd; /* Mono's windows show the X server no owner */
}

int GetClassNameW(void *hWnd, uint16_t *className, int maxCount) {
  if (maxCount > 0)
    className[0] = 0;
  return 0;
}

BOOL SetForegroundWindow(void *hWnd) {
  return 1;
}

#define MAX_LONGS 256
static struct { void *hWnd; int index, value; } longs[MAX_LONGS];
static int longsUsed, longsNext;

int GetWindowLongW(void *hWnd, int index) {
  int value = 0, i;
  pthread_mutex_lock(&lock);
  for (i = 0; i < longsUsed; i++)
    if (longs[i].hWnd == hWnd && longs[i].index == index)
      value = longs[i].value;
  pthread_mutex_unlock(&lock);
  return value;
}

int SetWindowLongW(void *hWnd, int index, int value) {
  int previous = GetWindowLongW(hWnd, index), i;
  pthread_mutex_lock(&lock);
  for (i = 0; i < longsUsed && !(longs[i].hWnd == hWnd && longs[i].index == index); i++)
    ;
  if (i == longsUsed) { /* new entry; when full, the oldest goes */
    i = longsNext;
    longsNext = (longsNext + 1) % MAX_LONGS;
    if (longsUsed < MAX_LONGS)
      longsUsed++;
  }
  longs[i].hWnd = hWnd;
  longs[i].index = index;
  longs[i].value = value;
  pthread_mutex_unlock(&lock);
  return previous;
}

/* user32: messages */

BOOL PostMessageW(void *hWnd, unsigned msg, WPARAM wParam, LPARAM lParam) {
  Status sent = 0;
  XEvent event;
  if (enter()) {
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window) hWnd;
    event.xclient.message_type = postMessageAtom;
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long) hWnd;
    event.xclient.data.l[1] = msg;
    event.xclient.data.l[2] = (long) wParam;
    event.xclient.data.l[3] = (long) lParam;
    sent = XSendEvent(display, (Window) hWnd, False, NoEventMask, &event);
  }
  leave();
  return sent != 0;
}

LPARAM SendMessageW(void *hWnd, unsigned msg, WPARAM wParam, LPARAM lParam) {
  return 0; /* only WM_SETICON is sent; Mono's windows take their icon from the form */
}

#define MAX_MESSAGES 64
static uint16_t *messageNames[MAX_MESSAGES];
static int messageCount;

static int sameName(const uint16_t *a, const uint16_t *b) {
  while (*a && *a == *b)
    a++, b++;
  return *a == *b;
}

/* Registered messages are numbered from 0xC000, the same number for the same name. */
unsigned RegisterWindowMessageW(const uint16_t *name) {
  unsigned msg = 0;
  int i, length;
  pthread_mutex_lock(&lock);
  for (i = 0; i < messageCount && !msg; i++)
    if (sameName(messageNames[i], name))
      msg = 0xC000 + i;
  if (!msg && messageCount < MAX_MESSAGES) {
    for (length = 0; name[length]; length++)
      ;
    messageNames[messageCount] = memcpy(malloc((length + 1) * sizeof(uint16_t)), name, (length + 1) * sizeof(uint16_t));
    msg = 0xC000 + messageCount++;
  }
  pthread_mutex_unlock(&lock);
  return msg;
}

/* user32: input */

typedef struct { int x, y; } POINT;

BOOL GetCursorPos(POINT *point) {
  Window root, child;
  int windowX, windowY;
  unsigned mask;
  BOOL done = enter() && XQueryPointer(display, DefaultRootWindow(display), &root, &child, &point->x, &point->y,
                                       &windowX, &windowY, &mask);
  leave();
  return done;
}

static int keyDown(const char *keys, KeySym keySym) {
  KeyCode code = XKeysymToKeycode(display, keySym);
  return code && (keys[code / 8] >> (code % 8) & 1);
}

short GetKeyState(int virtualKey) {
  char keys[32];
  short state = 0;
  if (enter() && virtualKey == 0x11 /* VK_CONTROL */) {
    XQueryKeymap(display, keys);
    if (keyDown(keys, XK_Control_L) || keyDown(keys, XK_Control_R))
      state = (short) 0x8000;
  }
  leave();
  return state;
}

/* user32: icons */

void *LoadIconW(void *hInstance, const void *iconName) {
  static void *icon;
  pthread_mutex_lock(&lock);
  void *gdiplus = icon ? NULL : dlopen("libgdiplus.so.0", RTLD_LAZY);
  if (gdiplus) {
    int (*createBitmap)(int, int, int, int, void *, void **) = dlsym(gdiplus, "GdipCreateBitmapFromScan0");
    int (*startup)(uintptr_t *, const void *, void *) = dlsym(gdiplus, "GdiplusStartup");
    struct { uint32_t version; void *debugCallback; BOOL noThread, noCodecs; } input = { 1 };
    uintptr_t token;
    if (createBitmap(32, 32, 0, 0x26200A /* PixelFormat32bppARGB */, NULL, &icon) == 18 /* GdiplusNotInitialized */
        && startup(&token, &input, NULL) == 0)
      createBitmap(32, 32, 0, 0x26200A, NULL, &icon);
  }
  pthread_mutex_unlock(&lock);
  return icon;
}

/* uxtheme */

int SetWindowTheme(void *hWnd, const uint16_t *subAppName, const uint16_t *subIdList) {
  return 0;
}

/* shell32: the notification area */

typedef struct {
  uint32_t cbSize;
  void *hWnd;
  uint32_t uID, uFlags, uCallbackMessage;
  void *hIcon;
  char szTip[128];
  uint32_t dwState, dwStateMask;
  char szInfo[256];
  uint32_t uTimeoutOrVersion;
  char szInfoTitle[64];
  uint32_t dwInfoFlags;
} NOTIFYICONDATAA;

#define MAX_ICONS 16
static struct {
  BOOL used;
  void *hWnd, *icon;
  uint32_t id, callbackMessage, version;
  char tip[128], info[256], title[64];
  Window window, label; /* the square and the text beneath it */
  BOOL pointed;
} icons[MAX_ICONS];
static XFontStruct *font;

static int findIcon(void *hWnd, uint32_t id) {
  int i;
  for (i = 0; i < MAX_ICONS; i++)
    if (icons[i].used && icons[i].hWnd == hWnd && icons[i].id == id)
      return i;
  return -1;
}

static void copyText(char *to, const char *from, size_t size) {
  strncpy(to, from, size - 1);
  to[size - 1] = 0;
}

/* The text the icon shows: its balloon (title and text) while there is one, else its tooltip
   while the pointer is on it. */
static void iconText(int i, char *text, size_t size) {
  if (icons[i].info[0])
    snprintf(text, size, "%s\n%s", icons[i].title, icons[i].info);
  else
    snprintf(text, size, "%s", icons[i].pointed ? icons[i].tip : "");
}

/* Draws the text's lines on the icon's text window (draw) or sizes the window to them. */
static void drawText(int i, BOOL draw) {
  char text[400], *line, *next;
  int width = 0, lines = 0, height = font->ascent + font->descent, n, screen = DefaultScreen(display);
  iconText(i, text, sizeof text);
  for (line = text; *line; line = next, lines++) {
    next = strchr(line, '\n');
    n = next ? next++ - line : strlen(line);
    if (draw)
      XDrawString(display, icons[i].label, DefaultGC(display, screen), 4, 3 + font->ascent + lines * height, line, n);
    if (XTextWidth(font, line, n) > width)
      width = XTextWidth(font, line, n);
    if (!next)
      next = line + n;
  }
  if (draw)
    return;
  if (!lines) {
    XUnmapWindow(display, icons[i].label);
    return;
  }
  int x = DisplayWidth(display, screen) - 26 * i - 10 - width; /* right below its square */
  XMoveResizeWindow(display, icons[i].label, x < 0 ? 0 : x, 26, width + 8, lines * height + 6);
  XMapRaised(display, icons[i].label);
  XClearArea(display, icons[i].label, 0, 0, 0, 0, True);
}

/* An icon's square is a dock with a strut on its strip, as a desktop's panel, so that a window
   manager keeps maximised windows clear of it; its text window is not managed. */
static Window iconWindow(int x, int y, long events, BOOL dock) {
  int screen = DefaultScreen(display);
  XSetWindowAttributes attributes = { .override_redirect = !dock, .background_pixel = WhitePixel(display, screen),
                                      .border_pixel = BlackPixel(display, screen), .event_mask = events };
  Window window = XCreateWindow(display, RootWindow(display, screen), x, y, 22, 22, 1, CopyFromParent, InputOutput,
                                CopyFromParent, CWOverrideRedirect | CWBackPixel | CWBorderPixel | CWEventMask, &attributes);
  if (dock) {
    Atom type = XInternAtom(display, "_NET_WM_WINDOW_TYPE_DOCK", False);
    long strut[12] = { 0, 0, y + 24, 0, 0, 0, 0, 0, x, x + 23, 0, 0 }; /* top, and its first and last x */
    XSizeHints place = { .flags = USPosition, .x = x, .y = y };
    XWMHints input = { .flags = InputHint, .input = False };
    XSetWMNormalHints(display, window, &place);
    XSetWMHints(display, window, &input);
    XChangeProperty(display, window, XInternAtom(display, "_NET_WM_WINDOW_TYPE", False), XA_ATOM, 32, PropModeReplace,
                    (unsigned char *)&type, 1);
    XChangeProperty(display, window, XInternAtom(display, "_NET_WM_STRUT_PARTIAL", False), XA_CARDINAL, 32,
                    PropModeReplace, (unsigned char *)strut, 12);
  }
  return window;
}

static BOOL postInput(int i, uint32_t event);

/* The thread that gives the mouse on the icons to their windows and draws their texts. */
static void *areaEvents(void *unused) {
  struct pollfd connection = { ConnectionNumber(display), POLLIN };
  Time lastPress = 0;
  XEvent event;
  int i;
  for (;;) {
    pthread_mutex_lock(&lock);
    if (!XPending(display)) {
      pthread_mutex_unlock(&lock);
      poll(&connection, 1, 100); /* the events another call read in wait at most this long */
      continue;
    }
    XNextEvent(display, &event);
    for (i = 0; i < MAX_ICONS; i++)
      if (icons[i].used && (icons[i].window == event.xany.window || icons[i].label == event.xany.window))
        break;
    uint32_t input = 0;
    if (i < MAX_ICONS && event.type == Expose && event.xexpose.count == 0 && event.xany.window == icons[i].label)
      drawText(i, 1);
    else if (i < MAX_ICONS && (event.type == EnterNotify || event.type == LeaveNotify)) {
      icons[i].pointed = event.type == EnterNotify;
      drawText(i, 0);
      input = event.type == EnterNotify ? 0x200 /* WM_MOUSEMOVE */ : 0;
    } else if (i < MAX_ICONS && event.type == MotionNotify)
      input = 0x200; /* WM_MOUSEMOVE */
    else if (i < MAX_ICONS && event.type == ButtonRelease && event.xbutton.button == Button3)
      input = 0x7B; /* WM_CONTEXTMENU */
    else if (i < MAX_ICONS && event.type == ButtonPress && event.xbutton.button == Button1) {
      input = event.xbutton.time - lastPress < 400 ? 0x203 /* WM_LBUTTONDBLCLK */ : 0;
      lastPress = input ? 0 : event.xbutton.time;
    }
    XFlush(display);
    pthread_mutex_unlock(&lock);
    if (input)
      postInput(i, input);
  }
  return NULL;
}

BOOL Shell_NotifyIconA(uint32_t message, const NOTIFYICONDATAA *data) {
  static BOOL started;
  pthread_t thread;
  BOOL done = 0;
  enter();
  int i = findIcon(data->hWnd, data->uID);
  switch (message) {
  case 0: /* NIM_ADD */
    if (i >= 0)
      break;
    for (i = 0; i < MAX_ICONS && icons[i].used; i++)
      ;
    if (i == MAX_ICONS) {
      i = -1;
      break;
    }
    memset(&icons[i], 0, sizeof icons[i]);
    icons[i].used = 1;
    icons[i].hWnd = data->hWnd;
    icons[i].id = data->uID;
    if (display && (font || (font = XQueryFont(display, XGContextFromGC(DefaultGC(display, DefaultScreen(display))))))) {
      icons[i].window = iconWindow(DisplayWidth(display, DefaultScreen(display)) - 26 * (i + 1), 0, ButtonPressMask
                                   | ButtonReleaseMask | EnterWindowMask | LeaveWindowMask | PointerMotionMask, 1);
      icons[i].label = iconWindow(0, 26, ExposureMask, 0);
      XMapRaised(display, icons[i].window);
      if (!started && pthread_create(&thread, NULL, areaEvents, NULL) == 0)
        started = 1, pthread_detach(thread);
    }
    /* fall through */
  case 1: /* NIM_MODIFY */
    if (i < 0)
      break;
    if (data->uFlags & 0x01) /* NIF_MESSAGE */
      icons[i].callbackMessage = data->uCallbackMessage;
    if (data->uFlags & 0x02) /* NIF_ICON */
      icons[i].icon = data->hIcon;
    if (data->uFlags & 0x04) /* NIF_TIP */
      copyText(icons[i].tip, data->szTip, sizeof icons[i].tip);
    if (data->uFlags & 0x10) { /* NIF_INFO: an empty text takes the balloon away */
      copyText(icons[i].info, data->szInfo, sizeof icons[i].info);
      copyText(icons[i].title, data->szInfoTitle, sizeof icons[i].title);
    }
    if (icons[i].window) {
      XStoreName(display, icons[i].window, icons[i].tip);
      drawText(i, 0);
    }
    done = 1;
    break;
  case 2: /* NIM_DELETE */
    if (i >= 0 && icons[i].window)
      XDestroyWindow(display, icons[i].window), XDestroyWindow(display, icons[i].label);
    if (i >= 0)
      icons[i].used = 0, done = 1;
    break;
  case 4: /* NIM_SETVERSION */
    if (i >= 0 && data->uTimeoutOrVersion <= 4)
      icons[i].version = data->uTimeoutOrVersion, done = 1;
    break;
  }
  leave();
  return done;
}

static int findIconById(uint32_t id) {
  int i;
  for (i = 0; i < MAX_ICONS; i++)
    if (icons[i].used && icons[i].id == id)
      return i;
  return -1;
}

/* Not a Windows entry point: the icon, tooltip and balloon text the notification area shows for
   the icon with this id; false if it shows none. */
BOOL NotifyAreaIcon(uint32_t id, void **icon, char *tip, char *info) {
  pthread_mutex_lock(&lock);
  int i = findIconById(id);
  if (i >= 0) {
    *icon = icons[i].icon;
    strcpy(tip, icons[i].tip);
    strcpy(info, icons[i].info);
  }
  pthread_mutex_unlock(&lock);
  return i >= 0;
}

/* The user's mouse event (e.g. WM_CONTEXTMENU) on icon i, posted to its window as the shell posts
   it for the icon's version. */
static BOOL postInput(int i, uint32_t event) {
  pthread_mutex_lock(&lock);
  void *hWnd = i >= 0 && icons[i].used ? icons[i].hWnd : NULL;
  uint32_t id = i >= 0 ? icons[i].id : 0, callbackMessage = i >= 0 ? icons[i].callbackMessage : 0,
           version = i >= 0 ? icons[i].version : 0;
  pthread_mutex_unlock(&lock);
  if (!hWnd)
    return 0;
  if (version >= 4)
    return PostMessageW(hWnd, callbackMessage, 0, (LPARAM) (event & 0xFFFF) | (LPARAM) id << 16);
  return PostMessageW(hWnd, callbackMessage, id, event);
}

/* Not a Windows entry point: the user's mouse event on the icon with this id, as on its square. */
BOOL NotifyAreaInput(uint32_t id, uint32_t event) {
  pthread_mutex_lock(&lock);
  int i = findIconById(id);
  pthread_mutex_unlock(&lock);
  return postInput(i, event);
}
