/*
 * Stand-in for the Windows API that the wizard calls (Kernel32.dll and user32.dll), for running it
 * under Mono on X11. It is not Windows: only the calls the wizard makes, each doing the nearest
 * X11 or POSIX thing. ConfigurationWizard.exe.config maps both DLL names to this library.
 *
 * A window handle is an X window id, as it is for Mono's Windows Forms. A posted message is a
 * ClientMessage of type "_SWF_PostMessageAtom" (format 32, data hwnd, msg, wParam, lParam), which
 * Mono's X11 driver queues as a posted window message.
 */
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

#define MESSAGE_FIRST 0xC000
#define MESSAGE_COUNT 0x4000

static char *messages[MESSAGE_COUNT];
static int message_count;
static pthread_mutex_t message_lock = PTHREAD_MUTEX_INITIALIZER;

void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1;
}

uint32_t GetProcessId(void *process)
{
    (void)process;
    return (uint32_t)getpid();
}

int ProcessIdToSessionId(uint32_t process_id, uint32_t *session_id)
{
    pid_t session = getsid((pid_t)process_id);
    if (session < 0)
        return 0;
    *session_id = (uint32_t)session;
    return 1;
}

/* The same string gets the same id for the life of the process; 0 once the range is used up. */
uint32_t RegisterWindowMessage(const char *message)
{
    uint32_t id = 0;
    int i;
    pthread_mutex_lock(&message_lock);
    for (i = 0; i < message_count && strcmp(messages[i], message) != 0; i++)
        ;
    if (i == message_count && message_count < MESSAGE_COUNT)
        messages[message_count++] = strdup(message);
    if (i < message_count)
        id = MESSAGE_FIRST + (uint32_t)i;
    pthread_mutex_unlock(&message_lock);
    return id;
}

/* The top-level window named window_name, or 0; the class name is not looked at. For a window of
 * Mono's Windows Forms the handle is the client window, the named frame's only child. */
void *FindWindow(const char *class_name, const char *window_name)
{
    Display *display = XOpenDisplay(NULL);
    Window root, parent, *children = NULL, found = 0;
    unsigned int count, i;
    (void)class_name;
    if (display == NULL)
        return NULL;
    if (XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count)) {
        for (i = 0; i < count && found == 0; i++) {
            char *name = NULL;
            if (XFetchName(display, children[i], &name) && name != NULL) {
                if (window_name != NULL && strcmp(name, window_name) == 0)
                    found = children[i];
                XFree(name);
            }
        }
        if (children != NULL)
            XFree(children);
    }
    if (found != 0 && XQueryTree(display, found, &root, &parent, &children, &count)) {
        if (count == 1)
            found = children[0];
        if (children != NULL)
            XFree(children);
    }
    XCloseDisplay(display);
    return (void *)found;
}

/* Each call has a connection of its own, synced before it closes, so posts arrive in order. */
int PostMessage(void *window, int message, intptr_t w_param, intptr_t l_param)
{
    Display *display = XOpenDisplay(NULL);
    XEvent event;
    Status sent;
    if (display == NULL)
        return 0;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)window;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)(intptr_t)window;
    event.xclient.data.l[1] = message;
    event.xclient.data.l[2] = (long)w_param;
    event.xclient.data.l[3] = (long)l_param;
    sent = XSendEvent(display, (Window)window, False, NoEventMask, &event);
    XSync(display, False);
    XCloseDisplay(display);
    return sent != 0;
}

#define MOUSEEVENTF_LEFTDOWN 0x0002
#define MOUSEEVENTF_LEFTUP 0x0004

/* Presses and releases the left button where the pointer is; the moves are not used. */
void mouse_event(int32_t flags, int32_t dx, int32_t dy, int32_t data, int32_t extra_info)
{
    Display *display = XOpenDisplay(NULL);
    (void)dx; (void)dy; (void)data; (void)extra_info;
    if (display == NULL)
        return;
    if (flags & MOUSEEVENTF_LEFTDOWN)
        XTestFakeButtonEvent(display, 1, True, CurrentTime);
    if (flags & MOUSEEVENTF_LEFTUP)
        XTestFakeButtonEvent(display, 1, False, CurrentTime);
    XSync(display, False);
    XCloseDisplay(display);
}
