/* Stand-in for the hotkey service of user32.dll (RegisterHotKey, UnregisterHotKey, WM_HOTKEY) under
 * Mono on X11, loaded for DllImport("user32.dll") as libuser32.so from LD_LIBRARY_PATH.
 * A hotkey is grabbed on the root window of $DISPLAY; a press is posted to the registering window
 * as WM_HOTKEY, the way Mono's X11 driver takes posted messages. Xlib is not thread safe unless
 * XInitThreads runs before Mono's first X call, so one thread with a display of its own does all X
 * work, and the two functions only change the table under a mutex. */
#include <X11/Xlib.h>
#include <errno.h>
#include <pthread.h>
#include <unistd.h>

#define MAX_HOTKEYS 64

static struct { int used; long hwnd; int id; unsigned modifiers, vk; } hotkeys[MAX_HOTKEYS];
static int changed;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_once_t started = PTHREAD_ONCE_INIT;
static Display *display;
static int (*mono_error_handler)(Display *, XErrorEvent *);

/* Keys values of letters and digits are their keysyms; F1 to F24 follow on from XK_F1. 0 for a
 * key that is not mapped here. */
static KeyCode keycode_of(unsigned vk) {
  KeySym sym = vk >= 'A' && vk <= 'Z' ? vk + 'a' - 'A' : vk >= '0' && vk <= '9' ? vk
             : vk >= 0x70 && vk <= 0x87 ? 0xffbe + vk - 0x70 : NoSymbol;
  return XKeysymToKeycode(display, sym);
}

static unsigned mask_of(unsigned modifiers) {
  return (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0) |
         (modifiers & 4 ? ShiftMask : 0) | (modifiers & 8 ? Mod4Mask : 0);
}

/* A grab that another X client holds fails with BadAccess, which must not end the program. */
static int on_error(Display *d, XErrorEvent *e) {
  return d == display || !mono_error_handler ? 0 : mono_error_handler(d, e);
}

static void *run(void *unused) {
  Window root = DefaultRootWindow(display);
  Atom post = XInternAtom(display, "_SWF_PostMessageAtom", False);
  for (;;) {
    pthread_mutex_lock(&lock);
    if (changed) {
      XUngrabKey(display, AnyKey, AnyModifier, root);
      for (int i = 0; i < MAX_HOTKEYS; i++) {
        KeyCode code = hotkeys[i].used ? keycode_of(hotkeys[i].vk) : 0;
        if (code) /* keycode 0 would be AnyKey */
          XGrabKey(display, code, mask_of(hotkeys[i].modifiers), root, False, GrabModeAsync,
                   GrabModeSync);
      }
      changed = 0;
    }
    while (XPending(display)) {
      XEvent ev, message = {0};
      XNextEvent(display, &ev);
      if (ev.type != KeyPress) continue;
      /* The grab froze the keyboard at the press. Ending it at once sends the keys after it, such
       * as the modifiers' releases, to the focused window, which Windows never withholds. */
      XUngrabKeyboard(display, CurrentTime);
      for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used || keycode_of(hotkeys[i].vk) != ev.xkey.keycode ||
            mask_of(hotkeys[i].modifiers) != (ev.xkey.state & mask_of(15))) continue;
        message.xclient.type = ClientMessage;
        message.xclient.window = hotkeys[i].hwnd;
        message.xclient.message_type = post;
        message.xclient.format = 32;
        message.xclient.data.l[0] = hotkeys[i].hwnd;
        message.xclient.data.l[1] = 0x0312; /* WM_HOTKEY */
        message.xclient.data.l[2] = hotkeys[i].id;
        message.xclient.data.l[3] = (long) (hotkeys[i].vk << 16 | hotkeys[i].modifiers);
        XSendEvent(display, hotkeys[i].hwnd, False, NoEventMask, &message);
      }
    }
    XFlush(display);
    pthread_mutex_unlock(&lock);
    usleep(5000);
  }
  return unused;
}

static void start(void) {
  pthread_t thread;
  if (!(display = XOpenDisplay(NULL))) return;
  mono_error_handler = XSetErrorHandler(on_error);
  pthread_create(&thread, NULL, run, NULL);
}

/* Refuses with ERROR_HOTKEY_ALREADY_REGISTERED a combination or a window's id that is taken. */
int RegisterHotKey(long hwnd, int id, unsigned modifiers, unsigned vk) {
  int slot = -1, taken = 0;
  pthread_once(&started, start);
  pthread_mutex_lock(&lock);
  for (int i = 0; i < MAX_HOTKEYS; i++) {
    if (!hotkeys[i].used) {
      if (slot < 0) slot = i;
    } else {
      taken |= (hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk) ||
               (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id);
    }
  }
  int ok = !taken && slot >= 0;
  if (ok) {
    hotkeys[slot].hwnd = hwnd;
    hotkeys[slot].id = id;
    hotkeys[slot].modifiers = modifiers;
    hotkeys[slot].vk = vk;
    hotkeys[slot].used = changed = 1;
  }
  pthread_mutex_unlock(&lock);
  if (!ok) errno = 1409;
  return ok;
}

/* An unknown hotkey gives ERROR_HOTKEY_NOT_REGISTERED. */
int UnregisterHotKey(long hwnd, int id) {
  int found = 0;
  pthread_mutex_lock(&lock);
  for (int i = 0; i < MAX_HOTKEYS; i++) {
    if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
      hotkeys[i].used = 0, changed = found = 1;
  }
  pthread_mutex_unlock(&lock);
  if (!found) errno = 1419;
  return found;
}
