/*
 * Stand-in for the two Windows user32 functions that the console calls and that Mono's own
 * user32 mapping lacks (GetSystemMenu, EnableMenuItem). Mono's Windows Forms has no window
 * system menu, so there is no menu to return or item to grey: the calls answer as Windows does
 * for a window without one, and the program goes on.
 */
#include <stdint.h>

void *GetSystemMenu(void *hWnd, unsigned int bRevert)
{
    (void)hWnd;
    (void)bRevert;
    return 0;
}

unsigned int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
    (void)hMenu;
    (void)uIDEnableItem;
    (void)uEnable;
    return (unsigned int)-1;
}
