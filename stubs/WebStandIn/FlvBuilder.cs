// Stands in for the FLV streams YouTube served (the flv itags): real FLV files, an onMetaData script tag, then
// audio tags holding MPEG-1 Layer III frames, or AAC (a sequence header with its AudioSpecificConfig, then raw frames).
namespace WebStandIn {
using System;
using System.IO;
using System.Text;

public static class FlvBuilder {
    private static readonly int[] SampleRates = { 96000, 88200, 64000, 48000, 44100, 32000, 24000, 22050, 16000, 12000, 11025, 8000, 7350 };

    // Silent frames, 128 kbit/s, 48 kHz, mono: a 4-byte header, zero side info and data, 384 bytes, 24 ms each.
    public static byte[] Mp3(int frames) {
        var output = Start(frames * 0.024);
        for (var i = 0; i < frames; i++) {
            var data = new byte[1 + 384];
            data[0] = 0x2E;
            data[1] = 0xFF;
            data[2] = 0xFB;
            data[3] = 0x94;
            data[4] = 0xC0;
            Tag(output, 8, (uint)(i * 24), data);
        }

        return output.ToArray();
    }

    // profile is the MPEG-4 audio object type (1 Main, 2 LC, 3 SSR, 4 LTP); a frame holds 1024 samples.
    public static byte[] Aac(int profile, int sampleRate, int channels, int frames) {
        var output = Start(frames * 1024.0 / sampleRate);
        var config = profile << 11 | Array.IndexOf(SampleRates, sampleRate) << 7 | channels << 3;
        Tag(output, 8, 0, new byte[] { 0xAF, 0, (byte)(config >> 8), (byte)config });
        for (var i = 0; i < frames; i++) {
            var data = new byte[2 + 40 + i * 37 % 300];
            data[0] = 0xAF;
            data[1] = 1;
            for (var j = 2; j < data.Length; j++) {
                data[j] = (byte)(i * 7 + j);
            }

            Tag(output, 8, (uint)(i * 1024000L / sampleRate), data);
        }

        return output.ToArray();
    }

    private static MemoryStream Start(double duration) {
        var output = new MemoryStream();
        output.Write(new byte[] { (byte)'F', (byte)'L', (byte)'V', 1, 4, 0, 0, 0, 9, 0, 0, 0, 0 }, 0, 13);
        var script = new MemoryStream();
        script.Write(new byte[] { 2, 0, 10 }, 0, 3);
        script.Write(Encoding.ASCII.GetBytes("onMetaData"), 0, 10);
        script.Write(new byte[] { 8, 0, 0, 0, 1, 0, 8 }, 0, 7);
        script.Write(Encoding.ASCII.GetBytes("duration"), 0, 8);
        var value = BitConverter.GetBytes(duration);
        Array.Reverse(value);
        script.WriteByte(0);
        script.Write(value, 0, 8);
        script.Write(new byte[] { 0, 0, 9 }, 0, 3);
        Tag(output, 18, 0, script.ToArray());
        return output;
    }

    private static void Tag(Stream output, int type, uint timeStamp, byte[] data) {
        var size = data.Length;
        output.Write(new[] { (byte)type, (byte)(size >> 16), (byte)(size >> 8), (byte)size, (byte)(timeStamp >> 16), (byte)(timeStamp >> 8), (byte)timeStamp, (byte)(timeStamp >> 24), (byte)0, (byte)0, (byte)0 }, 0, 11);
        output.Write(data, 0, size);
        size += 11;
        output.Write(new[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size }, 0, 4);
    }
}
}
