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

/* 6 (SW_MINIMIZE) asks the window manager to iconify the window. */
int ShowWindow(Window w, int cmdShow)
{
  Display *d = display();
  if (d == NULL || w == 0 || cmdShow != 6)
    return 0;
  XIconifyWindow(d, w, DefaultScreen(d));
  XFlush(d);
  return 1;
}
