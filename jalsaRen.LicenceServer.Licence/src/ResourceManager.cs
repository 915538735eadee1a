/*
 * Reads files embedded in this assembly by their full manifest name, which joins a namespace
 * prefix and a file name with a dot. The public key comes back as text. The two XSD schemas come
 * back as open streams that the caller is left to dispose.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace jalsaRen.LicenceServer.Licence
{
    /// <summary>
    /// Handles loading embedded assemblies resources.
    /// </summary>
    internal class ResourceManager
    {
        private const string SECURITY_RESOURCE_NAMESPACE = @"jalsaRen.LicenceServer.Licence.Security";

        public static string LoadPublicKey()
        {
            return LoadStringResourceStream(string.Format(@"{0}.{1}", SECURITY_RESOURCE_NAMESPACE, @"PublicKey.xml"));
        }

        public static Stream LoadLegacyLicenseKeySchemaStream()
        {
            return LoadResourceStream(string.Concat(@"jalsaRen.LicenceServer.Licence.", @"LicenceKeySchema.xsd"));
        }

        public static Stream LoadLicenseKeyV2SchemaStream()
        {
            return LoadResourceStream(string.Concat(@"jalsaRen.LicenceServer.Licence.", @"LicenceKeyV2Schema.xsd"));
        }

        private static string LoadStringResourceStream(string fullManifestName)
        {
            // Disposes both the reader and the resource stream, so only the returned string is
            // kept.
            using (Stream resourceStream = LoadResourceStream(fullManifestName))
            {
                using (StreamReader reader = new StreamReader(resourceStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Stream LoadResourceStream(string fullManifestName)
        {
            // GetManifestResourceStream returns null when no resource has that name, and
            // LoadStringResourceStream then throws from the StreamReader constructor.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(fullManifestName);
        }
    }
}
