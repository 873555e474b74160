/*
 * Lets the user move user data from one source device to the devices held by a data manager. The
 * constructor fills a grid with every managed device, its status and a hidden ID, and greys out
 * rows whose status is not Connect, DisConnect or Abort. Select All and Except All set the check
 * column, and Select All skips read-only cells. Execute runs three instructions in sequence, each
 * through a modal progress dialog and then a result dialog: back up the source's user data to a
 * .dat file, restore that file through the manager, then delete the users on the source. The data
 * manager must be set before rows are added, because the row-added handler looks each device up in
 * it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.IO;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// ユーザ情報の移動（取得して削除）を行うフォーム
    /// </summary>
    public class MoveDataForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds every device listed in the grid; the row-added handler and the restore step both
        /// read it.
        /// </summary>
        private SFDataManager _DataManager;
        /// <summary>
        /// The source device: its name labels the form, and the backup and delete steps run against
        /// it.
        /// </summary>
        private ScanFront _ScanFront;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Execute;
        private System.Windows.Forms.Button button_Return;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button_ExceptAll;
        private System.Windows.Forms.Button button_SelectAll;
        private DataGridViewCostomizeCheckColumn Column_Active;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Hostname;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ID;
        private DataGridViewCostomizeCheckColumn dataGridViewCostomizeCheckColumn1;
        private System.Windows.Forms.Label label_Source;
        private System.Windows.Forms.Label label_Destination;

        protected bool FailOrSuccess(CurrentStatus status)
        {
            bool returnValue = false;
            // Only Connect counts as success; every other status, including DisConnect and Abort,
            // gives false.
            if (status == CurrentStatus.Connect)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Gives the localized "Possible" text for Connect and the "Failed" text for any other
        /// status, using FailOrSuccess.
        /// </summary>
        protected string FailOrSuccessString(CurrentStatus status)
        {
            bool isSucceeded = FailOrSuccess(status);
            string returnValue = string.Empty;
            if (isSucceeded)
            {
                returnValue = BelreLio.GetLoc().Loc("Possible");
            }
            else
            {
                returnValue = BelreLio.GetLoc().Loc("Failed");
            }

            return returnValue;
        }

        /// <summary>
        /// コントロールの使用可能状態をチェックします
        /// </summary>
        protected void CheckActiveSFControlsEnable()
        {
            // Execute is enabled only while the manager reports at least one active device; a
            // count of zero disables it.
            bool enabled = false;
            if (_DataManager.ActiveScanFrontCount != 0)
            {
                enabled = true;
            }

            this.button_Execute.Enabled = enabled;
        }

        /// <summary>
        /// ボタンを初期化します
        /// </summary>
        protected void InitializeButton()
        {
            this.button_SelectAll.Text = BelreLio.GetLoc().Loc("Select All"); ;
            this.button_ExceptAll.Text = BelreLio.GetLoc().Loc("Except All"); ;
            this.button_Execute.Text = BelreLio.GetLoc().Loc("Execute"); ;
            this.button_Return.Text = BelreLio.GetLoc().Loc("Back"); ;
        }

        /// <summary>
        /// グリッドビューを初期化します
        /// </summary>
        protected void InitializeGridView()
        {
            // Replaces the designer's header texts with localized ones; the host header joins two
            // localized strings with " / ".
            this.Column_Hostname.HeaderText = BelreLio.GetLoc().Loc("IP address") + " / " + BelreLio.GetLoc().Loc("Device name~web");
            this.Column_Status.HeaderText = BelreLio.GetLoc().Loc("Status");

            int max;

            // With no manager the grid stays empty. Each row's values follow column order:
            // unchecked box, host name, status text, device ID, and each Add raises RowsAdded,
            // which styles that row.
            if (_DataManager != null)
            {
                max = _DataManager.ScanFrontCount;

                for (int i = 0; i < max; i++)
                {
                    ScanFront sf = _DataManager.GetScanFront(i);
                    this.dataGridView1.Rows.Add(
                        false,
                        sf.HostName,
                        StatusConverter.GetConverter().ToString(sf.Status),
                        sf.ID);
                }
            }
        }

        /// <summary>
        /// ラベルを初期化します
        /// </summary>
        protected void InitializeLabels()
        {
            this.label_Source.Text = BelreLio.GetLoc().Loc("Source Device ") + ": " + _ScanFront.DeviceName;
            this.label_Destination.Text = BelreLio.GetLoc().Loc("Destination Device ") + ": ";
        }

        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Reads the new row's hidden ID cell and looks the device up again in the manager to
            // pick its colors; Connect paints only the status cell aqua, while DisConnect and
            // Abort keep the default style.
            string id = (string)this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
            ScanFront sf = _DataManager.Find(id);

            if (sf.Status == CurrentStatus.Connect)
            {
                //Success
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Status.Name].Style.BackColor = System.Drawing.Color.Aqua;
            }
            else if (sf.Status == CurrentStatus.DisConnect)
            { //DisConnect
            }
            else if (sf.Status == CurrentStatus.Abort)
            { //Abort
            }
            else
            {
                // A status other than Connect, DisConnect or Abort greys out the row and makes its
                // check cell read-only, so the user cannot pick that device as a target.
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Status.Name].Style.BackColor = System.Drawing.Color.Yellow;
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Hostname.Name].Style.BackColor = System.Drawing.Color.Gray;
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Active.Name].Style.BackColor = System.Drawing.Color.Gray;
                this.dataGridView1.Rows[e.RowIndex].Cells[this.Column_Active.Name].ReadOnly = true;
            }
        }

        protected void UpdateGridView()
        {
        }

        /// <summary>
        /// MoveDataFormの初期化
        /// </summary>
        /// <param name="sf"></param>
        /// <param name="dm"></param>
        public MoveDataForm(ScanFront sf, SFDataManager dm)
        {
            // Both fields are set before InitializeComponent and the grid fill, because rows added
            // there raise RowsAdded, which reads _DataManager, and InitializeLabels reads
            // _ScanFront.
            this._DataManager = dm;
            this._ScanFront = sf;

            InitializeComponent();

            // These run after InitializeComponent so that the localized texts overwrite the
            // designer defaults.
            InitializeButton();

            InitializeGridView();

            InitializeLabels();

            // 右から左へ記述する言語の場合、レイアウトを左右反転する
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }

        private void button_SelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                // Rows greyed out by RowsAdded keep their read-only cell unchecked.
                if (!row.Cells[this.Column_Active.Name].ReadOnly)
                {
                    row.Cells[this.Column_Active.Name].Value = true;
                }
            }
        }

        private void button_ExceptAll_Click(object sender, EventArgs e)
        {
            // Unchecks every row, including the read-only ones.
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Cells[this.Column_Active.Name].Value = false;
            }
        }

        private void button_Return_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BatchProcessMenu_Click(ProcessInstruction instruction)
        {
        }

        private void button_Exist_Click(object sender, EventArgs e)
        {
            string dir = string.Empty;

            try
            {
                // The first instruction backs up the users' data; its path is filled in below
                // before any dialog runs it.
                ProcessInstruction processInst = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchBackUpSelectedUsersData, string.Empty);

                DialogResult dr = NormeVik.Show("移動の際にユーザデータのバックアップを取りますか？",BelreLio.GetLoc().Loc("Confirmation"), MessageBoxButtons.YesNo);
                // Yes asks for a folder, and cancelling that dialog ends the whole move with
                // nothing run. No puts the backup file in the system temp folder instead.
                if (dr == DialogResult.Yes)
                {
                    using (FolderBrowserDialog fdlg = new FolderBrowserDialog())
                    if (fdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        processInst.ProcessPath = fdlg.SelectedPath;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    processInst.ProcessPath = System.IO.Path.GetTempPath();
                }

                dir = processInst.ProcessPath;
                if (!dir.EndsWith("\\"))
                {
                    dir += "\\";
                }
                dir += "userdat_";
                dir += _ScanFront.HostName;
                dir += "_";
                dir += DateTime.Now.ToString("yyyyMMddHHmmss");
                dir += ".dat";

                processInst.ProcessPath = dir;

                // ここで上書き確認
                ConfirmOverwriteForm confirmOverwrite = new ConfirmOverwriteForm(processInst, this._ScanFront, this._DataManager);
                // Any result other than OK from the overwrite check stops here, before the backup,
                // restore or delete steps run.
                DialogResult slctdlg = confirmOverwrite.ShowDialog();
                confirmOverwrite.Dispose();

                if (slctdlg != DialogResult.OK)
                {
                    return;
                }

                // The backup runs against the source device. Its progress and result dialogs are
                // both modal, so this step finishes before the next one starts.
                ProcessForm pf = new ProcessForm(_ScanFront, processInst);
                pf.ShowDialog();
                pf.Dispose();

                ProcessResultForm rf = new ProcessResultForm(_ScanFront, processInst);
                rf.ShowDialog();
                rf.Dispose();

                processInst = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchRestoreUserData, string.Empty);
                processInst.ProcessPath = dir;

                // The restore reuses the same path and only goes ahead if the backup produced the
                // file. Otherwise the move stops and the users on the source are not deleted.
                if (!System.IO.File.Exists(processInst.ProcessPath))
                {
                    return;
                }

                // The restore runs through the manager rather than the single source device.
                pf = new ProcessForm(_DataManager, processInst);
                pf.ShowDialog();
                pf.Dispose();

                rf = new ProcessResultForm(_DataManager, processInst);
                rf.ShowDialog();
                rf.Dispose();

                // Deleting the users on the source comes last, after the backup and restore have
                // both run.
                processInst = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.DeleteUsers, string.Empty);

                pf = new ProcessForm(_ScanFront, processInst);
                pf.ShowDialog();
                pf.Dispose();

                rf = new ProcessResultForm(_ScanFront, processInst);
                rf.ShowDialog();
                rf.Dispose();

                SFWebGetUserInformationsProcess sfp = new SFWebGetUserInformationsProcess();

                UpdateGridView();
            }
            catch (Exception exception)
            {
                // Any exception shows its message and is traced; steps that have already run are
                // not undone.
                NormeVik.Show(exception.Message);
                TraceLog.GetTrace().TraceException(exception);
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only on explicit disposal, then lets the base form
            // clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the Execute button is wired to button_Exist_Click, and Column_ID is
        /// hidden and holds the device ID that RowsAdded reads back.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Execute = new System.Windows.Forms.Button();
            this.button_Return = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column_Active = new DataGridViewCostomizeCheckColumn();
            this.Column_Hostname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_ExceptAll = new System.Windows.Forms.Button();
            this.button_SelectAll = new System.Windows.Forms.Button();
            this.dataGridViewCostomizeCheckColumn1 = new DataGridViewCostomizeCheckColumn();
            this.label_Source = new System.Windows.Forms.Label();
            this.label_Destination = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // button_Execute
            //
            this.button_Execute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Execute.Location = new System.Drawing.Point(411, 23);
            this.button_Execute.Name = "button_Execute";
            this.button_Execute.Size = new System.Drawing.Size(87, 25);
            this.button_Execute.TabIndex = 3;
            this.button_Execute.Text = "Execute";
            this.button_Execute.UseVisualStyleBackColor = true;
            this.button_Execute.Click += new System.EventHandler(this.button_Exist_Click);
            //
            // button_Return
            //
            this.button_Return.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Return.Location = new System.Drawing.Point(411, 392);
            this.button_Return.Name = "button_Return";
            this.button_Return.Size = new System.Drawing.Size(87, 25);
            this.button_Return.TabIndex = 6;
            this.button_Return.Text = "Return";
            this.button_Return.UseVisualStyleBackColor = true;
            this.button_Return.Click += new System.EventHandler(this.button_Return_Click);
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Active,
            this.Column_Hostname,
            this.Column_Status,
            this.Column_ID});
            this.dataGridView1.Location = new System.Drawing.Point(12, 54);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(486, 332);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            //
            // Column_Active
            //
            this.Column_Active.HeaderText = "";
            this.Column_Active.Name = "Column_Active";
            this.Column_Active.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column_Active.Width = 50;
            //
            // Column_Hostname
            //
            this.Column_Hostname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Hostname.HeaderText = "IPAddress / HostName";
            this.Column_Hostname.Name = "Column_Hostname";
            this.Column_Hostname.ReadOnly = true;
            //
            // Column_Status
            //
            this.Column_Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Status.HeaderText = "Status";
            this.Column_Status.Name = "Column_Status";
            this.Column_Status.ReadOnly = true;
            //
            // Column_ID
            //
            this.Column_ID.HeaderText = "";
            this.Column_ID.Name = "Column_ID";
            this.Column_ID.Visible = false;
            //
            // button_ExceptAll
            //
            this.button_ExceptAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ExceptAll.Location = new System.Drawing.Point(318, 23);
            this.button_ExceptAll.Name = "button_ExceptAll";
            this.button_ExceptAll.Size = new System.Drawing.Size(87, 25);
            this.button_ExceptAll.TabIndex = 2;
            this.button_ExceptAll.Text = "Except All";
            this.button_ExceptAll.UseVisualStyleBackColor = true;
            this.button_ExceptAll.Click += new System.EventHandler(this.button_ExceptAll_Click);
            //
            // button_SelectAll
            //
            this.button_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SelectAll.Location = new System.Drawing.Point(225, 23);
            this.button_SelectAll.Name = "button_SelectAll";
            this.button_SelectAll.Size = new System.Drawing.Size(87, 25);
            this.button_SelectAll.TabIndex = 1;
            this.button_SelectAll.Text = "Select All";
            this.button_SelectAll.UseVisualStyleBackColor = true;
            this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
            //
            // dataGridViewCostomizeCheckColumn1
            //
            this.dataGridViewCostomizeCheckColumn1.HeaderText = "";
            this.dataGridViewCostomizeCheckColumn1.Name = "dataGridViewCostomizeCheckColumn1";
            this.dataGridViewCostomizeCheckColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCostomizeCheckColumn1.Width = 50;
            //
            // label_Source
            //
            this.label_Source.AutoSize = true;
            this.label_Source.Location = new System.Drawing.Point(12, 9);
            this.label_Source.Name = "label_Source";
            this.label_Source.Size = new System.Drawing.Size(45, 14);
            this.label_Source.TabIndex = 0;
            this.label_Source.Text = "Source";
            //
            // label_Destination
            //
            this.label_Destination.AutoSize = true;
            this.label_Destination.Location = new System.Drawing.Point(12, 37);
            this.label_Destination.Name = "label_Destination";
            this.label_Destination.Size = new System.Drawing.Size(68, 14);
            this.label_Destination.TabIndex = 4;
            this.label_Destination.Text = "Destination";
            //
            // MoveDataForm
            //
            this.ClientSize = new System.Drawing.Size(510, 429);
            this.Controls.Add(this.label_Destination);
            this.Controls.Add(this.label_Source);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button_Execute);
            this.Controls.Add(this.button_SelectAll);
            this.Controls.Add(this.button_ExceptAll);
            this.Controls.Add(this.button_Return);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MoveDataForm";
            this.Text = "MoveDataForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
