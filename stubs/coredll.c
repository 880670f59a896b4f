/*
 * Stand-in for the phone's coredll.dll (a device, not rebuilt here): the three calls that
 * DeviceID and Vibration import. The build compiles it with gcc into libcoredll.so beside the
 * game and beside the tests. The device id comes from this machine's /etc/machine-id; the
 * vibrator is one notification LED whose last setting is kept.
 */
#include <stdio.h>

struct NLED_COUNT_INFO { int cLeds; };

struct NLED_SETTINGS_INFO {
    unsigned int LedNum, OffOnBlink;
    int TotalCycleTime, OnTime, OffTime, MetaCycleOn, MetaCycleOff;
};

static struct NLED_SETTINGS_INFO led;

int GetDeviceUniqueID(const unsigned char *appData, int appDataLength, int version,
                      unsigned char *output, unsigned int *outputLength)
{
    size_t written = 0;
    FILE *f = fopen("/etc/machine-id", "rb");
    if (f) {
        written = fread(output, 1, *outputLength, f);
        fclose(f);
    }
    *outputLength = (unsigned int)written;
    return written > 0 ? 0 : -1;
}

int NLedGetDeviceInfo(unsigned int id, struct NLED_COUNT_INFO *info)
{
    if (id != 0)
        return 0;
    info->cLeds = 1;
    return 1;
}

int NLedSetDevice(unsigned int id, const struct NLED_SETTINGS_INFO *settings)
{
    if (id != 2 || settings->LedNum != 0)
        return 0;
    led = *settings;
    return 1;
}
