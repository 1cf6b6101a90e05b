using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace General.Security
{
    public sealed class License
    {
        public License(string userName, string product, byte[] signature)
        {
            UserName = userName;
            Product = product;
            Signature = signature;
        }

        public string UserName { get; private set; }
        public string Product { get; private set; }
        public byte[] Signature { get; private set; }

        public LicenseAuthorization.LicenseTerms LicenseTerms(string publicKey)
        {
            if (!Verifies(publicKey))
            {
                throw new SecurityException("The licence signature does not verify.");
            }
            return new LicenseAuthorization.LicenseTerms(UserName, Product);
        }

        internal bool Verifies(string publicKey)
        {
            if (String.IsNullOrEmpty(publicKey))
            {
                return false;
            }
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKey);
                return rsa.VerifyData(Encoding.UTF8.GetBytes(UserName + "\n" + Product), "SHA256", Signature);
            }
        }
    }

    public static class LicenseAuthorization
    {
        public sealed class LicenseTerms
        {
            public LicenseTerms(string userName, string product)
            {
                UserName = userName;
                Product = product;
            }

            public string UserName { get; private set; }
            public string Product { get; private set; }
        }
    }

    public static class LicenseValidator
    {
        public static void Validate(License license, string publicKey, string productName)
        {
            if (license == null)
            {
                throw new SecurityException("No licence was loaded.");
            }
            if (license.LicenseTerms(publicKey).Product != productName)
            {
                throw new SecurityException("The licence is for another product.");
            }
        }
    }

    public sealed class LicenseReader
    {
        public License Load(string path)
        {
            XElement root = XElement.Load(path);
            return new License((string)root.Element("UserName"), (string)root.Element("Product"), Convert.FromBase64String((string)root.Element("Signature")));
        }
    }
}
