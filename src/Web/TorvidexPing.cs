/*
 * Sends one Ping.Send echo to the address with the default timeout and returns true only for
 * IPStatus.Success. Any exception, such as an unresolvable host, goes to
 * TraceLog.GetTrace().TraceException and yields false.
 */
using System;
using System.Net.NetworkInformation;

namespace SFAdministrationTool.Web
{
    public class TorvidexPing
    {
        public static bool TryConnect(string address)
        {
            bool bret = false;

            try
            {
                using (Ping p = new Ping())
                {
                PingReply r;

                r = p.Send(address);

                // TimedOut and every other non-success status leave bret false.
                if (r.Status == IPStatus.Success)
                {
                    bret = true;
                }
                }
            }
            catch (Exception excp)
            {
                TraceLog.GetTrace().TraceException(excp);
            }

            return bret;
        }
    }
}
