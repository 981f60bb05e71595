/*
 * Stand-in for the Cleware USB device library (USBaccess, the native libraries\usbaccess.dll that
 * 012 Cleware/ClewareApi.cs imports through DllImport). No device is rebuilt here: the stand-in
 * holds a small table of devices, which is empty, so it answers as "no device connected"
 * (FCWOpenCleware gives 0) until a test's own call puts a device in it (CWStandIn* below).
 * Only the functions ClewareApi calls are exported, with the meaning ClewareApi gives their
 * results. Built by USBaccess.csproj into bin/Libraries/libusbaccess.so; Mono maps the import name
 * to it through bin/Libraries/USBLibrary.dll.config.
 */
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
#define MAX_DEVICES 32
#define FIRST_SWITCH 16   /* SwitchId.Switch0 / ContactId.Contact0 */
#define SWITCH_COUNT 16
#define NO_VALUE -200.0f  /* ClewareApi reads a value at or below -200 as "not available" */

typedef struct
{
    int serialNumber;
    int type;          /* DeviceType code, e.g. 16 temperature, 32 humidity, 8 switch, 48 contact */
    int version;
    int switchCount;   /* what FCWGetSwitchConfig reports (1 or 3 switches, 1 or 16 contacts) */
    int flags;         /* 1: signal light (FCWIsAmpel), 2: alarm (FCWIsAlarm) */
    unsigned int switches; /* bit n: state of switch / contact n */
    float temperature;
    float humidity;
} Device;

static Device devices[MAX_DEVICES];
static int deviceCount;
static int apiObject; /* the object FCWInitObject hands out; only its address is used */

static Device *AtIndex(int index)
{
    return (index >= 0 && index < deviceCount) ? &devices[index] : 0;
}

static Device *BySerial(int serialNumber)
{
    for (int i = 0; i < deviceCount; ++i)
    {
        if (devices[i].serialNumber == serialNumber)
            return &devices[i];
    }
    return 0;
}

static int SwitchBit(int switchId)
{
    return (switchId >= FIRST_SWITCH && switchId < FIRST_SWITCH + SWITCH_COUNT) ? switchId - FIRST_SWITCH : -1;
}

/* ---- The library's functions, as ClewareApi calls them ---- */

EXPORT void *FCWInitObject(void) { return &apiObject; }

EXPORT void FCWUnInitObject(void *handle) { (void)handle; }

/* Opens the attached devices and returns their number; they are then addressed by index. */
EXPORT int FCWOpenCleware(void *handle) { (void)handle; return deviceCount; }

EXPORT int FCWCloseCleware(void *handle) { (void)handle; return 1; }

EXPORT int FCWGetSerialNumber(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d ? d->serialNumber : -1;
}

EXPORT int FCWGetVersion(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d ? d->version : -1;
}

EXPORT int FCWGetUSBType(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d ? d->type : 0; /* 0: IllegalDevice */
}

EXPORT int FCWIsAmpel(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d && (d->flags & 1) ? 1 : 0;
}

EXPORT int FCWIsAlarm(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d && (d->flags & 2) ? 1 : 0;
}

/* Gives the number of switches (contacts); 0 means the call failed. */
EXPORT int FCWGetSwitchConfig(void *handle, int device, int *switches, int *chipType)
{
    Device *d = AtIndex(device);
    (void)handle;
    if (!d)
        return 0;
    *switches = d->switchCount;
    *chipType = 0;
    return 1;
}

/* State (0 off / open, 1 on / closed) of one switch or contact; -1 when it cannot be read. */
EXPORT int FCWGetSwitch(void *handle, int device, int switchId)
{
    Device *d = AtIndex(device);
    int bit = SwitchBit(switchId);
    (void)handle;
    if (!d || bit < 0)
        return -1;
    return (d->switches >> bit) & 1;
}

/* Sets one switch; 0 means the command failed. */
EXPORT int FCWSetSwitch(void *handle, int device, int switchId, int value)
{
    Device *d = AtIndex(device);
    int bit = SwitchBit(switchId);
    (void)handle;
    if (!d || bit < 0)
        return 0;
    if (value)
        d->switches |= 1u << bit;
    else
        d->switches &= ~(1u << bit);
    return 1;
}

/* All switch / contact states at once: mask gives the valid bits, value their states. */
EXPORT int FCWGetMultiSwitch(void *handle, int device, int *mask, int *value, int changeState)
{
    Device *d = AtIndex(device);
    (void)handle;
    (void)changeState;
    if (!d)
        return -1;
    *mask = (int)((1u << d->switchCount) - 1u);
    *value = (int)d->switches;
    return 1;
}

EXPORT float FCWDGetTemperature(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d ? d->temperature : NO_VALUE;
}

EXPORT float FCWDGetHumidity(void *handle, int device)
{
    Device *d = AtIndex(device);
    (void)handle;
    return d ? d->humidity : NO_VALUE;
}

/* ---- Set-up calls for a test: the only way a device comes into the table ---- */

/* Removes every device: back to "no device connected". */
EXPORT void CWStandInReset(void)
{
    memset(devices, 0, sizeof devices);
    deviceCount = 0;
}

/* Adds a device (flags: 1 signal light, 2 alarm); gives its index, or -1 when the table is full
   or the serial number is taken. Temperature and humidity start as "not available". */
EXPORT int CWStandInAddDevice(int serialNumber, int type, int version, int switchCount, int flags)
{
    Device *d;
    if (deviceCount >= MAX_DEVICES || BySerial(serialNumber))
        return -1;
    d = &devices[deviceCount];
    memset(d, 0, sizeof *d);
    d->serialNumber = serialNumber;
    d->type = type;
    d->version = version;
    d->switchCount = switchCount;
    d->flags = flags;
    d->temperature = NO_VALUE;
    d->humidity = NO_VALUE;
    return deviceCount++;
}

/* Sets the readings of a temperature or humidity device; 0 when the serial number is unknown. */
EXPORT int CWStandInSetValues(int serialNumber, float temperature, float humidity)
{
    Device *d = BySerial(serialNumber);
    if (!d)
        return 0;
    d->temperature = temperature;
    d->humidity = humidity;
    return 1;
}

/* Sets a switch or contact by serial number (a closed contact is 1); 0 when it is unknown. */
EXPORT int CWStandInSetSwitch(int serialNumber, int switchId, int state)
{
    Device *d = BySerial(serialNumber);
    int bit = SwitchBit(switchId);
    if (!d || bit < 0)
        return 0;
    if (state)
        d->switches |= 1u << bit;
    else
        d->switches &= ~(1u << bit);
    return 1;
}

/* Reads a switch by serial number, as an action left it; -1 when it is unknown. */
EXPORT int CWStandInGetSwitch(int serialNumber, int switchId)
{
    Device *d = BySerial(serialNumber);
    int bit = SwitchBit(switchId);
    if (!d || bit < 0)
        return -1;
    return (d->switches >> bit) & 1;
}
