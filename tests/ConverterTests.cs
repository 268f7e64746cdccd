using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The converter's resolution fitting, as cVideoConvertor uses cResizeResolution.</summary>
    public class ConverterTests
    {
        [Fact]
        public void WideSourceIsFittedIntoTheChosenSize()
        {
            // cVideoConvertor: new cResizeResolution(source "WxH"), then the chosen "WxH" as the desired size.
            cResizeResolution oResizer = new cResizeResolution("1920x1080");
            oResizer.DesiredVideoWidth = 640;
            oResizer.DesiredVideoHeight = 480;
            Assert.Equal("640x360", oResizer.GetProportionateRes());
        }

        [Fact]
        public void UnreadableSourceKeepsTheChosenSize()
        {
            cResizeResolution oResizer = new cResizeResolution("1920x1080x2");
            oResizer.DesiredVideoWidth = 640;
            oResizer.DesiredVideoHeight = 480;
            Assert.Equal("640x480", oResizer.GetProportionateRes());
        }
    }
}
