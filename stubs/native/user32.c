/* Stand-in for the two user32 calls that Program.NativeMethods imports, which Mono does not have.
   Built into libralrovo_user32.so and mapped from "user32" by RalroVo.exe.config. */
#include <stdint.h>

/* The same id, from 0xC000 to 0xFFFF, for the same string in every process (FNV-1a hash). */
int RegisterWindowMessage(const char *message)
{
    uint32_t hash = 2166136261u;
    for (; message && *message; message++)
    {
        hash = (hash ^ (unsigned char)*message) * 16777619u;
    }
    return 0xC000 + (int)(hash % 0x4000);
}

/* No other process's window can be reached here. */
int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    return 0;
}
