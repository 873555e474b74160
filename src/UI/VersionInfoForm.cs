/*
 * Shows the name and version of each entry in one ScanFront's Versions as rows of a two-column
 * list. The constructor runs InitializeComponent first, because the Initialize methods after it
 * write into the controls it creates. Those methods then replace the designer's fixed English
 * captions with text from BelreLio.GetLoc().Loc and fill the list. When
 * Utility.isLayoutRightToLeftEnv reports a right-to-left environment, the whole form is mirrored.
 * The OK button is both AcceptButton and CancelButton and carries DialogResult.OK, so Enter,
 * Escape and a click on it all close the form with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Lists one device's versions (ScanFront.Versions), name and version. OK returns
    /// DialogResult.OK.
    /// </summary>
    public class VersionInfoForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
        }

        /// <summary>
        /// リストの初期化
        /// </summary>
        protected void InitializeListView(ScanFront scanfront)
        {
            columnHeader_Name.Text = BelreLio.GetLoc().Loc("Name");
            columnHeader_Version.Text = BelreLio.GetLoc().Loc("Version");

            // Adds one row per entry in enumeration order, with Name in the first column and
            // Version as its sub-item; an empty Versions leaves the list empty.
            foreach (SFVersion version in scanfront.Versions)
            {
                ListViewItem item = new ListViewItem(version.Name);
                item.SubItems.Add(version.Version);
                listView_Versions.Items.Add(item);
            }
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
        /// <param name="scanfront">表示するデバイス</param>
        public VersionInfoForm(ScanFront scanfront)
        {
            InitializeComponent();

            InitializeButton();
            InitializeListView(scanfront);
            InitializeForm();

            if (Utility.isLayoutRightToLeftEnv())
            {
                // RightToLeftLayout mirrors a Form's layout only when RightToLeft is Yes, so both
                // are set.
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components = null;
        private ListView listView_Versions;
        private ColumnHeader columnHeader_Name;
        private ColumnHeader columnHeader_Version;
        private Button button_OK;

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
            this.listView_Versions = new ListView();
            this.columnHeader_Name = new ColumnHeader();
            this.columnHeader_Version = new ColumnHeader();
            this.button_OK = new Button();
            this.SuspendLayout();

            this.columnHeader_Name.Text = "Name";
            this.columnHeader_Name.Width = 200;

            this.columnHeader_Version.Text = "Version";
            this.columnHeader_Version.Width = 170;

            this.listView_Versions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView_Versions.Columns.AddRange(new ColumnHeader[] { this.columnHeader_Name, this.columnHeader_Version });
            this.listView_Versions.FullRowSelect = true;
            this.listView_Versions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView_Versions.Location = new System.Drawing.Point(12, 12);
            this.listView_Versions.MultiSelect = false;
            this.listView_Versions.Name = "listView_Versions";
            this.listView_Versions.Size = new System.Drawing.Size(396, 206);
            this.listView_Versions.TabIndex = 0;
            this.listView_Versions.UseCompatibleStateImageBehavior = false;
            this.listView_Versions.View = View.Details;

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(321, 229);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;

            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(420, 268);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.listView_Versions);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionInfoForm";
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
