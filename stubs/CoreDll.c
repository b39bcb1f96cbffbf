/* Stand-in for the phone OS's CoreDll window functions, on this machine's X display. */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

static Display *display(void)
{
  static Display *d = NULL;
  if (d == NULL)
    d = XOpenDisplay(NULL);
  return d;
}

static Window find(Display *d, Window w, const char *name)
{
  char *title = NULL;
  Window root, parent, *children = NULL, found = 0;
  unsigned int n, i;
  if (XFetchName(d, w, &title) && title != NULL) {
    int same = strcmp(title, name) == 0;
    XFree(title);
    if (same)
      return w;
  }
  if (!XQueryTree(d, w, &root, &parent, &children, &n))
    return 0;
  for (i = 0; i < n && found == 0; i++)
    found = find(d, children[i], name);
  if (children != NULL)
    XFree(children);
  return found;
}

/* The X window whose title equals the name; 0 for none or an empty name. */
Window FindWindow(const char *className, const char *windowName)
{
  Display *d = display();
  if (d == NULL || windowName == NULL || windowName[0] == '\0')
    return 0;
  return find(d, DefaultRootWindow(d), windowName);
}

/* 6 (SW_MINIMIZE) iconifies the window; without a window manager it is unmapped. */
int ShowWindow(Window w, int cmdShow)
{
  Display *d = display();
  Atom check;
  Atom type;
  int format;
  unsigned long items, rest;
  unsigned char *data = NULL;
  if (d == NULL || w == 0 || cmdShow != 6)
    return 0;
  check = XInternAtom(d, "_NET_SUPPORTING_WM_CHECK", False);
  XGetWindowProperty(d, DefaultRootWindow(d), check, 0, 1, False, AnyPropertyType,
                     &type, &format, &items, &rest, &data);
  if (data != NULL) {
    XFree(data);
    XIconifyWindow(d, w, DefaultScreen(d));
  } else
    XUnmapWindow(d, w);
  XFlush(d);
  return 1;
}
