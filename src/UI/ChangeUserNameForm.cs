using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Changes the user name used to log on to one listed device (Administrator.Name). Opened by
    /// a double-click on a user name cell in domain administrator mode.
    /// </summary>
    public class ChangeUserNameForm : ChangeHostNameForm
    {
        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected override void InitializeLabels()
        {
            label_Description.Text = BelreLio.GetLoc().Loc("Enter the new user name for the device.");
            label_Name.Text = BelreLio.GetLoc().Loc("Domain\\User name");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected override void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Change User Name");
        }

        protected override string NameValue
        {
            get { return _ScanFront.Administrator.Name; }
            set { _ScanFront.Administrator.Name = value; }
        }

        protected override string EmptyMessage
        {
            get { return BelreLio.GetLoc().Loc("Domain\\User name is empty"); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">変更するデータのID</param>
        /// <param name="manager">データ</param>
        public ChangeUserNameForm(string id, SFDataManager manager)
            : base(id, manager)
        {
        }
    }
}
