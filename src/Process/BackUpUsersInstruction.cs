/*
 * Instruction for backing up selected users; it keeps the given path, uses the .dat extension and
 * sets no file dialog filter.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// ユーザ情報をバックアップする命令
    /// </summary>
    public class BackUpUsersInstruction : ProcessInstruction
    {
        public const string NAME = "Backup Selected User";
        public const string EXT = ".dat";
        public BackUpUsersInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            _ProcessExt = EXT;
            _IOFilter = string.Empty;
        }
    }
}
