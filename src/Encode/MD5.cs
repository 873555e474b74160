/*
 * Computes MD5 digests of byte ranges or of ASCII-encoded strings and returns them either as
 * 16-byte arrays or as lowercase hex strings; every helper ends in ToMD5ByteArray.
 */
using System.Security.Cryptography;
using System.Text;

namespace SFAdministrationTool.Encode
{
    public class MD5
    {
        /// <summary>
        /// 指定のStringに対するMD5を求め16進数の文字列を返す
        /// </summary>
        public static string ToMD5String(string strInput)
        {
            // Encoding.ASCII turns each non-ASCII character into '?', so strings that differ only
            // in such characters hash alike.
            byte[] buf = System.Text.Encoding.ASCII.GetBytes(strInput);
            return ByteArrayToMD5String(buf, 0, buf.Length);
        }

        /// <summary>
        /// 指定のStringに対するMD5を求めその値をバイト配列で返す
        /// </summary>
        public static byte[] StringToMD5ByteArray(string strInput)
        {
            byte[] buf = System.Text.Encoding.ASCII.GetBytes(strInput);
            return ToMD5ByteArray(buf, 0, buf.Length);
        }

        /// <summary>
        /// 指定のバイト配列に対するMD5を求め16進数の文字列を返す
        /// </summary>
        public static string ByteArrayToMD5String(byte[] buffer, int offset, int count)
        {
            byte[] buf = ToMD5ByteArray(buffer, offset, count);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in buf)
            {
                // "x2" gives two lowercase hex digits per byte, e.g. 0x0A becomes "0a", so the
                // result is always 32 characters.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 指定のバイト配列に対するMD5を求めその値をバイト配列で返す
        /// </summary>
        public static byte[] ToMD5ByteArray(byte[] buffer, int offset, int count)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] buf = md5.ComputeHash(buffer, offset, count);
            return buf;
        }
    }
}
