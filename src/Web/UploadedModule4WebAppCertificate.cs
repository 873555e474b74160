/*
 * Prepares the web application certificate module. The certificate script resource gets the
 * certificate's file name written in after CERT_FILE=, and the certificate file is copied into the
 * working folder under that same name, so the script and the file refer to the same name.
 */
using System;
using System.Text;
using System.IO;

namespace SFAdministrationTool.Web
{
    class UploadedModule4WebAppCertificate : UploadedModule
    {
        private string m_certPath;

        public UploadedModule4WebAppCertificate(string certPath)
        {
            m_certPath = certPath;
        }

        protected override int CreateController(string filePath)
        {
            // リソースファイルからスクリプトを読み込む
            byte[] bytes = Properties.Resources.certificate_for_application;
            string script = Encoding.UTF8.GetString(bytes);
            // スクリプト内の「CERT_FILE=」に、証明書のファイル名をシェルの引用符で囲んで埋め込む
            string certName = Path.GetFileName(m_certPath);
            // Every occurrence of CERT_FILE= is filled, so for example a path ending in web.crt
            // gives CERT_FILE='web.crt'.
            script = script.Replace("CERT_FILE=", "CERT_FILE=" + ShellQuote(certName));
            // スクリプトを出力（BOMなし）
            File.WriteAllText(filePath, script, new UTF8Encoding(false));
            return 0;
        }
        protected override int CreateModels(string folderPath)
        {
            // 証明書のファイルを作業フォルダにコピーする
            File.Copy(m_certPath, Path.Combine(folderPath, Path.GetFileName(m_certPath)));
            return 0;
        }
    }
}
