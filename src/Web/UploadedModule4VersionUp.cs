/*
 * Prepares the version-up module. The update script resource is written as is, with no values
 * filled in, and the version-up file is copied into the working folder under its own file name.
 */
using System;
using System.IO;
using Torvidex.Util;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// Version up モジュールファイルの作成を担う
    /// </summary>
    class UploadedModule4VersionUp : UploadedModule
    {
        private string m_versionUpFilePath;
        
        /// <summary>
        /// Version up モジュールファイルを作成
        /// </summary>
        /// <param name="versionUpFilePath">version up モジュールファイルのパス</param>
        public UploadedModule4VersionUp(string versionUpFilePath)
        {
            m_versionUpFilePath = versionUpFilePath;
        }

        protected override int CreateController(string filePath)
        {
            // 新規に起動するスクリプトのファイルを作成
            byte[] bytes = Properties.Resources.update_stella_system;
            File.WriteAllBytes(filePath, bytes);
            return 0;
        }
        /// <summary>
        /// Copies without overwriting into the folder that Write has just created; the file keeps
        /// its original name.
        /// </summary>
        protected override int CreateModels(string folderPath)
        {
            // version upモジュールファイルを作業フォルダにコピー
            File.Copy(m_versionUpFilePath, Path.Combine(folderPath, Path.GetFileName(m_versionUpFilePath)));
            return 0;
        }
    }
}
