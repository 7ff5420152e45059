/*
 * Stand-in for the Windows user32.dll on Linux/Mono: only the functions this suite imports.
 * It answers as a PC where no window has a system menu and device notifications register fine.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

typedef void *HANDLE;

/* No window has a system menu, so RemoveMenu and the other menu calls are not reached. */
HANDLE GetSystemMenu(HANDLE hWnd, int bRevert) { return 0; }
int GetMenuItemCount(HANDLE hMenu) { return -1; }
int DrawMenuBar(HANDLE hWnd) { return 0; }
int RemoveMenu(HANDLE hMenu, unsigned int uPosition, unsigned int uFlags) { return 0; }
int EnableMenuItem(HANDLE hMenu, unsigned int uIDEnableItem, unsigned int uEnable) { return -1; }

/* Registration succeeds with a handle that means nothing; no notification ever arrives. */
HANDLE RegisterDeviceNotification(HANDLE hRecipient, HANDLE filter, int32_t flags) { return (HANDLE)1; }
HANDLE RegisterDeviceNotificationA(HANDLE hRecipient, HANDLE filter, int32_t flags) { return (HANDLE)1; }
HANDLE RegisterDeviceNotificationW(HANDLE hRecipient, HANDLE filter, int32_t flags) { return (HANDLE)1; }
int UnregisterDeviceNotification(HANDLE handle) { return 1; }

/* Under Mono an icon handle is a libgdiplus bitmap (see Shell32.c), so destroying it disposes it. */
int DestroyIcon(HANDLE hIcon)
{
    static int (*dispose)(HANDLE image) = NULL;
    if (dispose == NULL) {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (gdiplus != NULL)
            dispose = (int (*)(HANDLE))dlsym(gdiplus, "GdipDisposeImage");
    }
    return hIcon != NULL && dispose != NULL && dispose(hIcon) == 0;
}
