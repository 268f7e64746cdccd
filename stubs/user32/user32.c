/*
 * Stand-in for the few user32.dll functions that Win32Apis (001_YouTubeDownloader/src/Win32Apis.cs)
 * calls, so that its static fields can be set up under Mono on Linux. Built with gcc into
 * libuser32.so by the downloader's build (YouTubeDownloader.csproj) and mapped by the <dllmap>
 * entries of the programs' .exe.config files. It is not Windows: there are no windows to post to.
 *
 * RegisterWindowMessage gives the same number for the same string in every process: an FNV-1a hash
 * of the string's bytes folded into 0xC000-0xFFFF, the range Windows uses for registered messages.
 * PostMessage and SendMessage reach no other process here and report failure (0); the running copy
 * is reached through Program's local hand-over instead. ChangeWindowMessageFilter has nothing to
 * filter and reports success.
 */
#include <stddef.h>
#include <stdint.h>

static unsigned int HashMessage(const unsigned char *pText, size_t nBytes)
{
    uint32_t nHash = 2166136261u;
    for (size_t i = 0; i < nBytes; i++)
    {
        nHash ^= pText[i];
        nHash *= 16777619u;
    }
    return 0xC000u + (nHash % 0x4000u);
}

/* Mono passes the string as UTF-8 (CharSet.Ansi/Auto on Unix). */
unsigned int RegisterWindowMessage(const char *sText)
{
    size_t n = 0;
    if (sText == NULL)
        return 0;
    while (sText[n] != 0)
        n++;
    return HashMessage((const unsigned char *)sText, n);
}

unsigned int RegisterWindowMessageA(const char *sText)
{
    return RegisterWindowMessage(sText);
}

/* UTF-16 form: the string's 16-bit units up to the terminating zero. */
unsigned int RegisterWindowMessageW(const uint16_t *sText)
{
    size_t n = 0;
    if (sText == NULL)
        return 0;
    while (sText[n] != 0)
        n++;
    return HashMessage((const unsigned char *)sText, n * 2);
}

int ChangeWindowMessageFilter(unsigned int nMsg, unsigned int nFlags)
{
    (void)nMsg;
    (void)nFlags;
    return 1;
}

int PostMessage(uintptr_t hWnd, unsigned int nMsg, uintptr_t wParam, uintptr_t lParam)
{
    (void)hWnd; (void)nMsg; (void)wParam; (void)lParam;
    return 0;
}

int SendMessage(uintptr_t hWnd, unsigned int nMsg, uintptr_t wParam, uintptr_t lParam)
{
    (void)hWnd; (void)nMsg; (void)wParam; (void)lParam;
    return 0;
}
