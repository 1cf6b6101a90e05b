/*
 * Defines a disposable writer that receives video data as byte-buffer chunks and exposes a video
 * path.
 */
using System;
namespace App
{
    internal interface IVideoWriter : IDisposable
    {
        string VideoPath
        {
            get;
        }
        void WriteChunk(byte[] buffer, uint count);
    }
}
