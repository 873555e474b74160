/*
 * Instruction for restoring all settings from a .dat file.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 全てのデータを一括で書き換える命令
    /// </summary>
    public class BatchRestoreAllSettingsInstruction : ProcessInstruction
    {
        public const string NAME = "Restore All Settings";
        public const string NAME_ACCESSKEY = "&Restore All Settings";
        public const string EXT = ".dat";
        public BatchRestoreAllSettingsInstruction(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            // Builds "Dat files (*.dat)|*.dat", the description|pattern form that a Windows Forms
            // file dialog filter takes.
            this._IOFilter = string.Format("Dat files (*{0})|*{0}", EXT);
        }
    }
}
