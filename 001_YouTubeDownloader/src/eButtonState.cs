/*
 * Button visual states, each on its own bit, so they can be combined.
 */
using System;

namespace YouTubeDownloader
{
    [Flags]
    public enum eButtonState
    {
        Normal = 0x001,
        Hover = 0x02,
        Down = 0x04,
        Disabled = 0x08
    }
}
