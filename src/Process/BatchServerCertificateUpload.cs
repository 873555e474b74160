/*
 * Internal instruction for importing a .pfx server certificate, with the filter "Cer files
 * (*.pfx)|*.pfx".
 */
namespace SFAdministrationTool.Process
{
    internal class BatchServerCertificateUpload : ProcessInstruction
    {

        public const string NAME = "Import the server certificate";
        public const string NAME_ACCESSKEY = "Server certificate";
        public const string EXT = ".pfx";

        /// <summary>
        /// A public field that stays empty until a caller sets it, and that travels with the
        /// instruction.
        /// </summary>
        public string Password = string.Empty;

        public BatchServerCertificateUpload(string path)
            : base(path)
        {
            this._Name = NAME;
            this._ProcessExt = EXT;
            this._IOFilter = string.Format("Cer files (*{0})|*{0}", EXT);
        }
    }
}
