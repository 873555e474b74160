/*
 * Asks for a certificate password in a small modal dialog. The OK handler copies the text box into
 * _Password before closing, so Password returns the entered text after OK. After Cancel, or after
 * the window is closed, it stays empty. Captions and the title are set only after
 * InitializeComponent creates the controls.
 */
using System;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    public partial class ServerCertPasswordForm : Form
    {
        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            label_Description.Text = string.Format(BelreLio.GetLoc().Loc("Enter the password for the certificate."));
        }
        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Password");
        }

        /// <summary>
        /// Stays empty until OK is clicked; callers read it through Password after the dialog
        /// closes.
        /// </summary>
        private string _Password = string.Empty;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ServerCertPasswordForm()
        {
            InitializeComponent();

            InitializeButton();
            InitializeLabels();
            InitializeForm();

            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }            
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// パスワード文字列を取得する
        /// </summary>
        public string Password
        {
            get
            {
                return _Password;
            }
        }
        #endregion

        #region イベント処理

        /// <summary>
        /// ＯＫボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult OK, so a ShowDialog caller receives OK
            // along with the stored text. The text box accepts at most 32 characters.
            _Password = textBox_Password.Text;
            Close();
        }

        /// <summary>
        /// キャンセルボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves _Password unchanged, so the caller sees Cancel and an empty password.
            Close();
        }

        #endregion

    }
}
