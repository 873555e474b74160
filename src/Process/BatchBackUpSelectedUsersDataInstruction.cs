/*
 * Instruction for exporting the selected users' data with a .dat extension and no filter; its NAME
 * is the same as BatchBackUpUserDataInstruction's, so the label alone does not tell them apart.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 選択したユーザーのデータを一括でバックアップする命令
    /// </summary>
    public class BatchBackUpSelectedUsersDataInstruction : ProcessInstruction
    {
        public const string NAME = "Export User Data";
        public const string EXT = ".dat";
        public BatchBackUpSelectedUsersDataInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
