/*
 * Wraps TorvidexRijndeal with one fixed IV and key, so every password stored in the tool's files
 * is encrypted and decrypted the same way; null or empty input is returned unchanged without using
 * the cipher.
 */
namespace SFAdministrationTool.Encryption
{
    public class SFAdministrationToolEncryptor
    {
        private const string i_ = "IV_PLACEHOLDER00";
        private const string k_ = "KEY_PLACEHOLDER0";

        public static string ToEncryptedString(string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            TorvidexRijndeal cr = new TorvidexRijndeal(i_, k_);
            return cr.ToEncryptedString(input);
        }
        public static string ToDecryptedString(string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            TorvidexRijndeal cr = new TorvidexRijndeal(i_, k_);
            return cr.ToDecriptedString(input);
        }
    }
}
