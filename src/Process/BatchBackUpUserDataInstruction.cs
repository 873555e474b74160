/*
 * Instruction for exporting user data, with a .dat extension and no dialog filter; in
 * NAME_ACCESSKEY the ampersand makes E the Windows Forms access key.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// ユーザーのデータを一括でバックアップする命令
    /// </summary>
    public class BatchBackUpUserDataInstruction : ProcessInstruction
    {
        public const string NAME = "Export User Data";
        public const string NAME_ACCESSKEY = "&Export User Data";
        public const string EXT = ".dat";
        public BatchBackUpUserDataInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
