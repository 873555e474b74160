/*
 * Subclass that hides the base EXT with its own and sets the extension and filter again after the
 * base constructor has already set them.
 */
namespace SFAdministrationTool.Process
{
    public class BatchVerUpInstruction4Stella : BatchVerUpInstruction
    {
        public new const string EXT = ".bin";
        public BatchVerUpInstruction4Stella(string path)
            : base(path)
        {
            _ProcessExt = EXT;
            _IOFilter = string.Format("Bin files (*{0})|*{0}", EXT);
        }
    }
}
