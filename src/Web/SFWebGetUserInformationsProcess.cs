/*
 * Reads the device's user list. DownLoadProcess clears scanfront.User, connects and checks the
 * host and its version, then downloads user.xml from /download into a new temporary file.
 * Process_Core loads that file with AddUserFromFile. The temporary file is removed on every path,
 * by DownLoadProcess when it throws and by Process_Core's finally block otherwise.
 */
using System.Collections.Generic;

using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebGetUserInformationsProcess
        : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/download";
        }
        protected virtual void MakePostParams(List<PostParam> postparams)
        {
            // DOWNLOAD puts this in the query string, so the request goes to
            // /download/?fn=user.xml.
            postparams.Add(new PostParam("fn", "user.xml"));
        }
        protected string DownLoadProcess(ScanFront scanfront, ProcessInstruction instruction)
        {
            // Cleared first, so a failure at any later step leaves the list empty rather than
            // holding users from an earlier read.
            scanfront.User.Clear();
            TraceLog.GetTrace().Trace("scanfront.User.Clear()");

            InitClient(scanfront);
            TraceLog.GetTrace().Trace("InitClient(scanfront)");

            TryToPingConnect();

            TraceLog.GetTrace().Trace("TryToPingConnect();");
            CheckHostIsScanFront();
            TraceLog.GetTrace().Trace("CheckHostIsScanFront();");

            CheckScanFrontVersion();
            TraceLog.GetTrace().Trace("CheckScanFrontVersion();");

            GetScanFrontVersions(scanfront);

            // GetTempFileName creates an empty file with a unique name, and DOWNLOAD overwrites it
            // when the server sends an attachment.
            string userfile = System.IO.Path.GetTempFileName();

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams);
            TraceLog.GetTrace().Trace("MakePostParams(postparams);");

            try
            {
            string ret_html = Client.DOWNLOAD(GetProcessPath(), userfile, postparams);

            // A non-empty string means the server sent a page instead of an attachment, so that
            // page is parsed and passed to LoginSucceeded and CheckWebError.
            if (ret_html != string.Empty)
            {
                TraceLog.GetTrace().Trace("retHTML != string.Empty");
                WebMenuPage analized = _Analizer.Analize(ret_html);
                LoginSucceeded(analized, ret_html);
                CheckWebError(analized, ret_html);
            }
            }
            catch
            {
                // The caller deletes the file only when it gets its name back.
                System.IO.File.Delete(userfile);
                throw;
            }
            return userfile;
        }
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            string userfile = string.Empty;

            try
            {
                userfile = DownLoadProcess(scanfront, instruction);
                if (System.IO.File.Exists(userfile) == false)
                {
                    throw new AdminToolException(BelreLio.GetLoc().Loc("File is not found"), CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_TARGET_FILE_NOT_FOUND);
                }
                scanfront.AddUserFromFile(userfile);
            }
            finally
            {
                // If DownLoadProcess threw, userfile is still the empty string, File.Exists
                // returns false and nothing is deleted here, because DownLoadProcess has already
                // removed its file.
                if (System.IO.File.Exists(userfile) == true)
                {
                    System.IO.File.Delete(userfile);
                }
            }
        }
    }
}
