// Stand-in for the RSAEncryption helper that RgRec decodes its hidden strings with. Hidden strings
// are not decoded in this project, so PublicDecryption always refuses.
using System.Security.Cryptography;

namespace RalroVo
{
    public class RSAEncryption
    {
        private string publicKeyXml;

        public void LoadPublicFromXmlString(string xml)
        {
            publicKeyXml = xml;
        }

        public byte[] PublicDecryption(byte[] data)
        {
            throw new CryptographicException("Hidden strings are not decoded.");
        }
    }
}
