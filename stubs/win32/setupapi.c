/*
 * Stand-in for the Windows setupapi.dll on Linux/Mono: only the functions this suite imports.
 * It answers as a PC with no USB recorder attached: device sets are empty, so no device
 * interface is ever listed. Built as libsetupapi.so and, for the "Setupapi" import, libSetupapi.so.
 */
#include <stdint.h>

typedef void *HANDLE;

HANDLE SetupDiGetClassDevs(void *classGuid, const char *enumerator, int32_t hwndParent, int32_t flags) { return (HANDLE)1; }
int32_t SetupDiCreateDeviceInfoList(void *classGuid, int32_t hwndParent) { return 1; }
int32_t SetupDiDestroyDeviceInfoList(HANDLE deviceInfoSet) { return 1; }

/* The set holds no interface at any index. */
int SetupDiEnumDeviceInterfaces(HANDLE deviceInfoSet, int32_t deviceInfoData, void *interfaceClassGuid,
    int32_t memberIndex, void *deviceInterfaceData) { return 0; }
int SetupDiGetDeviceInterfaceDetail(HANDLE deviceInfoSet, void *deviceInterfaceData, void *detail,
    uint32_t detailSize, uint32_t *requiredSize, void *deviceInfoData) { if (requiredSize) *requiredSize = 0; return 0; }
int SetupDiGetDeviceRegistryProperty(HANDLE deviceInfoSet, void *deviceInfoData, uint32_t property,
    uint32_t *regType, void *buffer, uint32_t bufferSize, uint32_t *requiredSize) { return 0; }
/* INVALID_HANDLE_VALUE: there is no device key to open. */
HANDLE SetupDiOpenDevRegKey(HANDLE deviceInfoSet, void *deviceInfoData, int scope, int hwProfile, int keyType, int samDesired) { return (HANDLE)-1; }
