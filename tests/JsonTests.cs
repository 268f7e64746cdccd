using System.Collections;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>cJson.JsonDecode as the site handlers call it on page data.</summary>
    public class JsonTests
    {
        [Fact]
        public void PageDataBecomesHashtablesAndArrayLists()
        {
            // The shape StartDownloadbrighteon walks: props.pageProps.video.source[i].src/type.
            object oJson = cJson.JsonDecode("{\"props\":{\"pageProps\":{\"video\":{\"name\":\"Clip\",\"source\":[{\"src\":\"https://a/b.m3u8\",\"type\":\"application/x-mpegURL\"}],\"height\":720,\"live\":false}}}}");
            Hashtable htVideo = (Hashtable)((Hashtable)((Hashtable)((Hashtable)oJson)["props"])["pageProps"])["video"];
            Hashtable htSource = (Hashtable)((ArrayList)htVideo["source"])[0];
            Assert.Equal("application/x-mpegURL", htSource["type"]);
            Assert.Equal(720, System.Convert.ToInt32(htVideo["height"]));
            Assert.Equal(false, htVideo["live"]);
        }

        [Fact]
        public void TextThatIsNotJsonGivesNull()
        {
            // checkforyoutubeerrormessage cuts the object at the first "};", which can leave it short.
            Assert.Null(cJson.JsonDecode("{\"a\":{\"b\":1}"));
            Assert.Null(cJson.JsonDecode("<html>"));
            Assert.Null(cJson.JsonDecode(string.Empty));
        }
    }
}
