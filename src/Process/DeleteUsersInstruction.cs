/*
 * Instruction for deleting selected users; like CheckConnectionInstruction, it has no path,
 * extension or filter.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// ユーザ情報を削除する命令
    /// </summary>
    public class DeleteUsersInstruction : ProcessInstruction
    {
        public const string NAME = "Delete Selected User";
        public const string EXT = "";
        public DeleteUsersInstruction()
            : base(string.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = "";
        }
    }
}
