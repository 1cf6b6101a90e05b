using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App;
using WebStandIn;
using Xunit;

public class WebTests : IDisposable {
    private readonly WebServer server = new WebServer();
    private readonly string url;

    public WebTests() {
        url = server.Start();
    }

    public void Dispose() {
        server.Dispose();
    }

    [Theory]
    [InlineData("https://youtu.be/aBc-12_x9Q?t=30", "aBc-12_x9Q")]
    [InlineData("www.youtube.com/watch?feature=share&v=aBc-12_x9Q&list=PL1", "aBc-12_x9Q")]
    [InlineData("no link here", null)]
    [InlineData("https://www.youtube.com/feed/trending", null)]
    public void VideoIdComesFromBothLinkForms(string text, string expected) {
        string id;
        Assert.Equal(expected != null, ItemQuery.TryGetVideoId(text, out id));
        Assert.Equal(expected, id);
    }

    [Fact]
    public void FetchReadsEveryStreamOfTheWatchPage() {
        var items = ItemQuery.Fetch(url + "watch?v=xY_7", false).ToList();
        Assert.All(items, i => Assert.Equal(WebServer.TitleOf("xY_7"), i.Title));
        Assert.Equal(
            ".mp4 1080 AudioVideo, .mp4 720 AudioVideo, .mp4 360 AudioVideo, .webm 720 AudioVideo, .webm 360 AudioVideo, "
            + ".flv 480 AudioVideo .aac, .flv 360 AudioVideo .aac, .flv 240 AudioVideo .mp3, .3gp 240 AudioVideo, .3gp 144 AudioVideo, "
            + ".mp4 1080 Video adaptive, .mp4 0 Audio adaptive",
            string.Join(", ", items.Select(i => i.Extension + " " + i.Resolution + " " + i.Kind + (i.IsAdaptive ? " adaptive" : "") + (i.IsAvailable ? " " + i.SecondaryExtension : ""))));
        Assert.All(items, i => Assert.StartsWith(url + "stream?v=xY_7&itag=", i.Url));
    }

    [Fact]
    public void PlaylistPageGivesItsVideosInOrderWithoutRepeatedOrUnavailableRows() {
        var parse = typeof(PlaylistFetcher).GetNestedType("PlaylistParser", BindingFlags.NonPublic).GetMethod("ParseEntries", BindingFlags.NonPublic | BindingFlags.Static);
        var page = HttpText.GetString(url + "list_ajax?style=json&action_get_list=1&list=PLq");
        var entries = (List<ComparableRecord>)parse.Invoke(null, new object[] { page });
        Assert.Equal(new[] { "1 PLq_1", "2 PLq_2", "4 PLq_4" }, entries.Select(e => e.SortOrder + " " + e.Label));
        Assert.All(entries, e => Assert.Equal(WebServer.TitleOf(e.Label), e.Detail));
    }

    [Fact]
    public void DateServerLineSplitsIntoToday() {
        var line = new TimeoutWebClient(5000).Get_Time_By_Url(url + "GetDate");
        var fields = line.Split(new char[1] { ' ' });
        Assert.Equal(DateTime.Now.Date, new DateTime(int.Parse(fields[3]), int.Parse(fields[2]), int.Parse(fields[5])));
    }
}
