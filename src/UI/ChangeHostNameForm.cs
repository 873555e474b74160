/*
 * Edits one listed device's value through the virtual NameValue property, which by default is its
 * HostName. The texts and the empty-entry message are virtual too, so a derived dialog can reuse
 * this layout for another field. The constructor finds the device by id, builds the controls,
 * applies translations and then fills the box with the current value. On OK a non-empty entry is
 * written back and the device's status is reset to DisConnect; Cancel changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Changes one listed device's IP address or host name. Opened by a double-click or Space on a
    /// host name cell of the main window.
    /// </summary>
    public class ChangeHostNameForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected virtual void InitializeLabels()
        {
            // Overridable, together with InitializeForm, so a derived dialog can describe its own
            // field.
            label_Description.Text = BelreLio.GetLoc().Loc("Enter the new IP address or host name of the device.");
            label_Name.Text = BelreLio.GetLoc().Loc("IP address") + " / " + BelreLio.GetLoc().Loc("Device name~web");
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected virtual void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Change IP address / Device name");
        }

        #endregion

        #region メンバ

        /// <summary>
        /// The device whose host name is changed.
        /// </summary>
        protected ScanFront _ScanFront;

        /// <summary>
        /// The device's value that this dialog changes.
        /// </summary>
        protected virtual string NameValue
        {
            // The base maps the box to HostName; a derived dialog overrides both accessors to edit
            // another field of the same device.
            get { return _ScanFront.HostName; }
            set { _ScanFront.HostName = value; }
        }

        /// <summary>
        /// The message that refuses an empty entry.
        /// </summary>
        protected virtual string EmptyMessage
        {
            // Looked up on every read, so the message follows the current locale.
            get { return BelreLio.GetLoc().Loc("IP address / Device name is empty"); }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">変更するデータのID</param>
        /// <param name="manager">データ</param>
        public ChangeHostNameForm(string id, SFDataManager manager)
        {
            // Find throws KeyNotFoundException for an unknown id, before any window is made.
            _ScanFront = manager.Find(id);

            InitializeComponent();

            InitializeButton();
            // These virtual calls run from the base constructor, so overrides run before a derived
            // constructor body and cannot rely on fields that body sets.
            InitializeLabels();
            InitializeForm();

            // Filled only after InitializeComponent has created the box and the device has been
            // found.
            textBox_Name.Text = NameValue;

            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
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
            string name = textBox_Name.Text;
            // Only the exact empty string is refused, so pressing OK on an unchanged value still
            // writes it back and resets the status.
            if (name == string.Empty)
            {
                // An empty entry keeps the dialog open and leaves the device unchanged.
                NormeVik.Show(EmptyMessage);
                return;
            }

            // The connection state no longer applies to the new value, as after a password change.
            NameValue = name;
            // Set even when the value is the same as before, so any earlier connection result is
            // cleared.
            _ScanFront.Status = CurrentStatus.DisConnect;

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
            // The designer also gives this button DialogResult.Cancel, so the result is Cancel
            // either way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Protected, unlike the other controls, so a derived dialog can reach these labels.
        /// </summary>
        protected Label label_Description;
        protected Label label_Name;
        private TextBox textBox_Name;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// Disposes the container only when disposing and present; components stays null here since
        /// nothing is added to it.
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
            this.label_Description = new Label();
            this.label_Name = new Label();
            this.textBox_Name = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();

            this.label_Description.AutoEllipsis = true;
            this.label_Description.Location = new System.Drawing.Point(12, 9);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(360, 34);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Enter the new IP address or host name of the device.";

            this.label_Name.AutoEllipsis = true;
            this.label_Name.Location = new System.Drawing.Point(12, 46);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(360, 17);
            this.label_Name.TabIndex = 1;
            this.label_Name.Text = "IP address / Device name";

            this.textBox_Name.Location = new System.Drawing.Point(15, 66);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(357, 22);
            this.textBox_Name.TabIndex = 2;

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.Location = new System.Drawing.Point(187, 104);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);

            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(285, 104);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);

            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 143);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeHostNameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change IP address / Device name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
