/*
 * Turns strings into Base64 ciphertext and back with RijndaelManaged, using UTF-8 for the text and
 * for the IV and key given to the constructor.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace SFAdministrationTool.Encryption
{
    public class TorvidexRijndeal
    {
        public TorvidexRijndeal(string iv, string key)
        {
            CreateRijndealManage(iv, key);
        }

        public string ToEncryptedString(string str)
        {
            byte[] buffer = encoding_.GetBytes(str);
            byte[] dest = null;

            // Each call creates and disposes its own transform, so one instance can run several
            // conversions; the output is the Base64 form of the padded ciphertext.
            using (ICryptoTransform encryptor = rijndealManaged_.CreateEncryptor())
            {
                dest = encryptor.TransformFinalBlock(buffer, 0, buffer.Length);
            }//using
            return Convert.ToBase64String(dest);
        }

        public string ToDecriptedString(string str)
        {
            // Expects Base64 produced by ToEncryptedString with the same IV and key; text that is
            // not valid Base64 throws FormatException before any decryption.
            byte[] buffer = Convert.FromBase64String(str);
            byte[] dest = null;

            using (ICryptoTransform decryptor = rijndealManaged_.CreateDecryptor())
            {
                dest = decryptor.TransformFinalBlock(buffer, 0, buffer.Length);
            }//using
            return encoding_.GetString(dest);
        }

        private void CreateRijndealManage(string iv, string key)
        {
            rijndealManaged_ = new RijndaelManaged();
            // RijndaelManaged throws if the IV's UTF-8 byte length does not match the block size
            // or the key's length is not a valid key size, so the lengths of these strings matter.
            rijndealManaged_.IV = encoding_.GetBytes(iv);
            rijndealManaged_.Key = encoding_.GetBytes(key);
        }

        private RijndaelManaged rijndealManaged_
        {
            get;
            set;
        }

        private Encoding encoding_
        {
            get { return Encoding.UTF8; }
        }
    }
}
