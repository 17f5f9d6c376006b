/*
 * Stand-in for Windows' user32, so that WindowsUtils' own code runs under Mono off Windows.
 * It holds only the two calls that WindowsUtils' code makes: GetAsyncKeyState and GetDC.
 * Built as libuser32.so (what Mono probes for "user32") and copied as User32.DLL.
 */
#include <stdlib.h>

/*
 * The keyboard here is the environment variable USER32_KEYS_HELD: decimal virtual-key codes
 * separated by commas, read at each call. A listed key gives 0x8000, the "held" bit.
 */
unsigned short GetAsyncKeyState(int vKey)
{
    const char *held = getenv("USER32_KEYS_HELD");
    char *end;
    while (held != NULL && *held != '\0')
    {
        if (strtol(held, &end, 10) == vKey && end != held)
        {
            return 0x8000;
        }
        held = (*end == ',') ? end + 1 : NULL;
    }
    return 0;
}

/*
 * There is no real device context here: the window handle itself stands for its DC.
 */
void *GetDC(void *hwnd)
{
    return hwnd;
}
