/*
 * Shows which imported host collides with a listed one and ends the modal dialog with the
 * DialogResult of the button pressed. The ScanFront is only read for the label and is never
 * changed here. Overwrite and Skip copy the check box into the public flag at click time, so the
 * caller must read the flag after ShowDialog returns. Enter chooses Overwrite and Esc chooses
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Shown by ProcessForm's import when an imported host is already listed. Overwrite returns
    /// DialogResult.OK (replace the listed one), Skip returns DialogResult.No (keep the listed
    /// one), Cancel returns DialogResult.Cancel (stop the import).
    /// </summary>
    public class ConfirmConflictForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // Replaces the designer's English texts. This must run after InitializeComponent has
            // created the buttons.
            button_Overwrite.Text = BelreLio.GetLoc().Loc("Overwrite");
            button_Skip.Text = BelreLio.GetLoc().Loc("Skip");
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            checkBox_DoThisAll.Text = BelreLio.GetLoc().Loc("Do this for all conflicts");
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            // string.Format puts the host name at {0} of the localized text, for example "<host>
            // is already registered.". A translation that lacks {0} would drop the name. The
            // "\r\n" moves the question onto a second line of the 54-pixel-high label.
            label_Description.Text = string.Format(BelreLio.GetLoc().Loc("{0} is already registered."), _ScanFront.HostName)
                + "\r\n"
                + BelreLio.GetLoc().Loc("Do you want to overwrite it with the imported data?");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Confirmation");
        }

        #endregion

        #region メンバ

        /// <summary>
        /// "Do this for all conflicts", set from the check box when Overwrite or Skip is chosen.
        /// The caller then reuses that answer for the later conflicts.
        /// </summary>
        public bool _bDoThisAllCheck = false;

        /// <summary>
        /// The imported device whose host is already listed.
        /// </summary>
        protected ScanFront _ScanFront;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="scanfront">インポートするデータ</param>
        public ConfirmConflictForm(ScanFront scanfront)
        {
            // Must be assigned before InitializeLabels reads HostName. A null scanfront throws
            // there.
            _ScanFront = scanfront;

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

        #region イベント処理

        /// <summary>
        /// 上書きボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Overwrite_Click(object sender, EventArgs e)
        {
            // The check box is read at click time, so its state counts for the answer actually
            // chosen.
            _bDoThisAllCheck = checkBox_DoThisAll.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// スキップボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Skip_Click(object sender, EventArgs e)
        {
            // Records the check box exactly as Overwrite does, so a checked box means "skip all
            // later conflicts".
            _bDoThisAllCheck = checkBox_DoThisAll.Checked;
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンのクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // The import stops, so the check box does not matter.
            this.DialogResult = DialogResult.Cancel;
            // Closing through the title bar also gives DialogResult.Cancel without running this
            // handler, and in that case too the flag stays false.
            this.Close();
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// No container is ever created, so Dispose only reaches the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label_Description;
        private CheckBox checkBox_DoThisAll;
        /// <summary>
        /// This button is the AcceptButton, so pressing Enter overwrites.
        /// </summary>
        private Button button_Overwrite;
        private Button button_Skip;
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
            this.checkBox_DoThisAll = new CheckBox();
            this.button_Overwrite = new Button();
            this.button_Skip = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();

            this.label_Description.AutoEllipsis = true;
            this.label_Description.Location = new System.Drawing.Point(12, 9);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(396, 54);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "is already registered.";

            this.checkBox_DoThisAll.AutoEllipsis = true;
            this.checkBox_DoThisAll.Location = new System.Drawing.Point(15, 70);
            this.checkBox_DoThisAll.Name = "checkBox_DoThisAll";
            this.checkBox_DoThisAll.Size = new System.Drawing.Size(393, 20);
            this.checkBox_DoThisAll.TabIndex = 1;
            this.checkBox_DoThisAll.Text = "Do this for all conflicts";
            this.checkBox_DoThisAll.UseVisualStyleBackColor = true;

            this.button_Overwrite.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Overwrite.Location = new System.Drawing.Point(125, 104);
            this.button_Overwrite.Name = "button_Overwrite";
            this.button_Overwrite.Size = new System.Drawing.Size(87, 27);
            this.button_Overwrite.TabIndex = 2;
            this.button_Overwrite.Text = "Overwrite";
            this.button_Overwrite.UseVisualStyleBackColor = true;
            this.button_Overwrite.Click += new System.EventHandler(this.button_Overwrite_Click);

            this.button_Skip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Skip.Location = new System.Drawing.Point(223, 104);
            this.button_Skip.Name = "button_Skip";
            this.button_Skip.Size = new System.Drawing.Size(87, 27);
            this.button_Skip.TabIndex = 3;
            this.button_Skip.Text = "Skip";
            this.button_Skip.UseVisualStyleBackColor = true;
            this.button_Skip.Click += new System.EventHandler(this.button_Skip_Click);

            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(321, 104);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);

            this.AcceptButton = this.button_Overwrite;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(420, 143);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Skip);
            this.Controls.Add(this.button_Overwrite);
            this.Controls.Add(this.checkBox_DoThisAll);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmConflictForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            // Shown from the import worker thread with no owner, so it is centred on the screen
            // and kept above the progress window.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = "Confirmation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
