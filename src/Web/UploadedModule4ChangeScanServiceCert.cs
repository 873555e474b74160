/*
 * Prepares the module that replaces a Stella device's scan service certificate. The controller
 * script comes from an embedded resource with the certificate's file name and password written in,
 * and the certificate file itself is copied next to the script.
 */
using System;
using System.Text;
using System.IO;

namespace SFAdministrationTool.Web
{
    class UploadedModule4ChangeScanServiceCert : UploadedModule
    {
        private string m_certPath;
        private string m_pass;
        
        public UploadedModule4ChangeScanServiceCert(string certPath, string pass)
        {
            m_certPath = certPath;
            m_pass = pass;
        }

        protected override int CreateController(string filePath)
        {
            // リソースファイルからスクリプトを読み込む
            byte[] bytes = Properties.Resources.change_scanservice_cert;
            string script = Encoding.UTF8.GetString(bytes);
            // スクリプト内の「PFX=」に証明書のファイル名、「PASS=」にパスワードを、シェルの引用符で囲んで埋め込む
            string certName = Path.GetFileName(m_certPath);
            // Replace fills every occurrence of PFX= and PASS=. Only the file name is embedded,
            // because CreateModels copies the certificate into the same folder, so a path
            // dir\my.pfx gives PFX='my.pfx'.
            script = script.Replace("PFX=", "PFX=" + ShellQuote(certName));
            script = script.Replace("PASS=", "PASS=" + ShellQuote(m_pass));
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
