/*
 * Deletes every active user of the given device in one form POST to the web menu, after connecting
 * and confirming the host; the reply page is then parsed once and handed to LoginSucceeded and
 * then CheckWebError.
 */
using System;
using System.Collections.Generic;

using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.Web
{
    public class SFWebDeleteUsersProcess
        : SFWebAdminBatchProcess
    {
        protected override string GetProcessPath()
        {
            return "/usermgmt/deluser";
        }
        /// <summary>
        /// Adds one chkuser parameter per GUID in list order, so GUIDs g1 and g2 produce the body
        /// 'chkuser=g1&amp;chkuser=g2', and an empty list yields an empty body.
        /// </summary>
        protected virtual void MakePostParams(List<PostParam> postparams, List<string> deleteuserlist)
        {
            foreach (string guid in deleteuserlist)
            {
                postparams.Add(new PostParam("chkuser", guid));
            }
        }
 
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            InitClient(scanfront);

            TryToPingConnect();

            CheckHostIsScanFront();

            List<string> deleteuserlist = new List<string>();
            // Only users whose Active flag is true are collected; the others are left out of the
            // request and are not deleted.
            foreach (SFUser user in scanfront.User)
            {
                if (user.Active == true)
                {
                    deleteuserlist.Add(user.Guid);
                }
            }

            List<PostParam> postparams = new List<PostParam>();
            MakePostParams(postparams, deleteuserlist);

            string ret = Client.POST(GetProcessPath(), postparams);

            WebMenuPage analized = _Analizer.Analize(ret);
            LoginSucceeded(analized, ret);
            CheckWebError(analized, ret);

        }
    }
}
