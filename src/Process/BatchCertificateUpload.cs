/*
 * Defines the process instruction that imports certificate files: the base class gets its display
 * name, the .cer extension it handles and a file dialog filter.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// 証明書を一括でアップロードする命令
    /// </summary>
    public class BatchCertificateUpload : ProcessInstruction
    {
        public const string NAME = "Import certificate";
        public const string NAME_ACCESSKEY = "I&mport certificate";
        public const string EXT = ".cer";
        public BatchCertificateUpload(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            // With EXT .cer the filter becomes "Cer files (*.cer)|*.cer".
            this._IOFilter = string.Format("Cer files (*{0})|*{0}", EXT);
        }
    }
}
