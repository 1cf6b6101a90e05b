namespace App {
using System;
using System.IO;

internal sealed class SaveJob : IDisposable {
    private readonly string outputPath;
    private FileStream input;
    private IVideoWriter writer;

    internal SaveJob(string flvPath, string outputPath) {
        this.outputPath = outputPath;
        input = new FileStream(flvPath, FileMode.Open, FileAccess.Read, FileShare.Read, 65536);
    }

    internal event EventHandler<DownloadProgressEventArgs> ProgressReported;

    internal void Run() {
        var header = Read(9);
        if (ByteConverter.ReadUInt32(header, 0) != 0x464C5601) {
            throw new JobException("The file is not an FLV file.");
        }

        input.Position = ByteConverter.ReadUInt32(header, 5);
        Read(4);
        while (input.Position < input.Length) {
            ReadTag();
            Read(4);
            if (ProgressReported != null) {
                ProgressReported(this, new DownloadProgressEventArgs(input.Position * 100.0 / input.Length));
            }
        }

        Close(false);
    }

    public void Dispose() {
        if (input != null) {
            input.Close();
            input = null;
        }

        Close(true);
    }

    private void ReadTag() {
        var header = Read(11);
        var size = (int)(ByteConverter.ReadUInt32(header, 0) & 0xFFFFFF);
        var timeStamp = ByteConverter.ReadUInt32(header, 4) >> 8 | (uint)header[7] << 24;
        if (header[0] != 8 || size == 0) {
            Read(size);
            return;
        }

        var format = Read(1)[0] >> 4;
        var data = Read(size - 1);
        if (writer == null) {
            writer = CreateWriter(format);
        }

        writer.WriteChunk(data, timeStamp);
    }

    private IVideoWriter CreateWriter(int format) {
        switch (format) {
            case 2:
                return new Mp3Writer(outputPath);
            case 10:
                return new AacWriter(outputPath);
        }

        throw new JobException("Unsupported audio format " + format + ".");
    }

    private byte[] Read(int count) {
        var buffer = new byte[count];
        if (input.Read(buffer, 0, count) != count) {
            throw new JobException("The file is truncated.");
        }

        return buffer;
    }

    private void Close(bool failed) {
        if (writer != null) {
            writer.Dispose();
            if (failed) {
                File.Delete(writer.VideoPath);
            }

            writer = null;
        }
    }
}

internal sealed class Mp3Writer : IVideoWriter {
    private readonly FileStream output;

    internal Mp3Writer(string path) {
        VideoPath = path;
        output = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 65536);
    }

    public string VideoPath { get; private set; }

    public void WriteChunk(byte[] buffer, uint timeStamp) {
        output.Write(buffer, 0, buffer.Length);
    }

    public void Dispose() {
        output.Close();
    }
}

internal sealed class AacWriter : IVideoWriter {
    private readonly FileStream output;
    private int objectType;
    private int rateIndex;
    private int channels;

    internal AacWriter(string path) {
        VideoPath = path;
        output = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 65536);
    }

    public string VideoPath { get; private set; }

    public void WriteChunk(byte[] buffer, uint timeStamp) {
        if (buffer[0] == 0) {
            var offset = 8;
            objectType = BitPacker.ReadBits(buffer, ref offset, 5);
            rateIndex = BitPacker.ReadBits(buffer, ref offset, 4);
            channels = BitPacker.ReadBits(buffer, ref offset, 4);
            return;
        }

        var length = buffer.Length - 1;
        var bits = 0UL;
        BitPacker.WriteBits(ref bits, 12, 0xFFF);
        BitPacker.WriteBits(ref bits, 1, 0);
        BitPacker.WriteBits(ref bits, 2, 0);
        BitPacker.WriteBits(ref bits, 1, 1);
        BitPacker.WriteBits(ref bits, 2, objectType - 1);
        BitPacker.WriteBits(ref bits, 4, rateIndex);
        BitPacker.WriteBits(ref bits, 1, 0);
        BitPacker.WriteBits(ref bits, 3, channels);
        BitPacker.WriteBits(ref bits, 4, 0);
        BitPacker.WriteBits(ref bits, 13, 7 + length);
        BitPacker.WriteBits(ref bits, 11, 0x7FF);
        BitPacker.WriteBits(ref bits, 2, 0);
        output.Write(ByteConverter.ToBytes(bits), 1, 7);
        output.Write(buffer, 1, length);
    }

    public void Dispose() {
        output.Close();
    }
}
}
