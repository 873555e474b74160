/*
 * Keeps one shared instance that writes messages to System.Diagnostics.Trace, each prefixed with
 * the local time to the millisecond.
 */
using System;

namespace SFAdministrationTool
{
    /// <summary>
    /// プロセス共通のトレース出力。各行に時刻を付けて System.Diagnostics.Trace へ書き出す
    /// </summary>
    public sealed class TraceLog
    {
        private static TraceLog _theTrace = new TraceLog();

        public static TraceLog GetTrace()
        {
            return _theTrace;
        }

        private TraceLog()
        {
        }

        public void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + message);
        }

        public void TraceException(Exception ex)
        {
            // Writes the exception's full ToString text, stack trace included, as one timestamped
            // entry.
            Trace(ex.ToString());
        }
    }
}
