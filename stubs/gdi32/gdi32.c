/*
 * Stand-in for the printer device, used off Windows only (Mono's gdi32.dll has no
 * GetDeviceCaps). It is not the Windows library: it answers every device context as a
 * 300-dpi A4 printer with no unprintable margin, which is what Mondai_Prt asks of it.
 * src/App.config maps gdi32.dll here on non-Windows systems; the build compiles it with gcc.
 */
#define DPI 300
#define A4_W_MM 210

int GetDeviceCaps(void *hdc, int index)
{
    (void)hdc;
    switch (index) {
    case 90:  /* LOGPIXELSY */
        return DPI;
    case 8:   /* HORZRES: printable width in dots */
        return A4_W_MM * DPI * 10 / 254;
    case 112: /* PHYSICALOFFSETX */
    case 113: /* PHYSICALOFFSETY */
        return 0;
    }
    return 0;
}
