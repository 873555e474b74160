/*
 * Sends a version-up file from instruction.ProcessPath to /uploadmodule as a multipart POST with
 * UploadFile=upgrade, after connecting, confirming the host and logging in. Unlike the user-data
 * restore, it calls no CheckScanFrontVersion. The reply page is then handed to LoginSucceeded and
 * CheckWebError.
 */
using System.Collections.Generic;

using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebVerUpProcess
        : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/uploadmodule";
        }
        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("UploadFile", "upgrade"));
        }
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);

            TryToPingConnect();

            CheckHostIsScanFront();

            CheckScanFrontLogin();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);

            string filepath = instruction.ProcessPath;
            string ret_html = Client.UPLOAD(GetProcessPath(), filepath, postparams);

            WebMenuPage analized = Analizer.Analize(ret_html);
            LoginSucceeded(analized, ret_html);
            CheckWebError(analized, ret_html);
        }
    }
}
