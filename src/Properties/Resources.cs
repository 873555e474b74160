/*
 * Reads files embedded in the assembly as manifest resources named SFAdministrationTool.Properties
 * plus the file name. It returns the bytes of the controller scripts, and the license text decoded
 * as UTF-8. Every property access reads the stream again, so each caller gets its own new array.
 */
using System.IO;
using System.Text;

namespace SFAdministrationTool.Properties
{
    /// <summary>
    /// 埋め込みリソース (Properties フォルダのファイル) を取得する
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// SharpZipLib のライセンス文
        /// </summary>
        internal static string COPYING
        {
            // Encoding.UTF8.GetString keeps a leading byte order mark as a character in the
            // returned string.
            get { return Encoding.UTF8.GetString(GetResource("COPYING")); }
        }

        /// <summary>
        /// Version up モジュールのコントローラスクリプト
        /// </summary>
        internal static byte[] update_stella_system
        {
            get { return GetResource("update_stella_system.sh"); }
        }

        /// <summary>
        /// スキャンサービスのサーバー証明書を入れ替えるコントローラスクリプト
        /// </summary>
        internal static byte[] change_scanservice_cert
        {
            get { return GetResource("change_scanservice_cert.sh"); }
        }

        /// <summary>
        /// Web アプリケーションの証明書を入れ替えるコントローラスクリプト
        /// </summary>
        internal static byte[] certificate_for_application
        {
            get { return GetResource("certificate_for_application.sh"); }
        }

        private static byte[] GetResource(string name)
        {
            // The name must match the embedded file exactly, extension included; for an unknown
            // name GetManifestResourceStream returns null and CopyTo then throws
            // NullReferenceException.
            using (Stream st = typeof(Resources).Assembly.GetManifestResourceStream("SFAdministrationTool.Properties." + name))
            using (MemoryStream ms = new MemoryStream())
            {
                st.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
