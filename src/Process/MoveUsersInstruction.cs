/*
 * Instruction for moving user data, built with an empty path, a .dat extension and no filter.
 */
using Torvidex.Util;

namespace SFAdministrationTool.Process
{
    /// <summary>
    /// ユーザ情報の移行を行う命令
    /// </summary>
    public class MoveUsersInstruction : ProcessInstruction
    {
        /// <summary>
        /// Lists, in this order, three of the instruction classes: selected-user backup, user-data
        /// restore and user deletion.
        /// </summary>
        public enum CurrentInstruction
        {
            BatchBackUpSelectedUsersDataInstruction,
            BatchRestoreUserDataInstruction,
            DeleteUsersInstruction,
        }

        public const string NAME = "Move User Data";
        public const string EXT = ".dat";
        public MoveUsersInstruction()
            : base(string.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
