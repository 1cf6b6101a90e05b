/*
 * Runs a job that downloads into a temporary file and then saves that file to a destination,
 * forwarding progress from both stages, and provides byte and bit helpers. JobRunner.Execute
 * chains a FileDownloadJob and a SaveJob through one temporary path. A subscriber can stop the
 * save stage by setting Cancel during download progress. ByteConverter moves unsigned integers to
 * and from byte arrays, while BitPacker extracts, reads and writes bit fields through a ulong
 * buffer.
 */
namespace App {
using System;
using System.IO;

internal sealed class JobRunner : DownloadJobBase {
    /// <summary>
    /// Set from the last download progress event seen while a ProgressChanged subscriber exists,
    /// and read once after the download returns to decide whether Save runs.
    /// </summary>
    private bool cancelled;

    internal JobRunner(DownloadItem item, string destination, int? option = null)
        : base(item, destination, option) {
    }

    internal event EventHandler<DownloadProgressEventArgs> SaveProgressChanged;

    internal event EventHandler<DownloadProgressEventArgs> ProgressChanged;

    internal override void Execute() {
        // Path.GetTempFileName creates an empty file and returns its path, so FileDownloadJob
        // writes into an existing file and SaveJob later reads from it.
        var tempPath = Path.GetTempFileName();
        Download(tempPath);
        if (!cancelled) {
            Save(tempPath);
        }
        // Raised whether or not the save ran, so listeners cannot tell from this event alone that
        // the job was cancelled.
        OnCompleted(EventArgs.Empty);
    }

    private void Download(string tempPath) {
        var job = new FileDownloadJob(this.Item, tempPath, this.BytesToDownload);
        job.ProgressChanged += OnDownloadProgressChanged;
        job.Execute();
    }

    private void Save(string tempPath) {
        using (var job = new SaveJob(tempPath, this.SavePath)) {
            job.ProgressReported += OnSaveProgressChanged;
            job.Run();
        }
    }

    private void OnDownloadProgressChanged(object sender, DownloadProgressEventArgs args) {
        if (ProgressChanged != null) {
            // Handlers run before Cancel is read, so any subscriber that sets args.Cancel stops
            // the save stage; with no subscriber the flag keeps its earlier value.
            ProgressChanged(this, args);
            cancelled = args.Cancel;
        }
    }

    private void OnSaveProgressChanged(object sender, DownloadProgressEventArgs args) {
        if (SaveProgressChanged != null) {
            // Only the percentage is copied into new event args, so whatever save-progress
            // subscribers set on them is never read back by this class.
            SaveProgressChanged(this, new DownloadProgressEventArgs(args.ProgressPercentage));
        }
    }
}

internal sealed class JobException : Exception {
    internal JobException(string message)
        : base(message) {
    }
}

/// <summary>
/// Each ToBytes fills one array slot per byte, taking each byte from the value shifted by a
/// resolved amount and the final slot from the unshifted low byte; each Read method rebuilds a
/// value by shifting the bytes at offset and offsets after it and OR-ing them together.
/// </summary>
internal static class ByteConverter {
    internal static byte[] ToBytes(ulong value) {
        var result = new byte[CodeMapper.Resolve(2092)];
        result[CodeMapper.Resolve(2096)] = (byte)(value >> CodeMapper.Resolve(2100));
        result[CodeMapper.Resolve(2104)] = (byte)(value >> CodeMapper.Resolve(2108));
        result[CodeMapper.Resolve(2112)] = (byte)(value >> CodeMapper.Resolve(2116));
        result[CodeMapper.Resolve(2120)] = (byte)(value >> CodeMapper.Resolve(2124));
        result[CodeMapper.Resolve(2128)] = (byte)(value >> CodeMapper.Resolve(2132));
        result[CodeMapper.Resolve(2136)] = (byte)(value >> CodeMapper.Resolve(2140));
        result[CodeMapper.Resolve(2144)] = (byte)(value >> CodeMapper.Resolve(2148));
        result[CodeMapper.Resolve(2152)] = (byte)value;
        return result;
    }

    internal static byte[] ToBytes(uint value) {
        var result = new byte[CodeMapper.Resolve(2156)];
        result[CodeMapper.Resolve(2160)] = (byte)(value >> CodeMapper.Resolve(2164));
        result[CodeMapper.Resolve(2168)] = (byte)(value >> CodeMapper.Resolve(2172));
        result[CodeMapper.Resolve(2176)] = (byte)(value >> CodeMapper.Resolve(2180));
        result[CodeMapper.Resolve(2184)] = (byte)value;
        return result;
    }

    internal static byte[] ToBytes(ushort value) {
        var result = new byte[CodeMapper.Resolve(2188)];
        result[CodeMapper.Resolve(2192)] = (byte)(value >> CodeMapper.Resolve(2196));
        result[CodeMapper.Resolve(2200)] = (byte)value;
        return result;
    }

    internal static ushort ReadUInt16(byte[] buffer, int offset) {
        // Reads buffer[offset] and one later byte, so the caller must leave enough bytes after
        // offset or an IndexOutOfRangeException is thrown.
        return (ushort)(buffer[offset] << CodeMapper.Resolve(2204) | buffer[offset + CodeMapper.Resolve(2208)]);
    }

    internal static uint ReadUInt32(byte[] buffer, int offset) {
        return ((uint)buffer[offset] << CodeMapper.Resolve(2212)) | ((uint)buffer[offset + CodeMapper.Resolve(2216)] << CodeMapper.Resolve(2220)) | ((uint)buffer[offset + CodeMapper.Resolve(2224)] << CodeMapper.Resolve(2228)) | buffer[offset + CodeMapper.Resolve(2232)];
    }

