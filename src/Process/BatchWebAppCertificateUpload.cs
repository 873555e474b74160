/*
 * Internal instruction for importing a web application certificate; it accepts three extensions,
 * and the first one becomes its ProcessExt.
 */
namespace SFAdministrationTool.Process
{
    internal class BatchWebAppCertificateUpload : ProcessInstruction
    {

        public readonly string[] EXT = new string[] { ".pem", ".der", ".cer" };

        public const string NAME = "Import the server certificate";
        public const string NAME_ACCESSKEY = "WebApplication Server certificate";

        /// <summary>
        /// Joins the extensions as wildcard patterns: with "," it gives "*.pem,*.der,*.cer", and
        /// with ";" it gives "*.pem;*.der;*.cer".
        /// </summary>
        private string ConcatenateExt(string connector)
        {
            string retVal = string.Empty;
            foreach (var extension in EXT)
            {
                if (!string.IsNullOrEmpty(retVal))
                {
                    retVal += connector;
                }

                retVal += string.Format("*{0}", extension);
            }
            return retVal;
        }


        public BatchWebAppCertificateUpload(string path)
            : base(path)
        {
            this._ProcessExt = EXT[0];
            // The semicolon list forms the pattern part, because a file dialog filter separates
            // several patterns with semicolons.
            this._IOFilter = string.Format("Root cer files ({0})|{1}", ConcatenateExt(","), ConcatenateExt(";"));
            this._Name = NAME;
        }
    }
}
