/*
 * Conversion output choices; eSame is zero, which is the value of an unset field.
 */
namespace YouTubeDownloader
{
    public enum eConversonFormat
    {
        eSame = 0,
        eIphone = 1,
        eAndroid = 2,
        e3gp = 3,
        ePSP = 4,
        eAVI = 5,
        eMP3 = 6,
        eMp4 = 7,
        eMov = 8,
        eMkv = 9,
        eWmv = 10

    }
}
