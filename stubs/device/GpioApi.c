/* Stand-in for GpioApi.dll, the handheld's GPIO lines. The level of a line is read from the file
 * "gpio<line>" in the device folder, 1 when it is absent: 0 on lines 115 and 116 presses the
 * trigger, 1 releases it. */
#include "device.h"

int GpioSetInput(int nGpio)
{
    return 1;
}

int GpioGetLevel(int nGpio, int *pLevel)
{
    char name[32], level[16];
    snprintf(name, sizeof name, "gpio%d", nGpio);
    *pLevel = device_read(name, level, sizeof level) && level[0] ? atoi(level) : 1;
    return 1;
}
