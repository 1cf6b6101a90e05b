using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App;
using WebStandIn;
using Xunit;

public class MediaTests : IDisposable {
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public MediaTests() {
        Directory.CreateDirectory(folder);
    }

    public void Dispose() {
        Directory.Delete(folder, true);
    }

    [Fact]
    public void Mp3StreamGivesItsFramesAsTheyAre() {
        var progress = new List<double>();
        var mp3 = File.ReadAllBytes(Extract(FlvBuilder.Mp3(25), progress));
        Assert.Equal(SilentFrames(25), mp3);
        Assert.Equal(100, progress.Last());
    }

    [Fact]
    public void JobRunnerDownloadsTheFlvStreamAndExtractsItsAudio() {
        using (var server = new WebServer()) {
            var output = Path.Combine(folder, "song.mp3");
            var runner = new JobRunner(new DownloadItem { Url = server.Start() + "stream?v=abc&itag=5" }, output);
            var downloaded = new List<double>();
            var saved = new List<double>();
            runner.ProgressChanged += (sender, e) => downloaded.Add(e.ProgressPercentage);
            runner.SaveProgressChanged += (sender, e) => saved.Add(e.ProgressPercentage);
            runner.Execute();
            var mp3 = File.ReadAllBytes(output);
            Assert.NotEmpty(mp3);
            Assert.Equal(SilentFrames(mp3.Length / 384), mp3);
            Assert.Equal(100, downloaded.Last());
            Assert.Equal(100, saved.Last());
        }
    }

    [Fact]
    public void AacStreamGivesAdtsFramesOfItsConfig() {
        var flv = FlvBuilder.Aac(2, 22050, 1, 30);
        var frames = Tags(flv).Where(t => flv[t] == 8 && flv[t + 12] == 1).Select(t => flv.Skip(t + 13).Take(Size(flv, t) - 2).ToArray()).ToList();
        var adts = File.ReadAllBytes(Extract(flv));
        var offset = 0;
        foreach (var frame in frames) {
            var h = adts.Skip(offset).Take(7).ToArray();
            Assert.Equal(0xFFF1, h[0] << 8 | h[1]);
            Assert.Equal(1, h[2] >> 6);
            Assert.Equal(7, h[2] >> 2 & 15);
            Assert.Equal(1, (h[2] & 1) << 2 | h[3] >> 6);
            Assert.Equal(7 + frame.Length, (h[3] & 3) << 11 | h[4] << 3 | h[5] >> 5);
            Assert.Equal(0x7FF << 2, (h[5] & 31) << 8 | h[6]);
            Assert.Equal(frame, adts.Skip(offset + 7).Take(frame.Length));
            offset += 7 + frame.Length;
        }

        Assert.Equal(30, frames.Count);
        Assert.Equal(adts.Length, offset);
    }

    [Fact]
    public void OtherCodecsAndBrokenFilesAreRefused() {
        var flv = FlvBuilder.Mp3(4);
        flv[Tags(flv).First(t => flv[t] == 8) + 11] = 0x6E;
        Assert.Throws<JobException>(() => Extract(flv));
        Assert.Throws<JobException>(() => Extract(new byte[] { (byte)'F', (byte)'W', (byte)'S', 9, 0, 0, 0, 0, 0, 0 }));
        Assert.Throws<JobException>(() => Extract(FlvBuilder.Mp3(4).Take(1000).ToArray()));
        Assert.False(File.Exists(Path.Combine(folder, "out.mp3")));
    }

    private string Extract(byte[] flv, List<double> progress = null) {
        var input = Path.Combine(folder, "in.flv");
        var output = Path.Combine(folder, "out.mp3");
        File.WriteAllBytes(input, flv);
        using (var job = new SaveJob(input, output)) {
            job.ProgressReported += (sender, e) => progress?.Add(e.ProgressPercentage);
            job.Run();
        }

        return output;
    }

    private static IEnumerable<byte> SilentFrames(int count) {
        var frame = new byte[384];
        frame[0] = 0xFF;
        frame[1] = 0xFB;
        frame[2] = 0x94;
        frame[3] = 0xC0;
        return Enumerable.Repeat(frame, count).SelectMany(f => f);
    }

    private static IEnumerable<int> Tags(byte[] flv) {
        for (var t = 13; t < flv.Length; t += 15 + Size(flv, t)) {
            yield return t;
        }
    }

    private static int Size(byte[] flv, int tag) {
        return flv[tag + 1] << 16 | flv[tag + 2] << 8 | flv[tag + 3];
    }
}
