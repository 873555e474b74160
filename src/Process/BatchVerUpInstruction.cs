/*
 * Instruction for a version update from a .bin file, with the filter "Bin files (*.bin)|*.bin";
 * BatchVerUpInstruction4Stella derives from it.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 一括ベリアップを要求する命令
    /// </summary>
    public class BatchVerUpInstruction : ProcessInstruction
    {
        public const string NAME = "Version Up";
        public const string NAME_ACCESSKEY = "&Version Up";
        public const string EXT = ".bin";
        public BatchVerUpInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Format("Bin files (*{0})|*{0}", EXT);
        }
    }
}
