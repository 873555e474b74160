/*
 * Instruction that records where an all-settings backup goes, with a .dat extension and no file
 * dialog filter; in NAME_ACCESSKEY the ampersand marks the Windows Forms access key.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 装着されているサービスの設定を一括でバックアップする命令
    /// </summary>
    public class BatchBackUpAllSettingsInstruction : ProcessInstruction
    {
        public const string NAME = "Backup All Settings";
        public const string NAME_ACCESSKEY = "&Backup All Settings";
        public const string EXT = ".dat";
        public BatchBackUpAllSettingsInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Empty;
        }
    }
}
