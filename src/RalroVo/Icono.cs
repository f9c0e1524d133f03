/*
 * Computes an MD5 digest of a file's contents and returns it as lowercase hexadecimal text. The
 * path overloads open the file read-only, letting other readers share it, and pass the stream on.
 * The stream overload hashes from the start and rewinds afterwards. With no argument, the running
 * executable is hashed.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;


namespace RalroVo
{
    public class Icono
    {

        public static string GetImageHash()
        {
            return HashFile(Application.ExecutablePath);
        }

        public static string GetImageHash(string fn)
        {
            return HashFile(fn);
        }
        public static string HashFile(string filePath)
        {
            using (FileStream stream =
              new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return HashFile(stream);
            }
        }
        public static string HashFile(FileStream stream)
        {
            StringBuilder sBuilder = new StringBuilder();
            // A null stream yields an empty string rather than an exception.
            if (stream != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                using (MD5 md5hash = MD5.Create())
                {
                    byte[] data = md5hash.ComputeHash(stream);

                    foreach (byte t in data)
                    {
                        // Two lowercase hex digits per byte, so the 16-byte digest becomes 32
                        // characters.
                        sBuilder.Append(t.ToString("x2"));
                    }

                }

                stream.Seek(0, SeekOrigin.Begin);
            }

            return sBuilder.ToString();
        }
    }
}
