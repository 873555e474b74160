/*
 * Instruction for checking the connection; it takes no path, its extension is empty, and its
 * filter keeps the base class's empty default.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 接続確認
    /// </summary>
    public class CheckConnectionInstruction : ProcessInstruction
    {
        public const string NAME = "Check the connection";
        public const string NAME_ACCESSKEY = "&Check the connection";
        public const string EXT = "";
        public CheckConnectionInstruction()
            : base(string.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = "";
        }
    }
}