    internal static ulong ReadUInt64(byte[] buffer, int offset) {
        return ((ulong)buffer[offset] << CodeMapper.Resolve(2236)) | ((ulong)buffer[offset + CodeMapper.Resolve(2240)] << CodeMapper.Resolve(2244)) | ((ulong)buffer[offset + CodeMapper.Resolve(2248)] << CodeMapper.Resolve(2252)) | ((ulong)buffer[offset + CodeMapper.Resolve(2256)] << CodeMapper.Resolve(2260)) | ((ulong)buffer[offset + CodeMapper.Resolve(2264)] << CodeMapper.Resolve(2268)) | ((ulong)buffer[offset + CodeMapper.Resolve(2272)] << CodeMapper.Resolve(2276)) | ((ulong)buffer[offset + CodeMapper.Resolve(2280)] << CodeMapper.Resolve(2284)) | buffer[offset + CodeMapper.Resolve(2288)];
    }
}

internal static class BitPacker {
    /// <summary>
    /// Returns bitCount bits starting at bitOffset, shifted so the first requested bit lands at the
    /// start of the new array.
    /// </summary>
    internal static byte[] ExtractBits(byte[] data, int bitOffset, int bitCount) {
        var firstByte = bitOffset / CodeMapper.Resolve(2292);
        var lastByte = (bitOffset + bitCount - CodeMapper.Resolve(2296)) / CodeMapper.Resolve(2300);
        var shift = bitOffset % CodeMapper.Resolve(2304);
        var inverseShift = CodeMapper.Resolve(2308) - shift;
        var result = new byte[(bitCount + CodeMapper.Resolve(2312)) / CodeMapper.Resolve(2316)];
        // When bitOffset falls on a byte boundary the bytes are copied directly with no shifting.
        if (shift == 0) {
            Array.Copy(data, firstByte, result, CodeMapper.Resolve(2320), result.Length);
        }
        else {
            var index = CodeMapper.Resolve(2324);
            for (; index < lastByte - firstByte; index += CodeMapper.Resolve(2340)) {
                // Each output byte joins the current source byte shifted left by shift with the
                // next source byte shifted right by inverseShift, so bits spanning two source
                // bytes come out in one byte.
                result[index] = (byte)(data[firstByte + index] << (shift & CodeMapper.Resolve(2328)) | data[firstByte + index + CodeMapper.Resolve(2332)] >> (inverseShift & CodeMapper.Resolve(2336)));
            }

            // When the loop ends one byte short of the result length, the last byte takes only the
            // current source byte, since no later source byte is read.
            if (index < result.Length) {
                result[index] = (byte)(data[firstByte + index] << (shift & CodeMapper.Resolve(2344)));
            }
        }

        // Masks the last byte by the difference between the bits it holds and bitCount, so bits
        // beyond the requested range do not leak into the result.
        result[result.Length - CodeMapper.Resolve(2348)] &= (byte)(CodeMapper.Resolve(2352) << (result.Length * CodeMapper.Resolve(2356) - bitCount & CodeMapper.Resolve(2360)));
        return result;
    }

    internal static void WriteBytes(byte[] target, int offset, byte[] source) {
        Array.Copy(source, CodeMapper.Resolve(2364), target, offset, source.Length);
    }

    /// <summary>
    /// Takes count bits from one end of the buffer and shifts the buffer by count, so repeated
    /// calls consume consecutive fields in order.
    /// </summary>
    internal static int ReadBits(ref ulong buffer, int count) {
        var value = (int)(buffer >> (CodeMapper.Resolve(2368) - count & CodeMapper.Resolve(2372)));
        buffer = buffer << (count & CodeMapper.Resolve(2376));
        return value;
    }

    internal static int ReadBits(byte[] data, ref int bitOffset, int bitCount) {
        var firstByte = bitOffset / CodeMapper.Resolve(2380);
        var lastByte = (bitOffset + bitCount - CodeMapper.Resolve(2384)) / CodeMapper.Resolve(2388);
        var shift = bitOffset % CodeMapper.Resolve(2392);
        var buffer = (ulong)CodeMapper.Resolve(2396);
        var index = CodeMapper.Resolve(2400);
        // Loads the bytes spanning the field into the ulong, stopping at a resolved cap, so a
        // field wider than the buffer loses its tail.
        while (index <= Math.Min(lastByte - firstByte, CodeMapper.Resolve(2420))) {
            buffer |= (ulong)data[firstByte + index] << (CodeMapper.Resolve(2404) - index * CodeMapper.Resolve(2408) & CodeMapper.Resolve(2412));
            index += CodeMapper.Resolve(2416);
        }

        if (shift != 0) {
            // The return value is dropped; the call only shifts away the leading bits that precede
            // bitOffset within its first byte.
            ReadBits(ref buffer, shift);
        }

        // Advances the caller's offset past the field so the next call continues right after it.
        bitOffset = bitOffset + bitCount;
        return ReadBits(ref buffer, bitCount);
    }

    internal static void WriteBits(ref ulong buffer, int count, int value) {
        // The mask keeps just count bits of value, so higher bits in value cannot overwrite bits
        // already packed into the buffer.
        var mask = (ulong)CodeMapper.Resolve(2424) >> (CodeMapper.Resolve(2428) - count & CodeMapper.Resolve(2432));
        buffer = buffer << (count & CodeMapper.Resolve(2436)) | (ulong)value & mask;
    }
}
}
