/*
 * Licence lookup helpers in which every method returns its type's default: GetLicense,
 * GetLicenseValue, DecryptValue, ReadValue and LoadCertificate all yield null. The nested provider
 * likewise returns no licence object, so nothing here produces licence data for callers.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.IO.Compression;

namespace IXROREN.neXt.SimConnect
{
    internal static class Licensing
    {
        private static readonly byte[] LicenseKey = System.Text.Encoding.UTF8.GetBytes("LICENSE_KEY_PLACEHOLDER");
        
        /// <summary>
        /// Returns null for any licIn, including null or empty input, so callers must cope with a
        /// missing LicInfo.
        /// </summary>
        internal static LicInfo GetLicense(string licIn)
        {
            return default(LicInfo);
        }

        /// <summary>
        /// Yields null whatever feature name is passed.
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

        /// <summary>
        /// The provider LicenseManager uses for SimConnectManager: it grants no licence.
        /// </summary>
        internal sealed class ManagerLicenseProvider : System.ComponentModel.LicenseProvider
        {
            /// <summary>
            /// The context, type and instance are not consulted, and allowExceptions is ignored:
            /// the same null comes back whether or not the caller permits an exception.
            /// </summary>
            public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
            {
                return null;
            }
        }
    }
}
