/*
 * Stand-in for the Windows cfgmgr32.dll on Linux/Mono: only the function this suite imports.
 * There is no device node, so its registry key cannot be opened.
 */
#include <stdint.h>

#define CR_NO_SUCH_DEVNODE 0x0D

uint32_t CM_Open_DevNode_Key(void *devNode, uint32_t samDesired, uint32_t hardwareProfile,
    uint32_t disposition, void **key, uint32_t flags) { if (key) *key = 0; return CR_NO_SUCH_DEVNODE; }
