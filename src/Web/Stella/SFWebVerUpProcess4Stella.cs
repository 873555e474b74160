/*
 * For Stella-type devices, gives the base upload process a module that packs the update script
 * with the version-up file from instruction.ProcessPath.
 */
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web.Stella
{
    class SFWebVerUpProcess4Stella : SFWebAdminBatchProcess4StellaUpload
    {
        protected override UploadedModule CreateUploadedModule(ProcessInstruction instruction)
        {
            UploadedModule module = new UploadedModule4VersionUp(instruction.ProcessPath);
            return module;
        }
    }
}
