/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, exchanging ciphertext as Base64, and
 * reads a pair of values from an XML config file. Both directions derive the same 32-byte key from
 * PasswordHash and SaltKey and use VIKey as the IV, so text encrypted by Encrypt can only be read
 * back by Decrypt with the same three values.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using AtlasRec.Negocio.Helpers;
using System.Xml;

namespace EvraTix
{
    public class Criptografia
    {

        public static string Encrypt(string plainText)
        {
            Byte[] passwordBytes = UTF8Encoding.UTF8.GetBytes(plainText);
            var password = new Rfc2898DeriveBytes(PasswordHash, ASCIIEncoding.ASCII.GetBytes(SaltKey));
            // Rfc2898DeriveBytes runs PBKDF2 over the passphrase and ASCII salt, and the 32 bytes
            // it yields give a 256-bit key.
            var key = password.GetBytes(32);
            // Zero padding fills the last block with zero bytes, e.g. a 5-byte input becomes one
            // 16-byte block, which is 24 Base64 characters.
            var descriptografia = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            ICryptoTransform encryptTransform = descriptografia.CreateEncryptor(key, ASCIIEncoding.ASCII.GetBytes(VIKey));
            byte[] encryptedText;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptTransform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(passwordBytes, 0, passwordBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // Read only after FlushFinalBlock, so the array includes the last padded
                    // block.
                    encryptedText = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }

            return Convert.ToBase64String(encryptedText);
        }

        public static string Decrypt(string encryptedText)
        {
            byte[] cryptoPass = Convert.FromBase64String(encryptedText);
            var password = new Rfc2898DeriveBytes(PasswordHash, ASCIIEncoding.ASCII.GetBytes(SaltKey));
            var key = password.GetBytes(32);
            // No padding mode here, because the zero bytes added by Encrypt are stripped by hand
            // below.
            var descriptografia = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };
            ICryptoTransform decryptTransform = descriptografia.CreateDecryptor(key, ASCIIEncoding.ASCII.GetBytes(VIKey));
            string psssword = "";

            using (MemoryStream memoryStream = new MemoryStream(cryptoPass))
            {
                using (CryptoStream csDecryptar = new CryptoStream(memoryStream, decryptTransform, CryptoStreamMode.Read))
                {
                    byte[] passwordBytes = new byte[cryptoPass.Length];
                    int decryptedByteCount = csDecryptar.Read(passwordBytes, 0, passwordBytes.Length);
                    memoryStream.Close();
                    csDecryptar.Close();
                    // Trimming NULs removes the zero padding, so a plaintext that itself ended in
                    // NUL characters comes back without them.
                    psssword = UTF8Encoding.UTF8.GetString(passwordBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
                }
            }

            return psssword;
        }


        public static string LerConfig()
        {
            var path = AppSettingsProvider.Get("PathConfig").ToString();

            XmlDocument doc = new XmlDocument();
            // A null resolver keeps external DTDs and entities from being fetched while loading.
            doc.XmlResolver = null;
            doc.Load(path);

            foreach (XmlElement xmlElement in doc.DocumentElement)
            {
                if (xmlElement.Name == "appSettings")
                {
                    // Joins the value attribute of the first and last child of appSettings with
                    // "|"; with a single child, the same value appears on both sides.
                    return xmlElement.FirstChild.Attributes["value"].Value + "|" + xmlElement.LastChild.Attributes["value"].Value;

                }
            }
            // Returned when the root has no appSettings element.
            return "";
        }


        /// <summary>
        /// Shared by Encrypt and Decrypt; changing any of these makes existing ciphertext
        /// unreadable, and VIKey's ASCII bytes must be 16 long to serve as the IV.
        /// </summary>
        private static readonly string PasswordHash = "<PASSWORD_HASH>";
        private static readonly string SaltKey = "<SALT_KEY>";
        private static readonly string VIKey = "<VI_KEY_16BYTES>";
    }

}
