/* Stand-in for Windows' gdi32.dll under Mono: only AddFontMemResourceEx, which
   ShakeDetectionSystem_Load calls. libgdiplus already draws from the
   PrivateFontCollection, so this only reports one font and a handle. */
#include <stdint.h>

void *AddFontMemResourceEx(void *pbFont, uint32_t cbFont, void *pdv, uint32_t *pcFonts)
{
    *pcFonts = 1;
    return pbFont;
}
