/*
 * Uploads a user data file from instruction.ProcessPath to /upload as a multipart POST, after
 * connecting, confirming the host, checking its version and logging in; the reply page is then
 * handed to LoginSucceeded and CheckWebError.
 */
using System.Collections.Generic;

using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebRestoreUserDataProcess
        : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/upload";
        }
        protected virtual void MakePostParams(List<PostParam> postparams, bool bOverWrite)
        {
            postparams.Add(new PostParam("UploadFile", "user"));

            // scanfront.OverWrite becomes '1' or '0', so true sends overwrite=1 next to
            // UploadFile=user.
            string overwrite = bOverWrite ? "1" : "0";
            postparams.Add(new PostParam("overwrite", overwrite));
        }
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);

            TryToPingConnect();

            CheckHostIsScanFront();

            CheckScanFrontVersion();

            CheckScanFrontLogin();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams, scanfront.OverWrite);

            // The file path comes from the instruction, and UPLOAD streams that file as the file
            // part of the body.
            string filepath = instruction.ProcessPath;
            string ret_html = Client.UPLOAD(GetProcessPath(), filepath, postparams);

            WebMenuPage analized = Analizer.Analize(ret_html);
            LoginSucceeded(analized, ret_html);
            CheckWebError(analized, ret_html);
        }
    }
}
