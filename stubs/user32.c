/*
 * Stand-in for the user32.dll functions that src/Tools/HotkeyHelper.cs imports, for running the
 * program under Mono on Linux. Built as a shared library named user32.dll and laid beside the exe,
 * where Mono looks for the program's own import first. Hotkeys are only recorded: delivering
 * WM_HOTKEY is the window system's part and is not done here. Key state is read from the X server
 * named by $DISPLAY.
 */
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>

#define MAX_HOTKEYS 64

typedef struct
{
    void *hWnd;
    uint32_t id;
    uint32_t modifiers;
    uint32_t vk;
    int used;
} hotkey;

static hotkey hotkeys[MAX_HOTKEYS];
static Display *display;

int RegisterHotKey(void *hWnd, uint32_t id, uint32_t fsModifiers, uint32_t vk)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_HOTKEYS; i++)
    {
        if (!hotkeys[i].used)
        {
            if (free_slot < 0)
                free_slot = i;
        }
        else if (hotkeys[i].modifiers == fsModifiers && hotkeys[i].vk == vk)
        {
            return 0;
        }
    }
    if (free_slot < 0)
        return 0;
    hotkeys[free_slot] = (hotkey){ hWnd, id, fsModifiers, vk, 1 };
    return 1;
}

int UnregisterHotKey(void *hWnd, uint32_t id)
{
    int i;
    for (i = 0; i < MAX_HOTKEYS; i++)
    {
        if (hotkeys[i].used && hotkeys[i].hWnd == hWnd && hotkeys[i].id == id)
        {
            hotkeys[i].used = 0;
            return 1;
        }
    }
    return 0;
}

/* Letter and digit keys: their virtual key is their character. */
static int is_char_key(uint32_t vk)
{
    return (vk >= '0' && vk <= '9') || (vk >= 'A' && vk <= 'Z');
}

/* The X keysyms of a virtual key, 0 where it has none. */
static void vk_keysyms(int vk, KeySym *first, KeySym *second)
{
    *first = *second = 0;
    switch (vk)
    {
    case 0x10: *first = XK_Shift_L; *second = XK_Shift_R; break;
    case 0x11: *first = XK_Control_L; *second = XK_Control_R; break;
    case 0x12: *first = XK_Alt_L; *second = XK_Alt_R; break;
    case 0x14: *first = XK_Caps_Lock; break;
    case 0x90: *first = XK_Num_Lock; break;
    default:
        if (is_char_key((uint32_t)vk))
            *first = vk >= 'A' ? (KeySym)(vk - 'A' + XK_a) : (KeySym)vk; /* XK_0..XK_9 are the digits */
        break;
    }
}

static int key_down(const char keymap[32], KeySym keysym)
{
    KeyCode code;
    if (keysym == 0 || (code = XKeysymToKeycode(display, keysym)) == 0)
        return 0;
    return (keymap[code / 8] >> (code % 8)) & 1;
}

static int indicator_on(const char *name)
{
    Bool on = False;
    XkbGetNamedIndicator(display, XInternAtom(display, name, False), NULL, &on, NULL, NULL);
    return on;
}

int16_t GetKeyState(int nVirtKey)
{
    char keymap[32];
    KeySym first, second;
    int16_t state = 0;

    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
        return 0;

    vk_keysyms(nVirtKey, &first, &second);
    XQueryKeymap(display, keymap);
    if (key_down(keymap, first) || key_down(keymap, second))
        state |= (int16_t)0x8000;
    if ((nVirtKey == 0x14 && indicator_on("Caps Lock")) || (nVirtKey == 0x90 && indicator_on("Num Lock")))
        state |= 1;
    return state;
}

int MapVirtualKey(uint32_t uCode, uint32_t uMapType)
{
    if (uMapType == 2 && is_char_key(uCode))
        return (int)uCode;
    return 0;
}
