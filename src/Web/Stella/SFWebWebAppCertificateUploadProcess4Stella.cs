/*
 * For Stella-type devices, gives the base upload process a module that packs the certificate
 * script with the certificate file from instruction.ProcessPath.
 */
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web.Stella
{
    class SFWebWebAppCertificateUploadProcess4Stella : SFWebAdminBatchProcess4StellaUpload
    {
        protected override UploadedModule CreateUploadedModule(ProcessInstruction instruction)
        {
            UploadedModule module = new UploadedModule4WebAppCertificate(instruction.ProcessPath);
            return module;
        }
    }
}
