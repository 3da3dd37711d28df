/* Shared by the device stand-ins (SSI2, GpioApi, D300SysUI): the device folder, where a person or
 * a test plays the hardware, is named by PT850_DEVICE (default /tmp/pt850-device). A window is the
 * Hwnd of the Microsoft.WindowsCE.Forms stand-in: a function that posts a message to it. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*window_t)(int msg, intptr_t wParam, intptr_t lParam);

static void device_path(const char *name, char *path, int size)
{
    const char *dir = getenv("PT850_DEVICE");
    snprintf(path, size, "%s/%s", dir && *dir ? dir : "/tmp/pt850-device", name);
}

/* Reads the first line of file name in the device folder into buf; returns 0 when it is absent. */
static int device_read(const char *name, char *buf, int size)
{
    char path[512];
    FILE *f;
    device_path(name, path, sizeof path);
    buf[0] = 0;
    if (!(f = fopen(path, "r")))
        return 0;
    if (!fgets(buf, size, f))
        buf[0] = 0;
    fclose(f);
    buf[strcspn(buf, "\r\n")] = 0;
    return 1;
}
