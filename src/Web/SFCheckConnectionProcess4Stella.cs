/*
 * Checks one device in two steps, CheckConnection then CheckScanFrontLogin, both from the base
 * class and each traced first; the login check runs only after CheckConnection returns.
 */
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// 接続確認: 疎通と機種を確認し、管理者でログインできるかを確かめる
    /// </summary>
    class SFCheckConnectionProcess4Stella
        : SFWebAdminBatchProcess4Stella
    {
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            TraceLog.GetTrace().Trace("CheckConnection");
            CheckConnection(scanfront);

            TraceLog.GetTrace().Trace("CheckScanFrontLogin");
            CheckScanFrontLogin(scanfront);
        }
    }
}
