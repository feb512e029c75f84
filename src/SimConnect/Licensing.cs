using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO.Compression;

namespace IXROREN.neXt.SimConnect
{
    internal static class Licensing
    {
        /// <summary>
        /// Key bytes come from UTF-8 encoding of the string.
        /// </summary>
        private static readonly byte[] LicenseKey = System.Text.Encoding.UTF8.GetBytes("LICENSE_KEY_PLACEHOLDER");
        
        /// <summary>
        /// As written this returns null for any input, so callers must handle a missing license.
        /// </summary>
        internal static LicInfo GetLicense(string licIn)
        {
            return default(LicInfo);
        }

        /// <summary>
        /// Returns null for every feature as written; treat null as "no value".
        /// </summary>
        internal static string GetLicenseValue(string feature)
        {
            return default(string);
        }

        private static string DecryptValue(object data, object key)
        {
            return default(string);
        }

        private static string ReadValue(object data, object key)
        {
            return default(string);
        }

        private static X509Certificate2 LoadCertificate(object data)
        {
            return default(X509Certificate2);
        }
    }
}
