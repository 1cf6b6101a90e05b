using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using App;
using Xunit;

namespace YouTubeDownloaderFree.Tests
{
    public class StartTests : IListValidator
    {
        readonly ManualResetEvent validated = new ManualResetEvent(false);
        IList<string> received;

        public bool Validate(IList<string> items)
        {
            received = items;
            validated.Set();
            return true;
        }

        [Fact]
        public void SecondStartHandsItsCommandLineToTheFirst()
        {
            string name = Guid.NewGuid().ToString();
            SingleInstance<StartTests>.Current = this;
            Assert.True(SingleInstance<StartTests>.InitializeAsFirstInstance(name));
            Assert.False(SingleInstance<StartTests>.InitializeAsFirstInstance(name));
            Assert.True(validated.WaitOne(10000));
            Assert.Equal(Environment.GetCommandLineArgs(), received);
            SingleInstance<StartTests>.Cleanup();
            Assert.True(SingleInstance<StartTests>.InitializeAsFirstInstance(name));
            SingleInstance<StartTests>.Cleanup();
        }

        static byte[] Header(int flags)
        {
            return new byte[] { (byte)~flags, 0, 0, 0 };
        }

        [Fact]
        public void DecodesDeflatedAndDesEncryptedResources()
        {
            byte[] data = new byte[700];
            new Random(7).NextBytes(data);

            MemoryStream deflated = new MemoryStream();
            deflated.Write(Header(8), 0, 4);
            using (DeflateStream deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
            {
                deflate.Write(data, 0, data.Length);
            }
            deflated.Position = 0;
            Assert.Equal(data, ResourceStreamReader.ReadResourceBytesSafe(97L, deflated));

            byte[] key = { 11, 22, 33, 44, 55, 66, 77, 88 }, iv = { 1, 2, 3, 4, 5, 6, 7, 8 };
            MemoryStream encrypted = new MemoryStream();
            encrypted.Write(Header(2), 0, 4);
            encrypted.Write(key, 0, 8);
            encrypted.Write(iv, 0, 8);
            byte[] cipher = new DESCryptoServiceProvider().CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length);
            encrypted.Write(cipher, 0, cipher.Length);
            encrypted.Position = 0;
            Assert.Equal(data, ResourceStreamReader.ReadResourceBytesSafe(97L, encrypted));
        }
    }
}
