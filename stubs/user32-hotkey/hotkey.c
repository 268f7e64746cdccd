/*
 * Stand-in for user32's RegisterHotKey and UnregisterHotKey under Mono on X11 (the screen
 * recorder's start/stop and pause/resume shortcuts). RegisterHotKey grabs the key on the X root
 * window; when it is pressed, the window that registered it gets WM_HOTKEY (wParam = id,
 * lParam = key << 16 | modifiers), posted the way Mono's WinForms posts messages between
 * threads (a ClientMessage of type _SWF_PostMessageAtom). libX11 is opened at run time, so no
 * X headers are needed to build it:  cc -shared -fPIC -o libuser32hotkey.so hotkey.c -ldl -lpthread
 */
#include <dlfcn.h>
#include <pthread.h>
#include <string.h>

typedef unsigned long XID;
typedef struct { int type; unsigned long serial; int send_event; void *display; XID window; XID root;
                 XID subwindow; unsigned long time; int x, y, x_root, y_root; unsigned int state;
                 unsigned int keycode; int same_screen; } KeyEvent;
typedef struct { int type; unsigned long serial; int send_event; void *display; XID window;
                 XID message_type; int format; long l[5]; } ClientEvent;
typedef union { int type; KeyEvent key; ClientEvent client; long pad[24]; } Event;

#define KEY_PRESS 2
#define CLIENT_MESSAGE 33
#define WM_HOTKEY 0x0312
#define MAX_KEYS 16

static void *(*pOpenDisplay)(const char *);
static XID (*pDefaultRootWindow)(void *);
static unsigned char (*pKeysymToKeycode)(void *, XID);
static int (*pGrabKey)(void *, int, unsigned int, XID, int, int, int);
static int (*pUngrabKey)(void *, int, unsigned int, XID);
static int (*pNextEvent)(void *, Event *);
static int (*pSendEvent)(void *, XID, int, long, Event *);
static XID (*pInternAtom)(void *, const char *, int);
static int (*pFlush)(void *);
static int (*pSync)(void *, int);
static void *(*pSetErrorHandler)(int (*)(void *, void *));

static void *g_pDisplay;
static int g_nGrabFailed;
static struct { void *hWnd; int nId; unsigned int nKeycode, nXMods, nMods, nVk; int bUsed; } g_Keys[MAX_KEYS];
static pthread_mutex_t g_Lock = PTHREAD_MUTEX_INITIALIZER;

/* Alt 1, Ctrl 2, Shift 4, Win 8 as X modifier masks (Mod1, Control, Shift, Mod4). */
static unsigned int XMods(unsigned int nMods)
{
    return ((nMods & 1) ? 8 : 0) | ((nMods & 2) ? 4 : 0) | ((nMods & 4) ? 1 : 0) | ((nMods & 8) ? 64 : 0);
}

/* The X keysym of a Windows virtual-key code (the keys the recorder's shortcut box accepts). */
static XID Keysym(unsigned int nVk)
{
    if (nVk >= 'A' && nVk <= 'Z') return nVk + 32;
    if ((nVk >= '0' && nVk <= '9') || nVk == 0x20) return nVk;
    if (nVk >= 0x70 && nVk <= 0x87) return 0xFFBE + (nVk - 0x70);
    switch (nVk) {
        case 0x09: return 0xFF09; case 0x23: return 0xFF57; case 0x25: return 0xFF51; case 0x26: return 0xFF52;
        case 0x27: return 0xFF53; case 0x28: return 0xFF54; case 0x6E: return 0xFFAE;
    }
    return 0;
}

static int OnError(void *pDisplay, void *pError) { g_nGrabFailed = 1; return 0; }

/* Waits for the grabbed keys and posts WM_HOTKEY to the window that registered the key. */
static void *Listen(void *pArg)
{
    Event ev;
    XID nAtom = pInternAtom(g_pDisplay, "_SWF_PostMessageAtom", 0);
    for (;;) {
        pNextEvent(g_pDisplay, &ev);
        if (ev.type != KEY_PRESS) continue;
        pthread_mutex_lock(&g_Lock);
        for (int i = 0; i < MAX_KEYS; i++) {
            if (g_Keys[i].bUsed && g_Keys[i].nKeycode == ev.key.keycode && g_Keys[i].nXMods == (ev.key.state & 77)) {
                Event msg;
                memset(&msg, 0, sizeof msg);
                msg.client.type = CLIENT_MESSAGE;
                msg.client.window = (XID)g_Keys[i].hWnd;
                msg.client.message_type = nAtom;
                msg.client.format = 32;
                msg.client.l[0] = (long)g_Keys[i].hWnd;
                msg.client.l[1] = WM_HOTKEY;
                msg.client.l[2] = g_Keys[i].nId;
                msg.client.l[3] = (long)((g_Keys[i].nVk << 16) | g_Keys[i].nMods);
                pSendEvent(g_pDisplay, (XID)g_Keys[i].hWnd, 0, 0, &msg);
                pFlush(g_pDisplay);
            }
        }
        pthread_mutex_unlock(&g_Lock);
    }
    return 0;
}

