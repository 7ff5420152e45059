/*
 * Stand-in for the Windows advapi32.dll on Linux/Mono: only the function this suite imports.
 * No registry value exists.
 */
#include <stdint.h>

#define ERROR_FILE_NOT_FOUND 2

int32_t RegQueryValueExW(void *key, const void *valueName, void *reserved, void *type, void *data, uint32_t *dataSize) { return ERROR_FILE_NOT_FOUND; }
