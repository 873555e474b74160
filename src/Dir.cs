/*
 * Finds the two directories the tool works from: the folder of the running program's entry
 * assembly, and a per-user data folder under the roaming application data directory that is
 * created on first use.
 */
using System;
using System.IO;
using System.Reflection;
using SFAdministrationTool.UI;

namespace SFAdministrationTool
{
    public class Dir
    {
        /// <summary>
        /// プログラムが存在するディレクトリ
        /// </summary>
        public static string ProgramDir
        {
            get
            {
                Assembly asm = Assembly.GetEntryAssembly();
                string path = asm.Location;

                // Ends with a backslash so callers can append a file name directly.
                string dir = Path.GetDirectoryName(path) + "\\";
                return dir;
            }
        }
        /// <summary>
        /// UIのデータを保存するディレクトリ
        /// </summary>
        public static string SaveDataFileDir
        {
            get
            {
                try
                {

                    string commonDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // A fixed subfolder below the user's roaming application data folder.
                    string path = Path.Combine(commonDir, "Selnevel Electronics\\SFAdminToolForSF400\\");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    return path;
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and shown, and an empty string is returned
                    // instead of an exception, so callers must handle an empty path.
                    TraceLog.GetTrace().TraceException(ex);
                    NormeVik.Show(ex.Message);
                    return string.Empty;
                }
            }
        }
    }
}
