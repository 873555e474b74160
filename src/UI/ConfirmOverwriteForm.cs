using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// A ConfirmationForm with an "overwrite existing data" check box. On OK the answer goes to
    /// SFDataManager.SetOverWrite, which marks the manager's checked devices; Cancel changes
    /// nothing.
    /// </summary>
    public class ConfirmOverwriteForm : ConfirmationForm
    {
        #region Initialize methods

        /// <summary>
        /// チェックボックスの初期化
        /// </summary>
        protected void InitializeCheckBox()
        {
            checkBox_OverWrite.Text = BelreLio.GetLoc().Loc("Overwrite existing data");
        }

        #endregion

        #region メンバ

        /// <summary>
        /// The devices whose OverWrite flag is set on OK.
        /// </summary>
        protected SFDataManager _Manager;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// "Import User Data": lists the checked devices of manager.
        /// </summary>
        /// <param name="instruction">命令</param>
        /// <param name="manager">対象のデータ</param>
        public ConfirmOverwriteForm(ProcessInstruction instruction, SFDataManager manager)
            : base(instruction, manager)
        {
            _Manager = manager;

            InitializeComponent();
            InitializeCheckBox();
        }

        /// <summary>
        /// Moving user data: lists the checked users of the source device; the overwrite answer
        /// goes to the checked devices of manager, where the data is restored.
        /// </summary>
        /// <param name="instruction">命令</param>
        /// <param name="scanfront">移動元のデバイス</param>
        /// <param name="manager">移動先のデータ</param>
        public ConfirmOverwriteForm(ProcessInstruction instruction, ScanFront scanfront, SFDataManager manager)
            : base(instruction, scanfront)
        {
            _Manager = manager;

            InitializeComponent();
            InitializeCheckBox();
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// フォームを閉じた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfirmOverwriteForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only OK passes the answer on; Cancel or closing the window leaves the flags as they
            // were.
            if (this.DialogResult == DialogResult.OK)
            {
                _Manager.SetOverWrite(checkBox_OverWrite.Checked);
            }
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        private CheckBox checkBox_OverWrite;

        /// <summary>
        /// Adds the check box to the base form's layout, on the left of the OK and Cancel buttons.
        /// The base class's Dispose disposes it with the other controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_OverWrite = new CheckBox();
            this.SuspendLayout();

            this.checkBox_OverWrite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBox_OverWrite.AutoEllipsis = true;
            this.checkBox_OverWrite.Location = new System.Drawing.Point(15, 294);
            this.checkBox_OverWrite.Name = "checkBox_OverWrite";
            this.checkBox_OverWrite.Size = new System.Drawing.Size(258, 20);
            this.checkBox_OverWrite.TabIndex = 6;
            this.checkBox_OverWrite.Text = "Overwrite existing data";
            this.checkBox_OverWrite.UseVisualStyleBackColor = true;

            // The base form was already scaled from its design font size (7 x 14) to the current
            // one when its InitializeComponent ended, so the check box added afterwards is scaled
            // by the same factor to stay on the OK and Cancel row.
            SizeF current = this.CurrentAutoScaleDimensions;
            this.checkBox_OverWrite.Scale(new SizeF(current.Width / 7F, current.Height / 14F));

            this.Controls.Add(this.checkBox_OverWrite);
            this.Name = "ConfirmOverwriteForm";
            this.FormClosed += new FormClosedEventHandler(this.ConfirmOverwriteForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
