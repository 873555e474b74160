/*
 * Shows one device's host name with two masked password boxes, and on OK writes the typed texts
 * straight into the ScanFront passed to the constructor. The caller's object is changed in place,
 * so the caller sees the new passwords without reading them back. The constructor must call
 * InitializeComponent before the Initialize methods and the text box assignments, because those
 * write into controls it creates. The two public flags are copied into the check boxes only when
 * the form loads, and copied back only on OK. Cancel leaves both the device and the flags as they
 * were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Asks for one device's administrator password and device password. SFDataManager.SetPassword
    /// opens it once per checked device and reads the two "for all" answers after each.
    /// </summary>
    public class ChangePasswordForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // The localized texts replace the designer's English defaults. This needs the controls
            // from InitializeComponent; called before it, the button fields are still null and
            // this throws.
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
            checkBox_DoThisAllCheck.Text = BelreLio.GetLoc().Loc("Use this administrator password for all devices");
            checkBox_DoThisAllDevice.Text = BelreLio.GetLoc().Loc("Use this device password for all devices");
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            label_Description.Text = BelreLio.GetLoc().Loc("Enter the passwords for the device.");
            // The host name is read once here, so the label does not follow a later change to
            // _ScanFront.HostName. The result looks like "IP address / Device name : <host>" once
            // the three localized parts are joined.
            label_HostName.Text = BelreLio.GetLoc().Loc("IP address") + " / " + BelreLio.GetLoc().Loc("Device name~web") + " : " + _ScanFront.HostName;
            label_AdministratorPassword.Text = BelreLio.GetLoc().Loc("Administrator password");
            label_DevicePassword.Text = BelreLio.GetLoc().Loc("Device password");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Password");
        }

        #endregion

        #region メンバ

        /// <summary>
        /// "Use this administrator password for all devices". The caller may set it before
        /// ShowDialog to check the box; after OK it holds the box's state.
        /// </summary>
        public bool _bDoThisAllCheck = false;

        /// <summary>
        /// "Use this device password for all devices". The caller may set it before ShowDialog to
        /// check the box; after OK it holds the box's state.
        /// </summary>
        public bool _bDoThisAllDevice = false;

        /// <summary>
        /// The device whose passwords are changed.
        /// </summary>
        protected ScanFront _ScanFront;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="scanfront">変更するデータ</param>
        public ChangePasswordForm(ScanFront scanfront)
        {
            // Must be assigned before InitializeLabels and the text box lines below, which all
            // read it. A null scanfront throws NullReferenceException when InitializeLabels reads
            // HostName.
            _ScanFront = scanfront;

            // Creates every control. All calls and assignments after it depend on it having run
            // first.
            InitializeComponent();

            InitializeButton();
            InitializeLabels();
            InitializeForm();

            // The boxes start with the device's current passwords, so OK without typing keeps
            // them. The caller may replace either text before ShowDialog.
            textBox_AdministratorPassword.Text = _ScanFront.Administrator.Password;
            textBox_DevicePassword.Text = _ScanFront.DevicePassword;

            // RightToLeftLayout only mirrors a form whose RightToLeft is Yes, so both are set
            // together.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 管理者パスワード入力欄の文字列
        /// </summary>
        public string TextBoxAdministratorPassword
        {
            // Reads the live text box, not a saved value. After Cancel it still returns whatever
            // was typed, while the device keeps its old password.
            get
            {
                return textBox_AdministratorPassword.Text;
            }
            set
            {
                textBox_AdministratorPassword.Text = value;
            }
        }

        /// <summary>
        /// デバイスパスワード入力欄の文字列
        /// </summary>
        public string TextBoxDevicePassword
        {
            get
            {
                return textBox_DevicePassword.Text;
            }
            set
            {
                textBox_DevicePassword.Text = value;
            }
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// フォーム表示時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangePasswordForm_Load(object sender, EventArgs e)
        {
            // The public fields may have been set after the constructor, so the boxes follow them
            // only now.
            checkBox_DoThisAllCheck.Checked = _bDoThisAllCheck;
            // Load fires once, on the first show. Flag changes made after that are not reflected
            // in the boxes.
            checkBox_DoThisAllDevice.Checked = _bDoThisAllDevice;
        }

        /// <summary>
        /// ＯＫボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Both passwords are stored as typed; either may be empty.
            _ScanFront.Administrator.Password = textBox_AdministratorPassword.Text;
            _ScanFront.DevicePassword = textBox_DevicePassword.Text;

            // The flags are only written here. After Cancel they keep whatever the caller set
            // before ShowDialog.
            _bDoThisAllCheck = checkBox_DoThisAllCheck.Checked;
            _bDoThisAllDevice = checkBox_DoThisAllDevice.Checked;

            // ShowDialog in the caller returns OK, which is its sign that the device object now
            // holds the typed passwords.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Neither the device nor the public fields are changed.
            this.DialogResult = DialogResult.Cancel;
            // CancelButton points to this button, so Esc also runs this handler through the
            // button's click.
            this.Close();
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// InitializeComponent never creates a container, so this stays null and Dispose only
        /// passes on to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label_Description;
        private Label label_HostName;
        private Label label_AdministratorPassword;
        /// <summary>
        /// Both password boxes use PasswordChar '*', which only masks the display. The properties
        /// still return plain text.
        /// </summary>
        private TextBox textBox_AdministratorPassword;
        private CheckBox checkBox_DoThisAllCheck;
        private Label label_DevicePassword;
        private TextBox textBox_DevicePassword;
        private CheckBox checkBox_DoThisAllDevice;
        private Button button_OK;
        private Button button_Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Description = new Label();
            this.label_HostName = new Label();
            this.label_AdministratorPassword = new Label();
            this.textBox_AdministratorPassword = new TextBox();
            this.checkBox_DoThisAllCheck = new CheckBox();
            this.label_DevicePassword = new Label();
            this.textBox_DevicePassword = new TextBox();
            this.checkBox_DoThisAllDevice = new CheckBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();

            this.label_Description.AutoEllipsis = true;
            this.label_Description.Location = new System.Drawing.Point(12, 9);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(396, 20);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Enter the passwords for the device.";

            this.label_HostName.AutoEllipsis = true;
            this.label_HostName.Location = new System.Drawing.Point(12, 35);
            this.label_HostName.Name = "label_HostName";
            this.label_HostName.Size = new System.Drawing.Size(396, 17);
            this.label_HostName.TabIndex = 1;
            this.label_HostName.Text = "IP address / Device name : ";

            this.label_AdministratorPassword.AutoEllipsis = true;
            this.label_AdministratorPassword.Location = new System.Drawing.Point(12, 66);
            this.label_AdministratorPassword.Name = "label_AdministratorPassword";
            this.label_AdministratorPassword.Size = new System.Drawing.Size(396, 17);
            this.label_AdministratorPassword.TabIndex = 2;
            this.label_AdministratorPassword.Text = "Administrator password";

            this.textBox_AdministratorPassword.Location = new System.Drawing.Point(15, 86);
            this.textBox_AdministratorPassword.Name = "textBox_AdministratorPassword";
            this.textBox_AdministratorPassword.PasswordChar = '*';
            this.textBox_AdministratorPassword.Size = new System.Drawing.Size(393, 22);
            this.textBox_AdministratorPassword.TabIndex = 3;

            this.checkBox_DoThisAllCheck.AutoEllipsis = true;
            this.checkBox_DoThisAllCheck.Location = new System.Drawing.Point(15, 112);
            this.checkBox_DoThisAllCheck.Name = "checkBox_DoThisAllCheck";
            this.checkBox_DoThisAllCheck.Size = new System.Drawing.Size(393, 20);
            this.checkBox_DoThisAllCheck.TabIndex = 4;
            this.checkBox_DoThisAllCheck.Text = "Use this administrator password for all devices";
            this.checkBox_DoThisAllCheck.UseVisualStyleBackColor = true;

            this.label_DevicePassword.AutoEllipsis = true;
            this.label_DevicePassword.Location = new System.Drawing.Point(12, 144);
            this.label_DevicePassword.Name = "label_DevicePassword";
            this.label_DevicePassword.Size = new System.Drawing.Size(396, 17);
            this.label_DevicePassword.TabIndex = 5;
            this.label_DevicePassword.Text = "Device password";

            this.textBox_DevicePassword.Location = new System.Drawing.Point(15, 164);
            this.textBox_DevicePassword.Name = "textBox_DevicePassword";
            this.textBox_DevicePassword.PasswordChar = '*';
            this.textBox_DevicePassword.Size = new System.Drawing.Size(393, 22);
            this.textBox_DevicePassword.TabIndex = 6;

            this.checkBox_DoThisAllDevice.AutoEllipsis = true;
            this.checkBox_DoThisAllDevice.Location = new System.Drawing.Point(15, 190);
            this.checkBox_DoThisAllDevice.Name = "checkBox_DoThisAllDevice";
            this.checkBox_DoThisAllDevice.Size = new System.Drawing.Size(393, 20);
            this.checkBox_DoThisAllDevice.TabIndex = 7;
            this.checkBox_DoThisAllDevice.Text = "Use this device password for all devices";
            this.checkBox_DoThisAllDevice.UseVisualStyleBackColor = true;

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.Location = new System.Drawing.Point(223, 226);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);

            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(321, 226);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);

            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(420, 265);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.checkBox_DoThisAllDevice);
            this.Controls.Add(this.textBox_DevicePassword);
            this.Controls.Add(this.label_DevicePassword);
            this.Controls.Add(this.checkBox_DoThisAllCheck);
            this.Controls.Add(this.textBox_AdministratorPassword);
            this.Controls.Add(this.label_AdministratorPassword);
            this.Controls.Add(this.label_HostName);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.Load += new System.EventHandler(this.ChangePasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
