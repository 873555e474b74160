/*
 * Holds one form field's name and value for MultiPartData.MakeParamData, which writes the Value
 * after a blank line as that part's body.
 */
namespace SFAdministrationTool.Web
{
    /// <summary>
    /// webmenu へ送るパラメータ (名前と値)
    /// </summary>
    public class PostParam
    {
        protected string _Name = string.Empty;
        protected string _Value = string.Empty;

        public PostParam(string name, string value)
        {
            _Name = name;
            _Value = value;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Value
        {
            get { return _Value; }
        }
    }
}
