/*
 * Shows a fixed dialog with the translated title and the executing assembly's version, plus a
 * button that opens the licenses dialog modally. The constructor first builds the controls and
 * then replaces their designer text with translations. After that it mirrors the layout when the
 * environment is right-to-left. OK is both the accept and the cancel button and carries
 * DialogResult.OK, so Enter, Escape and a click all close the dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// About &gt; Version Info: the program's title and the assembly's version, with a button to
    /// the third party licenses. OK closes.
    /// </summary>
    public class AboutForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // Runs after InitializeComponent has created the buttons, and overwrites their
            // designer text.
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
            button_Lisences.Text = BelreLio.GetLoc().Loc("Third Party Licences") + "...";
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            // The same title as the main window, without its mode suffix.
            label_Title.Text = BelreLio.GetLoc().Loc("ScanFront Administration Tool for SF400");
            label_Version.Text = BelreLio.GetLoc().Loc("Version") + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Version Info");
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            InitializeButton();
            InitializeLabels();
            InitializeForm();

            // Both are set: RightToLeft mirrors the text, and RightToLeftLayout mirrors the form's
            // own control placement.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// ライセンスボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Lisences_Click(object sender, EventArgs e)
        {
            // The using block disposes the licenses dialog once ShowDialog returns, and passing
            // this makes this form its owner.
            using (LisencesForm frm = new LisencesForm())
            {
                frm.ShowDialog(this);
            }
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Stays null because nothing is added to it, which is why Dispose checks for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label_Title;
        private Label label_Version;
        private Button button_Lisences;
        private Button button_OK;

        /// <summary>
        /// Disposes the container only when disposing and present, then lets the base form dispose
        /// the controls.
        /// </summary>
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
            this.label_Title = new Label();
            this.label_Version = new Label();
            this.button_Lisences = new Button();
            this.button_OK = new Button();
            this.SuspendLayout();

            this.label_Title.AutoEllipsis = true;
            this.label_Title.Location = new System.Drawing.Point(12, 15);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(360, 20);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "ScanFront Administration Tool for SF400";

            this.label_Version.AutoEllipsis = true;
            this.label_Version.Location = new System.Drawing.Point(12, 42);
            this.label_Version.Name = "label_Version";
            this.label_Version.Size = new System.Drawing.Size(360, 20);
            this.label_Version.TabIndex = 1;
            this.label_Version.Text = "Version";

            this.button_Lisences.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_Lisences.AutoEllipsis = true;
            this.button_Lisences.Location = new System.Drawing.Point(12, 84);
            this.button_Lisences.Name = "button_Lisences";
            this.button_Lisences.Size = new System.Drawing.Size(180, 27);
            this.button_Lisences.TabIndex = 2;
            this.button_Lisences.Text = "Third Party Licences...";
            this.button_Lisences.UseVisualStyleBackColor = true;
            this.button_Lisences.Click += new System.EventHandler(this.button_Lisences_Click);

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(285, 84);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;

            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(384, 123);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Lisences);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.label_Title);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Version Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
