/*
 * Collects a domain user name and password in a modal dialog. The OK handler refuses an empty user
 * name. Otherwise it copies both text boxes into the public username and password fields and
 * closes with DialogResult OK. Cancel closes with DialogResult Cancel and leaves the fields
 * unchanged. The fields carry the user's input only after the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    public partial class SetDomainCredentialsForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        private void InitializeButton()
        {
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Set Domain Credentials");
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        private void InitializeLabels()
        {
            label_DomainUsername.Text = BelreLio.GetLoc().Loc("Domain\\User name");
            label_Password.Text = BelreLio.GetLoc().Loc("Password");
            label_Description.Text = BelreLio.GetLoc().Loc("Enter domain credentials to access all listed devices.");
        }

        #endregion

        #region メンバ

        /// <summary>
        /// パスワード
        /// </summary>
        public string password = string.Empty;
        /// <summary>
        /// ユーザ名
        /// </summary>
        public string username = string.Empty;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SetDomainCredentialsForm()
        {
            InitializeComponent();

            InitializeButton();
            InitializeForm();
            InitializeLabels();

            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region Event listeners

        /// <summary>
        /// OKボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // ユーザ名の入力チェック
            if (textBox_DomainUsername.Text == string.Empty)
            {
                // Only a completely empty box is refused. The message is passed to NormeVik.Show,
                // and the dialog stays open with neither field changed.
                NormeVik.Show("Domain\\User name is empty");
                return;
            }
            
            username = textBox_DomainUsername.Text;
            password = textBox_Password.Text;

            // The designer gives this button no DialogResult, so it is set here; without it, a
            // ShowDialog caller would not receive OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Sets Cancel explicitly so the caller can tell this path from OK; username and
            // password keep their earlier values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

    }
}
