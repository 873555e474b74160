/*
 * Instruction for fetching users' information, built with an empty path and with no extension or
 * dialog filter.
 */
namespace SFAdministrationTool.Process
{
    public class GetUserInformationsInstruction : ProcessInstruction
    {
        public const string NAME = "Get users information";
        public const string EXT = "";
        public GetUserInformationsInstruction() 
            : base(string.Empty)
        {
            this._Name = NAME;
            this._ProcessExt = "";
        }
    }
}
