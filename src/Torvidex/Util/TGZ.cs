/*
 * Packs every file under a folder into a tar archive, optionally gzip-compressed, with entry names
 * relative to that folder. Both public methods add a trailing backslash to the folder path and
 * open the output for overwrite. They then hand the archive to AddDirectoryFilesToTar, which walks
 * the tree depth-first.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Torvidex.Util
{
    /// <summary>
    /// SharpZipLib を使い、GZip (Tar.GZ) ファイルを作成する。
    /// </summary>
    public static class TGZ
    {
        /// <summary>
        /// GZip (Tar.GZ) を作成する。
        /// </summary>
        /// <param name="tar">TarGZipファイル名</param>
        /// <param name="sourceDirectory">GZip に含める末端にファイルの存在するフォルダへパス</param>
        public static void CreateTarGzip(string tar, string sourceDirectory) {
            // The trailing separator makes the root prefix include the backslash, so entry names
            // come out as "sub\a.txt" rather than "\sub\a.txt".
            if (!sourceDirectory.EndsWith(@"\")) {
                sourceDirectory += @"\";
            }
            // FileMode.Create replaces any existing file of that name. The using blocks dispose in
            // reverse order, so the tar archive is closed before the streams beneath it.
            using (FileStream strm = new FileStream(tar, FileMode.Create, FileAccess.Write, FileShare.None))
            using (Stream gzStrm = new GZipOutputStream(strm))
            using (TarArchive tarArchive = TarArchive.CreateOutputTarArchive(gzStrm)) {
                tarArchive.SetKeepOldFiles(true);
                AddDirectoryFilesToTar(tarArchive, sourceDirectory, sourceDirectory, true);
            }
        }

        /// <summary>
        /// Tar を作成する。
        /// </summary>
        /// <param name="tar">Tarファイル名</param>
        /// <param name="sourceDirectory">Tar に含める末端にファイルの存在するフォルダへパス</param>
        public static void CreateTar(string tar, string sourceDirectory) {
            if (!sourceDirectory.EndsWith(@"\")) {
                sourceDirectory += @"\";
            }
            // The same as CreateTarGzip but without the gzip layer, so the file holds a plain tar.
            using (FileStream strm = new FileStream(tar, FileMode.Create, FileAccess.Write, FileShare.None))
            using (TarArchive tarArchive = TarArchive.CreateOutputTarArchive(strm)) {
                tarArchive.SetKeepOldFiles(true);
                AddDirectoryFilesToTar(tarArchive, sourceDirectory, sourceDirectory, true);
            }
        }
        /// <summary>
        /// tar データ生成部コア。Directory を再帰的に探索する。
        /// </summary>
        /// <param name="tarAchive">tar を書くためのオブジェクト</param>
        /// <param name="rootDirectory">置き換えるディレクトリパス</param>
        /// <param name="sourceDirectory">今回探す対象のディレクトリパス</param>
        /// <param name="recurse">再帰処理のフラグ True にてディレクトリを再帰的に走査する。</param>
        private static void AddDirectoryFilesToTar(TarArchive tarAchive, string rootDirectory, string sourceDirectory, bool recurse)
        {
            // With recurse false nothing is written at all, since both the folder walk and the
            // file loop sit inside this branch.
            if (recurse)
            {
                string[] directories=Directory.GetDirectories(sourceDirectory);
                foreach (string directory in directories)
                {
                    // Subfolders are handled before this folder's own files, so deeper files
                    // appear earlier in the archive.
                    AddDirectoryFilesToTar(tarAchive, rootDirectory, directory, recurse);
                }
                string[] fileList = Directory.GetFiles(sourceDirectory);

                TarEntry tarEntry;
                foreach (string file in fileList)
                {
                    // Only files get entries, so empty folders leave nothing in the archive.
                    tarEntry = TarEntry.CreateEntryFromFile(file);
                    // Take out root directory part from path for tar Entry name
                    tarEntry.Name = file.Remove(0, rootDirectory.Length);
                    // For example, root "C:\in\" and file "C:\in\sub\a.txt" give the entry name
                    // "sub\a.txt".
                    tarAchive.WriteEntry(tarEntry, true);
                }
            }
        }
    }
}
