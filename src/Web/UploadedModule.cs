/*
 * Builds an upload module file. Write makes a temporary working folder and asks the subclass to
 * write the controller script, named UploadedModuleInfo.ScriptName, into it. It then asks the
 * subclass to place its payload files beside the script, and packs the folder into outputFilePath
 * with TGZ.CreateTar. Subclasses report success with 0. Any other value stops Write early and is
 * returned unchanged, and no output file is written.
 */
using System;
using System.Diagnostics;
using System.IO;
using Torvidex.Util;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// アップロードモジュールファイルの作成を担う
    /// </summary>
    abstract class UploadedModule
    {
        abstract protected int CreateController(string filePath);
        abstract protected int CreateModels(string folderPath);
        /// <summary>
        /// アップロードモジュールを作成
        /// </summary>
        public int Write(string outputFilePath)
        {
            // 作業フォルダ作成
            string tmpDirName = "SFUMVersionUp" + DateTime.Now.ToString("yyMMddHHmmss");
            string tmpDirPath = Path.Combine(Path.GetTempPath(), tmpDirName);
            TraceLog.GetTrace().Trace("CreateDirectory");
            Directory.CreateDirectory(tmpDirPath);
            try
            {

            // コントローラのファイルパスを作る
            TraceLog.GetTrace().Trace("CreateController");
            int retCode = CreateController(Path.Combine(tmpDirPath, UploadedModuleInfo.ScriptName));
            if (retCode != 0)
            {
                // 生成失敗
                return retCode;
            }

            // モジュールファイルの作成
            TraceLog.GetTrace().Trace("CreateModels");
            retCode = CreateModels(tmpDirPath);
            if (retCode != 0)
            {
                return retCode;
            }

            TraceLog.GetTrace().Trace("CreateTar");
            TGZ.CreateTar(outputFilePath, tmpDirPath);

            return 0;
            }
            finally
            {
                // 中間フォルダの削除（失敗したときも）
                Directory.Delete(tmpDirPath, true);
            }
        }

        /// <summary>
        /// Encloses a value in the shell's single quotes, so the script reads it as one word as it is.
        /// </summary>
        protected static string ShellQuote(string value)
        {
            // Each embedded quote becomes an end quote, an escaped quote and a new opening quote,
            // so a'b becomes 'a'\''b' and an empty value becomes ''.
            return "'" + value.Replace("'", "'\\''") + "'";
        }
    }
}
