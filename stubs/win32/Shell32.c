/*
 * Stand-in for the Windows Shell32.dll on Linux/Mono: only ExtractIconEx, which this suite
 * imports. Under Mono an icon handle is a libgdiplus bitmap, so each icon asked for is a blank
 * ARGB bitmap: 32x32 for the large one, 16x16 for the small one.
 */
#include <dlfcn.h>
#include <stddef.h>

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

typedef int (*CreateBitmap)(int width, int height, int stride, int format, void *scan0, void **bitmap);

static void *blank(int size)
{
    static CreateBitmap create = NULL;
    void *bitmap = NULL;
    if (create == NULL) {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (gdiplus != NULL)
            create = (CreateBitmap)dlsym(gdiplus, "GdipCreateBitmapFromScan0");
    }
    if (create == NULL || create(size, size, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) != 0)
        return NULL;
    return bitmap;
}

int ExtractIconEx(const char *file, int index, void **large, void **small, int icons)
{
    int i;
    for (i = 0; i < icons; i++) {
        if (large != NULL)
            large[i] = blank(32);
        if (small != NULL)
            small[i] = blank(16);
    }
    return icons;
}
