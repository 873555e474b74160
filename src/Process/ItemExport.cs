/*
 * Instruction for exporting data to a .dat file at the given path, with a filter that limits the
 * file dialog to .dat files.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 項目エクスポート
    /// </summary>
    public class ItemExport : ProcessInstruction
    {
        public const string NAME = "Export Data";
        public const string EXT = ".dat";
        public ItemExport(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
