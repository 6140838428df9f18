/* Stand-in for the Windows CE core library (coredll.dll), built by stubs/Stubs.csproj with gcc
 * as libcoredll.so beside the program. Only the calls the program makes:
 *   SetLocalTime       accepts the time and prints it; this machine's clock is not changed.
 *   keybd_event        sends the key to the X display through the XTest extension.
 *   GlobalMemoryStatus reports this machine's memory.
 *   PlaySound          finds no sound device and returns false. */
#include <stdio.h>
#include <stdint.h>
#include <sys/sysinfo.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

typedef struct {
    uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys,
             dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

int SetLocalTime(const SYSTEMTIME *t)
{
    printf("SetLocalTime: %04u-%02u-%02u %02u:%02u:%02u (this machine's clock is left as it is)\n",
           t->wYear, t->wMonth, t->wDay, t->wHour, t->wMinute, t->wSecond);
    fflush(stdout);
    return 1;
}

/* The virtual-key codes the program sends, as X key symbols. */
static KeySym VirtualKeyToKeySym(unsigned char vk)
{
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= 0x70 && vk <= 0x7B) return XK_F1 + (vk - 0x70);
    switch (vk) {
    case 0x6E: return XK_period;  /* VK_DECIMAL */
    case 0xBD: return XK_minus;   /* VK_OEM_MINUS */
    case 0x0D: return XK_Return;
    case 0x08: return XK_BackSpace;
    case 0x1B: return XK_Escape;
    case 0x25: return XK_Left;
    case 0x26: return XK_Up;
    case 0x27: return XK_Right;
    case 0x28: return XK_Down;
    default:   return NoSymbol;
    }
}

void keybd_event(unsigned char bVk, unsigned char bScan, uint32_t dwFlags, uintptr_t dwExtraInfo)
{
    Display *display = XOpenDisplay(NULL);
    KeySym sym = VirtualKeyToKeySym(bVk);
    if (display == NULL)
        return;
    if (sym != NoSymbol) {
        KeyCode code = XKeysymToKeycode(display, sym);
        /* KEYEVENTF_KEYUP is 2. */
        XTestFakeKeyEvent(display, code, (dwFlags & 2) ? False : True, CurrentTime);
        XFlush(display);
    }
    XCloseDisplay(display);
}

static uint32_t Clamp(unsigned long long value)
{
    return value > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)value;
}

void GlobalMemoryStatus(MEMORYSTATUS *status)
{
    struct sysinfo info;
    sysinfo(&info);
    status->dwLength = sizeof(MEMORYSTATUS);
    status->dwTotalPhys = Clamp((unsigned long long)info.totalram * info.mem_unit);
    status->dwAvailPhys = Clamp((unsigned long long)info.freeram * info.mem_unit);
    status->dwMemoryLoad = info.totalram ? (uint32_t)(100 - info.freeram * 100 / info.totalram) : 0;
    status->dwTotalPageFile = Clamp((unsigned long long)info.totalswap * info.mem_unit);
    status->dwAvailPageFile = Clamp((unsigned long long)info.freeswap * info.mem_unit);
    status->dwTotalVirtual = status->dwTotalPhys;
    status->dwAvailVirtual = status->dwAvailPhys;
}

int PlaySound(const char *sound, void *module, uint32_t flags)
{
    return 0;
}
