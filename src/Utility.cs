/*
 * Helpers that read process-wide settings: whether the current thread's culture calls for a
 * right-to-left layout, and which culture was requested on the command line.
 */
using System;
using System.Globalization;

namespace SFAdministrationTool
{
    class Utility
    {

        public static bool isLayoutRightToLeftEnv()
        {
            bool ret = false;
            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Uses the parent culture's LCID, so a regional culture counts whenever its parent
            // matches.
            int LCID = cultureInfo.Parent.LCID;
            if (LCID == 0x0001) // 0x0001 - Arabic
            {
                ret = true;
            }
            return ret;
        }

        public static CultureInfo GetCultureInfoFromArgs()
        {
            CultureInfo ret = null;
            string[] cmdParams = Environment.GetCommandLineArgs();
            for (int i = 0; i < cmdParams.Length; i++)
            {
                // Only the value after the first "-l" is used, read as a numeric LCID; without the
                // flag the result is null.
                if (cmdParams[i] == "-l")
                {
                    int lcid = Int32.Parse(cmdParams[i + 1]);
                    ret = new CultureInfo(lcid);
                    break;
                }
            }
            return ret;
        }
    }
}
