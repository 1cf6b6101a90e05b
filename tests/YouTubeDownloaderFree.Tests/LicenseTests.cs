using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using General.Security;
using Xunit;

namespace YouTubeDownloaderFree.Tests
{
    public class LicenseTests
    {
        const string Product = "DVDVideoConverter";

        static License SignedWithOwnKey(string userName)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                byte[] signature = rsa.SignData(Encoding.UTF8.GetBytes(userName + "\n" + Product), "SHA256");
                string path = Path.GetTempFileName();
                File.WriteAllText(path, "<License><UserName>" + userName + "</UserName><Product>" + Product
                    + "</Product><Signature>" + Convert.ToBase64String(signature) + "</Signature></License>");
                try { return new LicenseReader().Load(path); }
                finally { File.Delete(path); }
            }
        }

        static string OtherPublicKey()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                return rsa.ToXmlString(false);
            }
        }

        [Fact]
        public void LicenceSignedWithAnotherKeyIsRefused()
        {
            License license = SignedWithOwnKey("Jane Doe");
            Assert.Equal("Jane Doe", license.UserName);
            string key = OtherPublicKey();
            Assert.Throws<SecurityException>(() => LicenseValidator.Validate(license, key, Product));
            Assert.Throws<SecurityException>(() => license.LicenseTerms(key));
        }

        [Fact]
        public void EveryLicenceIsRefusedAgainstTheEmptyKey()
        {
            License license = SignedWithOwnKey("Jane Doe");
            Assert.Throws<SecurityException>(() => LicenseValidator.Validate(license, String.Empty, Product));
            Assert.Throws<SecurityException>(() => license.LicenseTerms(String.Empty));
        }
    }
}
