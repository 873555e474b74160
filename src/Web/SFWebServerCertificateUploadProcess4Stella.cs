/*
 * Checks a server certificate file locally before it goes to a Stella-type device. PreUpload
 * requires a PFX file that opens with the given password and holds a private key.
 * CreateUploadedModule wraps the file and password in an UploadedModule4ChangeScanServiceCert for
 * the base class to upload. Every rejection throws an AdminToolException with the DisConnect
 * status.
 */
using System.Security.Cryptography.X509Certificates;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Web
{
    class SFWebServerCertificateUploadProcess4Stella : SFWebAdminBatchProcess4StellaUpload
    {
        protected override UploadedModule CreateUploadedModule(ProcessInstruction instruction)
        {
            // The instruction must be a BatchServerCertificateUpload; any other type makes this
            // cast throw InvalidCastException.
            BatchServerCertificateUpload upload = (BatchServerCertificateUpload)instruction;
            UploadedModule module = new UploadedModule4ChangeScanServiceCert(upload.ProcessPath, upload.Password);
            return module;
        }

        protected override void PreUpload(ScanFront scanfront, ProcessInstruction instruction)
        {
            BatchServerCertificateUpload upload = (BatchServerCertificateUpload)instruction;
            // The three checks run in this order and the first failure throws: file type, then
            // password, then private key. The type check reads the file's content type without
            // needing the password.
            if (!IsValidCertificateType(upload.ProcessPath))
            {
                // 不正な証明書
                throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_INVALID_FILE_FORMAT), CurrentStatus.DisConnect, AdminToolException.ERROR_INVALID_FILE_FORMAT);
            }

            X509Certificate2 cert = null;
            if (!IsValidPassword(upload.ProcessPath, upload.Password, out cert))
            {
                // パスワードが誤っている
                throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_SERVERCERT_PASSWORD_INVALID), CurrentStatus.DisConnect, AdminToolException.ERROR_SERVERCERT_PASSWORD_INVALID);
            }

            // cert is not null here, because IsValidPassword returns true only after the
            // constructor has succeeded.
            if (!cert.HasPrivateKey)
            {
                // 不正な証明書
                throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_INVALID_FILE_FORMAT), CurrentStatus.DisConnect, AdminToolException.ERROR_INVALID_FILE_FORMAT);
            }
        }
        private bool IsValidCertificateType(string certificatePath)
        {
            // 証明書の種類が PFX であるか判定
            X509ContentType type = X509Certificate2.GetCertContentType(certificatePath);
            return (type == X509ContentType.Pfx);
        }
        private bool IsValidPassword(string certificatePath, string password, out X509Certificate2 cert)
        {
            // フォルダからの証明書読み込みを行う中でパスワードチェックが入るため
            // 別に開く必要がある
            cert = null;
            try
            {
                cert = new X509Certificate2(certificatePath, password);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // Only CryptographicException counts as a wrong password; any other exception from
                // opening the file propagates to the caller.
                return false;
            }
            return true;
        }
    }
}
