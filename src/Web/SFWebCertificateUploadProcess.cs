/*
 * Uploads a certificate archive to the device's /upload path, reusing the client and checks it
 * inherits from the restore process. Process_Core connects and verifies the host, login and
 * version. It then posts the file with an UploadFile=certificates field and checks the returned
 * page.
 */
using System.Collections.Generic;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebCertificateUploadProcess : SFWebRestoreProcess
    {
        protected override string GetProcessPath()
        {
            return "/upload";
        }

        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            postparams.Add(new PostParam("UploadFile", "certificates"));
        }

        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            // InitClient prepares Client, which the checks and the upload below rely on, so it
            // must run first.
            InitClient(scanfront);
            TryToPingConnect();
            CheckHostIsScanFront();
            CheckScanFrontLogin();
            CheckScanFrontVersion();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);

            string zipfilepath = instruction.ProcessPath;

            string htmlpage = Client.UPLOAD(GetProcessPath(), zipfilepath, postparams);

            // The response is classified once, and that result is passed to each of the three
            // checks that follow.
            WebMenuPage menupage = Analizer.Analize(htmlpage);

            CheckSupportCertificate(htmlpage, menupage);

            LoginSucceeded(menupage, htmlpage);

            CheckWebError(menupage, htmlpage);
        }
    }
}
