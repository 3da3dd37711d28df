/* Stand-in for D300SysUI.dll, the handheld's system UI. Each call prints what it was asked to
 * stderr. While the input-method hot key is registered, the registered key code written to the
 * file "key" in the device folder posts WM_HOTKEY to the registered window. */
#include "device.h"
#include <pthread.h>
#include <unistd.h>

#define WM_HOTKEY 0x0312

static window_t hotkey_window;
static int hotkey_vkey, hotkey_id;
static volatile int watching;
static pthread_t watcher;

static void *watch_key(void *unused)
{
    char key[16], path[512];
    device_path("key", path, sizeof path);
    while (watching)
    {
        /* A key is pressed once: its file is taken away as it is read, once it has been written. */
        if (device_read("key", key, sizeof key) && key[0] && remove(path) == 0 && atoi(key) == hotkey_vkey)
            hotkey_window(WM_HOTKEY, hotkey_id, 0);
        usleep(50000);
    }
    return NULL;
}

int D300SysUI_RegisterSwichSip(window_t hwnd, int vKey, int HotKeyId)
{
    fprintf(stderr, "D300SysUI: hot key %d registered\n", vKey);
    if (watching)
        return 0;
    hotkey_window = hwnd;
    hotkey_vkey = vKey;
    hotkey_id = HotKeyId;
    watching = 1;
    return pthread_create(&watcher, NULL, watch_key, NULL) == 0;
}

int D300SysUI_DeRegisterSwitchSip(window_t hwnd, int HotKeyId)
{
    fprintf(stderr, "D300SysUI: hot key deregistered\n");
    if (!watching || hwnd != hotkey_window || HotKeyId != hotkey_id)
        return 0;
    watching = 0;
    pthread_join(watcher, NULL);
    return 1;
}

void D300SysUI_SetResumeRegister(window_t hResumeWnd, int msgID)
{
    fprintf(stderr, "D300SysUI: resume message %d registered\n", msgID);
}

int D300SysUI_PlaySound(const char *pszSound)
{
    fprintf(stderr, "D300SysUI: play sound %s\n", pszSound);
    return 1;
}

int D300SysUI_CloseSound(void)
{
    fprintf(stderr, "D300SysUI: close sound\n");
    return 1;
}

int D300SysUI_SipSetNumberIM(void)
{
    fprintf(stderr, "D300SysUI: input method number\n");
    return 1;
}

int D300SysUI_SipSetCurrentIndexIM(int nIndexIM)
{
    fprintf(stderr, "D300SysUI: input method index %d\n", nIndexIM);
    return 1;
}