static int Open(void)
{
    if (g_pDisplay) return 1;
    void *pLib = dlopen("libX11.so.6", RTLD_NOW);
    if (!pLib) return 0;
    pOpenDisplay = dlsym(pLib, "XOpenDisplay"); pDefaultRootWindow = dlsym(pLib, "XDefaultRootWindow");
    pKeysymToKeycode = dlsym(pLib, "XKeysymToKeycode"); pGrabKey = dlsym(pLib, "XGrabKey");
    pUngrabKey = dlsym(pLib, "XUngrabKey"); pNextEvent = dlsym(pLib, "XNextEvent");
    pSendEvent = dlsym(pLib, "XSendEvent"); pInternAtom = dlsym(pLib, "XInternAtom");
    pFlush = dlsym(pLib, "XFlush"); pSync = dlsym(pLib, "XSync"); pSetErrorHandler = dlsym(pLib, "XSetErrorHandler");
    /* The listener blocks in XNextEvent while RegisterHotKey grabs on the same display from the UI
       thread: Xlib locks a display for that only when threads were initialised before it opened. */
    int (*pInitThreads)(void) = dlsym(pLib, "XInitThreads");
    pInitThreads();
    g_pDisplay = pOpenDisplay(0);
    if (!g_pDisplay) return 0;
    pthread_t oThread;
    pthread_create(&oThread, 0, Listen, 0);
    return 1;
}

/* Grabs the key with its modifiers (also with Caps Lock and Num Lock on); 0 when it is taken. */
int RegisterHotKey(void *hWnd, int nId, unsigned int nMods, unsigned int nVk)
{
    XID nKeysym = Keysym(nVk);
    if (!nKeysym || !Open()) return 0;
    pthread_mutex_lock(&g_Lock);
    unsigned int nKeycode = pKeysymToKeycode(g_pDisplay, nKeysym), nXMods = XMods(nMods);
    XID nRoot = pDefaultRootWindow(g_pDisplay);
    void *pOld = pSetErrorHandler(OnError);
    g_nGrabFailed = 0;
    for (unsigned int nLock = 0; nLock < 4; nLock++)
        pGrabKey(g_pDisplay, nKeycode, nXMods | ((nLock & 1) ? 2 : 0) | ((nLock & 2) ? 16 : 0), nRoot, 0, 1, 1);
    pSync(g_pDisplay, 0);
    pSetErrorHandler(pOld);
    int nSlot = -1;
    for (int i = 0; i < MAX_KEYS && !g_nGrabFailed; i++)
        if (!g_Keys[i].bUsed) { nSlot = i; break; }
    if (nSlot >= 0) {
        g_Keys[nSlot].hWnd = hWnd; g_Keys[nSlot].nId = nId; g_Keys[nSlot].nKeycode = nKeycode;
        g_Keys[nSlot].nXMods = nXMods; g_Keys[nSlot].nMods = nMods; g_Keys[nSlot].nVk = nVk; g_Keys[nSlot].bUsed = 1;
    }
    pthread_mutex_unlock(&g_Lock);
    return nSlot >= 0;
}

/* Releases the key registered under this window and id. */
int UnregisterHotKey(void *hWnd, int nId)
{
    int bFound = 0;
    if (!g_pDisplay) return 0;
    pthread_mutex_lock(&g_Lock);
    for (int i = 0; i < MAX_KEYS; i++) {
        if (g_Keys[i].bUsed && g_Keys[i].hWnd == hWnd && g_Keys[i].nId == nId) {
            for (unsigned int nLock = 0; nLock < 4; nLock++)
                pUngrabKey(g_pDisplay, g_Keys[i].nKeycode, g_Keys[i].nXMods | ((nLock & 1) ? 2 : 0) | ((nLock & 2) ? 16 : 0), pDefaultRootWindow(g_pDisplay));
            pFlush(g_pDisplay);
            g_Keys[i].bUsed = 0;
            bFound = 1;
        }
    }
    pthread_mutex_unlock(&g_Lock);
    return bFound;
}
