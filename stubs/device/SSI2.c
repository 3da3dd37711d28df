/* Stand-in for SSI2.dll, the handheld's scan engine. While enabled, SSI_StartScan reads the label
 * in front of the laser, the file "label" in the device folder, and posts the registered message
 * with WParam SM_DATAREADY to the registered window; SSI_GetData hands that text over once. */
#include "device.h"

#define SM_DATAREADY 2

typedef struct
{
    uint32_t type;
    uint32_t len;
    char code[64];
} BARCODE;

static window_t window;
static unsigned int message;
static int enabled, ready, pending;
static BARCODE data;

int SSI_Register(window_t hWnd, unsigned int msgID)
{
    window = hWnd;
    message = msgID;
    return 1;
}

void SSI_Unregister(window_t hWnd, unsigned int msgID)
{
    if (window == hWnd && message == msgID)
        window = NULL;
}

int SSI_EnableScan(void)
{
    enabled = 1;
    return 1;
}

int SSI_DisableScan(void)
{
    enabled = 0;
    return 1;
}

int SSI_StartScan(void)
{
    if (!enabled || !window || !device_read("label", data.code, sizeof data.code) || !data.code[0])
        return 0;
    data.type = 2; /* BCT_CODE_128 */
    data.len = (uint32_t)strlen(data.code);
    pending = ready = 1;
    fprintf(stderr, "SSI2: read %s\n", data.code);
    window(message, SM_DATAREADY, 0);
    return 1;
}

int SSI_StopScan(void)
{
    return 1;
}

int SSI_GetData(BARCODE *barcode)
{
    if (!pending)
        return 0;
    *barcode = data;
    pending = 0;
    return 1;
}

int SSI_GetBarcodeName(char *buffer, int len)
{
    snprintf(buffer, len, "%s", "Code 128");
    return 1;
}

int SSI_IsDataReady(void)
{
    return ready;
}

void SSI_ResetData(void)
{
    ready = 0;
}

void SSI_ReadOK(unsigned int type)
{
    fprintf(stderr, "SSI2: read ok, reminder %u\n", type);
}
