/*
 * Stand-in for the display driver behind user32.dll's EnumDisplaySettings, for Linux and Mono,
 * where there is no user32.dll. Mono loads it as libuser32.so for DllImport("user32.dll").
 * The display modes come from the environment variable DALNOVIO_DISPLAY_MODES, a list of
 * "WIDTHxHEIGHT" separated by spaces, e.g. "1280x1024 800x600 1920x1080"; mode N is the list's
 * Nth entry (from 0), and every number past the list's end is refused.
 */
#include <stdio.h>
#include <stdlib.h>

/* The ANSI DEVMODE up to the fields this stand-in fills. */
typedef struct
{
    char           dmDeviceName[32];
    unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    unsigned int   dmFields;
    int            dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short          dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char           dmFormName[32];
    unsigned short dmLogPixels;
    unsigned int   dmBitsPerPel, dmPelsWidth, dmPelsHeight;
} DEVMODEA;

int EnumDisplaySettingsA(const char *deviceName, int modeNum, DEVMODEA *devMode)
{
    const char *modes = getenv("DALNOVIO_DISPLAY_MODES");
    unsigned int width, height;
    int read, i;

    if (modes == NULL || modeNum < 0)
        return 0;
    for (i = 0; sscanf(modes, " %ux%u%n", &width, &height, &read) == 2; ++i, modes += read)
        if (i == modeNum)
        {
            devMode->dmPelsWidth = width;
            devMode->dmPelsHeight = height;
            return 1;
        }
    return 0;
}
