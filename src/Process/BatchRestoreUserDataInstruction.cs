/*
 * Instruction for importing user data from a file; unlike the export instructions it sets a .dat
 * dialog filter, so a file chooser can show only that extension.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// ユーザーデータを一括で書き換える命令
    /// </summary>
    public class BatchRestoreUserDataInstruction : ProcessInstruction
    {
        public const string NAME = "Import User Data";
        public const string NAME_ACCESSKEY = "&Import User Data";
        public const string EXT = ".dat";
        public BatchRestoreUserDataInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
