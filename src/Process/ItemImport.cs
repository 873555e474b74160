/*
 * Instruction for importing data from a .dat file at the given path, with a filter that limits the
 * file dialog to .dat files.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 項目インポート
    /// </summary>
    public class ItemImport : ProcessInstruction
    {
        public const string NAME = "Import Data";
        public const string EXT = ".dat";
        public ItemImport(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
