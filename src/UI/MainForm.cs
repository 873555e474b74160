/*
 * Main window of the administration tool: it lists the managed devices in a grid backed by an
 * SFDataManager. The list is read from a mode-specific XML file when the form is built and written
 * back when it closes. Menu and button handlers build a ProcessInstruction through
 * ProcessInstructionCreator and ask the user for a file or folder. They then pass the instruction
 * through confirmation, progress and result dialogs, which share the same data manager, and finish
 * by calling UpdateGridView. UpdateGridView rebuilds the rows from the manager, restores sort and
 * scroll, and sets which commands are enabled. Check box edits are committed at once and copied to
 * the matching entry's Active flag through the hidden ID column. The tool mode from
 * AdminToolModeInstance changes captions, the certificate menu items, the user name column and
 * what the credentials button requires.
 */
namespace SFAdministrationTool.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;


    using SFAdministrationTool;
    using SFAdministrationTool.Data;
    using SFAdministrationTool.Process;
    using SFAdministrationTool.UI;
    using SFAdministrationTool.Web;

    /// <summary>
    /// DialogMain の概要の説明です。
    /// </summary>
    public class MainForm : Form
    {
        //アプリケーションデータを保存するファイル
        protected string APPDATA_RESTORE_FILENAME
        {
            // The file name is chosen from the tool mode on each read, so domain administrator
            // mode keeps its device list in a different file from the other modes. LoadAppPathFile
            // and MainForm_FormClosing both read this property, so loading and saving use the same
            // name as long as the mode does not change in between.
            get
            {
                if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
                {
                    return "SFAdminDataRestore_DomainAdminMode.xml";
                }
                else
                {
                    return "SFAdminDataRestore.xml";
                }
            }
	    }

	    /// <summary>
	    /// The device list shown in the grid. It is filled from the saved file in the constructor
	    /// and written back when the form closes. It is handed to every dialog the handlers open,
	    /// so whatever those dialogs change in it shows up on the next UpdateGridView.
	    /// </summary>
	    private SFDataManager _DataManager = new SFDataManager();

        /// <summary>
        /// Holds the entries read from an import file for the length of one import only.
        /// toolStripMenuItem_Import_Click fills it and replaces it with a new manager in its
        /// finally block, so nothing from one import carries into the next.
        /// </summary>
        private SFAdministrationTool.Data.SFDataManager _ImportData   = new SFAdministrationTool.Data.SFDataManager();
        /// <summary>
        /// Field initializers run before the constructor body, so this caption is fixed once per
        /// form. AddScanFront2Row writes it into the Details button cell of every row.
        /// </summary>
        protected string Column_Details_Text = BelreLio.GetLoc().Loc("Check Details") + "...";
        /// <summary>
        /// Written into the web menu button cell of every row; it uses the same key that
        /// InitializeGridView uses for that column's header.
        /// </summary>
        protected string Column_OpenWeb_Text  = BelreLio.GetLoc().Loc("Open Web Menu");


        #region Locのinitialize
        /// <summary>
        /// buttonの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // Each caption passes through BelreLio.GetLoc().Loc, and the ampersand marks the
            // access key letter. These texts replace the designer texts, so this must run after
            // InitializeComponent has created the buttons.
            button_SelectAll.Text = BelreLio.GetLoc().Loc("&Select All");
            button_ExceptAll.Text = BelreLio.GetLoc().Loc("E&xcept All");
            button_CheckScanFrontConnect.Text = BelreLio.GetLoc().Loc("&Check the connection");
            // In domain administrator mode the same button sets credentials instead of entering a
            // password. button_PasswordChange_Click makes the same mode test to pick
            // SetCredentials or SetPassword, so caption and action stay in step.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                button_PasswordChange.Text = BelreLio.GetLoc().Loc("Set C&redentials") + "...";
            }
            else
            {
                button_PasswordChange.Text = BelreLio.GetLoc().Loc("E&nter the password") + "...";
            }
        }

        /// <summary>
        /// メニューの初期化
        /// </summary>
        protected void InitializeMenu()
        {
            // Captions for the designer's menu items come first. The certificate items below are
            // not created by the designer, so they are built here, and their placement needs
            // toolStripMenuItem_BackupUserData to already be in the Process drop-down.
            toolStripMenuItem_File.Text = BelreLio.GetLoc().Loc("&File");
            this.toolStripMenuItem_ExportData.Text = BelreLio.GetLoc().Loc("&Export") + "...";
            this.toolStripMenuItem_Import.Text = BelreLio.GetLoc().Loc("&Import") + "...";

            this.toolStripMenuItem_Close.Text = BelreLio.GetLoc().Loc("&Close");

            this.toolStripMenuItem_Process.Text = BelreLio.GetLoc().Loc("&Processing");
            this.toolStripMenuItem_RestoreAllSetting.Text = BelreLio.GetLoc().Loc("&Restore All Settings") + "...";
            this.toolStripMenuItem_BackupAllSetting.Text = BelreLio.GetLoc().Loc("&Backup All Settings") + "...";
            this.toolStripMenuItem_RestoreUserData.Text = BelreLio.GetLoc().Loc("&Import User Data") + "...";
            this.toolStripMenuItem_BackupUserData.Text = BelreLio.GetLoc().Loc("&Export User Data") + "...";
            this.toolStripMenuItem_VersionUp.Text = BelreLio.GetLoc().Loc("&Version Up") + "...";

            // The certificate item goes right after the user data backup item. From the designer
            // order RestoreAll 0, BackupAll 1, RestoreUser 2, BackupUser 3, VersionUp 4, it is
            // inserted at index 4 and VersionUp moves to 5.
            this.ToolStripMenuItem_Certificate = new ToolStripMenuItem();
            this.toolStripMenuItem_Process.DropDownItems.Insert(this.toolStripMenuItem_Process.DropDownItems.IndexOf(this.toolStripMenuItem_BackupUserData) + 1, this.ToolStripMenuItem_Certificate);
            this.ToolStripMenuItem_Certificate.Name = "Certificate";
            this.ToolStripMenuItem_Certificate.Text = BelreLio.GetLoc().Loc("I&mport certificate") + "...";
            // A click runs toolStripMenuItem_Certificate_Click with the BatchCertificateUpload
            // instruction.
            this.ToolStripMenuItem_Certificate.Click += new EventHandler(this.toolStripMenuItem_Certificate_Click);

            // In developer mode the server certificate item becomes a parent with two sub-items
            // and gets no click handler of its own. In every other mode it is a single item that
            // starts the server certificate upload directly.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.Developer)
            {
                this.ToolStripMenuItem_ServerCertificate = new ToolStripMenuItem();
                // Inserting at the same index as the certificate item pushes that item down, so
                // the order becomes BackupUser 3, ServerCertificate 4, Certificate 5, VersionUp 6.
                this.toolStripMenuItem_Process.DropDownItems.Insert(this.toolStripMenuItem_Process.DropDownItems.IndexOf(this.toolStripMenuItem_BackupUserData) + 1, this.ToolStripMenuItem_ServerCertificate);
                this.ToolStripMenuItem_ServerCertificate.Name = "ServerCertificate";
                this.ToolStripMenuItem_ServerCertificate.Text = BelreLio.GetLoc().Loc("Im&port the server certificate") + "...";
                this.ToolStripMenuItem_ScanFrontCertificate = new ToolStripMenuItem();
                this.ToolStripMenuItem_ServerCertificate.DropDownItems.Add(this.ToolStripMenuItem_ScanFrontCertificate);
                this.ToolStripMenuItem_ScanFrontCertificate.Name = "ServerCertificate";
                this.ToolStripMenuItem_ScanFrontCertificate.Text = BelreLio.GetLoc().Loc("&ScanFront certificate") + "...";
                // This sub-item reuses the handler that the single server certificate item gets in
                // the other modes; that handler asks for a certificate password before the upload.
                this.ToolStripMenuItem_ScanFrontCertificate.Click += new EventHandler(this.toolStripMenuItem_ServerCertificate_Click);

                this.ToolStripMenuItem_WebAppCertificate = new ToolStripMenuItem();
                this.ToolStripMenuItem_ServerCertificate.DropDownItems.Add(this.ToolStripMenuItem_WebAppCertificate);
                this.ToolStripMenuItem_WebAppCertificate.Name = "WebapplicationCertificate";
                this.ToolStripMenuItem_WebAppCertificate.Text = BelreLio.GetLoc().Loc("&Web Application certificate") + "...";
                // The web application sub-item runs a BatchWebAppCertificateUpload through its own
                // handler, which asks for no password.
                this.ToolStripMenuItem_WebAppCertificate.Click += new EventHandler(this.toolStripMenuItem_WebAppCertificate_Click);

            }
            else
            {
                this.ToolStripMenuItem_ServerCertificate = new ToolStripMenuItem();
                this.toolStripMenuItem_Process.DropDownItems.Insert(this.toolStripMenuItem_Process.DropDownItems.IndexOf(this.toolStripMenuItem_BackupUserData) + 1, this.ToolStripMenuItem_ServerCertificate);
                this.ToolStripMenuItem_ServerCertificate.Name = "ServerCertificate";
                this.ToolStripMenuItem_ServerCertificate.Text = BelreLio.GetLoc().Loc("Im&port the server certificate") + "...";
                // Same handler as the developer-mode sub-item, so both paths upload through the
                // BatchServerCertificateUpload instruction with a password.
                this.ToolStripMenuItem_ServerCertificate.Click += new EventHandler(this.toolStripMenuItem_ServerCertificate_Click);
            }

            toolStripMenuItem_Edit.Text = BelreLio.GetLoc().Loc("&Edit");
            toolStripMenuItem_Add2List.Text = BelreLio.GetLoc().Loc("&Add") + "...";
            toolStripMenuItem_DeleteData.Text = BelreLio.GetLoc().Loc("&Delete") + "...";

            this.toolStripMenuItem_About.Text = BelreLio.GetLoc().Loc("&About");
            this.toolStripMenuItem_Version.Text = BelreLio.GetLoc().Loc("&Version Info");

            // The user data items and the certificate item are hidden as well as disabled.
            // CheckActiveSFControlsEnable later sets only their Enabled property, so they stay
            // hidden in every mode while their click handlers remain wired.
            this.toolStripMenuItem_RestoreUserData.Visible = false;
            this.toolStripMenuItem_RestoreUserData.Enabled = false;
            this.toolStripMenuItem_BackupUserData.Visible = false;
            this.toolStripMenuItem_BackupUserData.Enabled = false;

            this.ToolStripMenuItem_Certificate.Visible = false;
            this.ToolStripMenuItem_Certificate.Enabled = false;
        }

        /// <summary>
        /// ダイアログの初期化
        /// </summary>
        protected void InitializeForm()
        {
            // The title gets a suffix in domain administrator and developer mode; any other mode
            // keeps the plain translated title.
            this.Text = BelreLio.GetLoc().Loc("ScanFront Administration Tool for SF400");

            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                this.Text += " --Domain administrator mode--";
            }
            else if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.Developer)
            {
                this.Text += " --Developer mode--";
            }
        }

        /// <summary>
        /// GridViewの初期化
        /// </summary>
        protected void InitializeGridView()
        {
            // The host name header joins two translated strings with " / ", because the column's
            // header names both an IP address and a device name.
            Column_Hostname.HeaderText = BelreLio.GetLoc().Loc("IP address") + " / " + BelreLio.GetLoc().Loc("Device name~web");
            Column_Status.HeaderText = BelreLio.GetLoc().Loc("Status");
            Column_LastAccess.HeaderText = BelreLio.GetLoc().Loc("Last access time");
            Column_Details.HeaderText = BelreLio.GetLoc().Loc("Details~title");
            Column_OpenWebMenu.HeaderText = BelreLio.GetLoc().Loc("Open Web Menu");
            Column_UserName.HeaderText = BelreLio.GetLoc().Loc("User Name");

            // The user name column is shown only in domain administrator mode, under its own
            // header text; the other modes hide it.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                Column_UserName.Visible = true;
                Column_UserName.HeaderText = BelreLio.GetLoc().Loc("Domain\\User name");
            }
            else
            {
                Column_UserName.Visible = false;
            }
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels()
        {
            // The count is read at call time, so this must run again after any change to the list;
            // UpdateGridView calls it at its end. For example, with three entries the label reads
            // the translated "Data count" followed by " : 3".
            label_SFCount.Text = BelreLio.GetLoc().Loc("Data count") + " : " + _DataManager.ScanFrontCount.ToString();
        }
        #endregion

        #region GridView更新

        /// <summary>
        /// データをRowへ挿入します。
        /// </summary>
        /// <param name="sf"></param>
        protected void AddScanFront2Row(ScanFront sf)
        {
            // The values are given by position and must follow the designer column order: Active,
            // Hostname, UserName, LastAccess, Status, Details, OpenWebMenu, ID. The ID is in the
            // hidden last column. RowsAdded and the click handlers use it to find the device, so
            // it must always be filled, before the row is added, since RowsAdded reads it.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dataGridView1,
                sf.Active,
                sf.HostName,
                sf.Administrator.Name,
                sf.LastAccessTimeString,
                StatusConverter.GetConverter().ToString(sf.Status),
                Column_Details_Text,
                Column_OpenWeb_Text,
                sf.ID
                );
            // Adding the row raises RowsAdded at once. That handler looks the entry up by ID, so
            // the entry must already be in _DataManager when the row is added.
            dataGridView1.Rows.Add(row);
        }

        /// <summary>
        /// Activeなデータがないとき、Controlの機能をdisableにする。
        /// </summary>
        protected void CheckActiveSFControlsEnable()
        {
            // activeConnectFlag follows ActiveScanFrontCount and activeFlag follows
            // ScanFrontCount. Example: five entries with nothing checked turn on export and, in
            // domain administrator mode, the credentials button. The same case turns off the
            // connection check, backup, restore, version up, certificate and delete commands.
            bool activeConnectFlag = false;
            bool activeFlag = false;

            if (_DataManager.ActiveScanFrontCount != 0)
            {
                activeConnectFlag = true;
            }

            if (_DataManager.ScanFrontCount != 0)
            {
                activeFlag = true;
            }

            button_CheckScanFrontConnect.Enabled = activeConnectFlag;
            // In domain administrator mode credentials can be set with nothing checked, as long as
            // the list is not empty. The other modes need at least one checked entry.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
            {
                button_PasswordChange.Enabled = activeFlag;
            }
            else
            {
                button_PasswordChange.Enabled = activeConnectFlag;
            }

            // Every command from here down to delete needs at least one checked entry. Only export
            // needs no more than a non-empty list.
            this.toolStripMenuItem_BackupAllSetting.Enabled = activeConnectFlag;
            this.toolStripMenuItem_BackupUserData.Enabled = activeConnectFlag;
            this.toolStripMenuItem_RestoreAllSetting.Enabled = activeConnectFlag;
            this.toolStripMenuItem_RestoreUserData.Enabled = activeConnectFlag;
            this.toolStripMenuItem_VersionUp.Enabled = activeConnectFlag;
            // The certificate items are built in InitializeMenu, not by the designer, so they are
            // null if this method runs before it; these checks keep the method usable in that
            // case.
            if (this.ToolStripMenuItem_Certificate != null)
            {
                this.ToolStripMenuItem_Certificate.Enabled = activeConnectFlag;
            }
            if (this.ToolStripMenuItem_ServerCertificate != null)
            {
                this.ToolStripMenuItem_ServerCertificate.Enabled = activeConnectFlag;
            }

            this.toolStripMenuItem_DeleteData.Enabled = activeConnectFlag;

            this.toolStripMenuItem_ExportData.Enabled = activeFlag;

            // Add is disabled once the count reaches MaxCount. With a limit of 100 and 100
            // entries, 100 >= 100 turns it off, and deleting one entry turns it on again at the
            // next refresh.
            if (_DataManager.ScanFrontCount >= _DataManager.MaxCount)
            {
                this.toolStripMenuItem_Add2List.Enabled = false;
            }
            else
            {
                this.toolStripMenuItem_Add2List.Enabled = true;
            }
        }

        /// <summary>
        /// GridViewを更新
        /// </summary>
        protected void UpdateGridView()
        {
            try
            {
                // This is -1 when the grid has no rows. It is put back at the end only if it still
                // lies past the first row and inside the rebuilt list.
                int firstRow = this.dataGridView1.FirstDisplayedScrollingRowIndex;

				// The original scroll bar and row auto-size settings are kept so they can be
				// restored after the rows are rebuilt with both switched off and layout suspended.
				ScrollBars orgScrolls = this.dataGridView1.ScrollBars;
				DataGridViewAutoSizeRowsMode orgAutoSizeRowsMode = this.dataGridView1.AutoSizeRowsMode;
                this.dataGridView1.SuspendLayout();
                this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
                this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
				
				// ソート方法を記憶する。
				DataGridViewColumn sortColumn = this.dataGridView1.SortedColumn;
				// Rows are re-added in the manager's order, so the sort column and direction are
				// read before clearing and applied again after refilling.
				SortOrder order =  this.dataGridView1.SortOrder;

				// GridView をクリアする
				dataGridView1.Rows.Clear();

				// GridView にデータを挿入する
				for (int i=0;i<_DataManager.ScanFrontCount;i++)
				{
					// Rows are added by index from 0 to ScanFrontCount - 1. Each Add raises
					// RowsAdded, which colours the status cell.
					ScanFront sf = _DataManager.GetScanFront(i);
					AddScanFront2Row(sf);
				}

				// 以前にソートがされていたらソート方向を設定する。
				if( sortColumn != null )
				{
					System.ComponentModel.ListSortDirection lsd;
					// Example: if a column was last sorted Descending, the rebuilt rows are sorted
					// Descending again. A sorted column whose order reads None is sorted
					// Ascending.
					switch( order )
					{
						case System.Windows.Forms.SortOrder.Ascending:
							lsd = System.ComponentModel.ListSortDirection.Ascending;
							break;
						case System.Windows.Forms.SortOrder.Descending:
							lsd = System.ComponentModel.ListSortDirection.Descending;
							break;
						default: // System.Windows.Forms.SortOrder.None
							// 初回はディフォルトのソート順を Ascending
							lsd = System.ComponentModel.ListSortDirection.Ascending;
							break;
					}
					dataGridView1.Sort( sortColumn, lsd );
				}

                dataGridView1.ScrollBars = orgScrolls;
                dataGridView1.AutoSizeRowsMode = orgAutoSizeRowsMode;
                this.dataGridView1.ResumeLayout(true);

                // Example: with 30 rows scrolled to row 12, the rebuilt 30-row grid returns to row
                // 12. If a delete left 10 rows, 12 is out of range and the grid stays at the top.
                // Zero is skipped because the rebuilt grid already starts there.
                if (firstRow > 0 && firstRow < dataGridView1.Rows.Count)
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = firstRow;
                }

				//機能のenable/disableを設定
				CheckActiveSFControlsEnable();

				//ラベルの初期化
				InitializeLabels();
            }
            catch (Exception ex)
            {
                // Errors are shown and logged, not rethrown, so a failed refresh does not end the
                // handler that called it.
                NormeVik.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }
        }
        #endregion

        #region データ復旧

        /// <summary>
        /// データをAppPathから読み込む
        /// </summary>
        protected void LoadAppPathFile()
        {
            //ScanFrontの一覧データ(archived data)が入っているなら、復元
            string path = Dir.SaveDataFileDir;
            // A null or empty directory skips loading without any message, and so does a missing
            // file. In both cases the list stays as the field initializer created it.
            if (path != null && path != string.Empty)
            {
                // The file name is appended with no separator, so the combined path is right only
                // when SaveDataFileDir ends with one.
                path += this.APPDATA_RESTORE_FILENAME;
                if (File.Exists(path))
                {
                    // MainForm_FormClosing writes the list back to this same path.
                    _DataManager.FromMaxCheckXML(path);
                }
            }
        }
        #endregion
        /// <summary>
        /// DialogMain の新しいインスタンスを初期化します。
        /// </summary>
        public MainForm()
        {
            //ApplicationPathからScanFrontの一覧を取得
            LoadAppPathFile();

            // サポートを必要とします。
            InitializeComponent();

            // Windows フォームの初期化
            InitializeButton();
            // InitializeMenu must run before UpdateGridView, because it creates the certificate
            // items whose Enabled state the refresh sets. The data was loaded before
            // InitializeComponent because loading needs no controls.
            InitializeMenu();
            InitializeForm();
            InitializeGridView();
            // The label is set here and again at the end of UpdateGridView. UpdateGridView also
            // sets each command's enabled state from the loaded list.
            InitializeLabels();

            // GridViewの更新
            UpdateGridView();

            // AI対応しますので
            if (Utility.isLayoutRightToLeftEnv())
            {
                // RightToLeftLayout mirrors the form only when RightToLeft is Yes, so both are set
                // together.
                this.RightToLeftLayout = true;
                this.RightToLeft = RightToLeft.Yes;
            }
        }

        #region Event handler

        /// <summary>
        /// 閉じるメニュー処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Close_Click(object sender, System.EventArgs e)
        {
            // Close this form
            this.Close();
        }

        /// <summary>
        /// MainForm_FormClosing
        /// このフォームが閉じるときは、アプリケーションも閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving runs on every close, whatever the reason, and the close is never cancelled. A
            // failed save is shown and logged, and the window still closes.
            try
            {
                //データをAppPathに保存
                string path = Dir.SaveDataFileDir;
                if (path != null && path != string.Empty)
                {
                    path += this.APPDATA_RESTORE_FILENAME;
                    // This is the file LoadAppPathFile reads at the next start, provided the tool
                    // mode is the same then.
                    this._DataManager.ToXML(path);
                }

            }
            catch (Exception save_ex)
            {
                NormeVik.Show(save_ex.Message);
                TraceLog.GetTrace().TraceException(save_ex);
            }
        }

        /// <summary>
        /// バージョン情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Version_Click(System.Object sender, System.EventArgs e)
        {
            AboutForm frm = new AboutForm();
            frm.ShowDialog();
        }

        #region processメニュー

        /// <summary>
        /// バッチ処理メニューの共通処理
        /// </summary>
        /// <param name="instruction"></param>
         private void BatchProcessMenu_Click(ProcessInstruction instruction)
        {
            // Restoring user data asks for confirmation through ConfirmOverwriteForm; every other
            // batch uses ConfirmationForm. In both cases any answer other than OK ends here,
            // before any processing dialog opens.
            if (instruction.Name == BatchRestoreUserDataInstruction.NAME)
            {
                ConfirmOverwriteForm confrm = new ConfirmOverwriteForm(instruction, _DataManager);
                if (confrm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                ConfirmationForm confrm = new ConfirmationForm(instruction, _DataManager);
                if (confrm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // ProcessForm gets the manager and the instruction and is shown modally. The result
            // form opens only after it closes, with the same two objects.
            ProcessForm frm = new ProcessForm(_DataManager, instruction);
            frm.ShowDialog();

            ProcessResultForm resultFrm = new ProcessResultForm(_DataManager, instruction);
            // The calling handler refreshes the grid after this returns, including when the user
            // declined the confirmation, because that return only leaves this method.
            resultFrm.ShowDialog();

        }

        /// <summary>
        /// ファイルダイアログのセット
        /// </summary>
        /// <param name="dialog">ファイル選択ダイアログ</param>
        /// <param name="instruction">命令</param>
        private void SetFileDialogProp(ref OpenFileDialog dialog, ProcessInstruction instruction)
        {
            // The extension and filter come from the instruction, so each batch type offers its
            // own file types. Only one file can be picked.
            dialog.DefaultExt = instruction.ProcessExt;
            dialog.Filter = instruction.IOFilter;
            dialog.Multiselect = false;
        }

		/// <summary>
		/// 本体設定の一括書込
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_RestoreAllSetting_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Batch instructions are created with an empty second argument, and the path is
				// filled in from the dialog afterwards.
				ProcessInstruction instruction = 
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchRestoreAllSettings, string.Empty);

				//ScanFrontの設定ファイルを選択
				OpenFileDialog dialog = new OpenFileDialog();
				SetFileDialogProp(ref dialog, instruction);
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.FileName;

				// ファイルの存在チェック
				if(!File.Exists(instruction.ProcessPath))
				{
					return;
				}

				BatchProcessMenu_Click(instruction);

				// The grid is rebuilt afterwards so it shows whatever the processing left in
				// _DataManager.
				UpdateGridView();
			}
			catch(Exception ex)
			{

				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		/// <summary>
		/// 本体バージョンアップ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_VersionUp_Click(object sender, System.EventArgs e)
		{
			try 
			{

				// Same flow as restoring all settings: the file types come from the BatchVerUp
				// instruction, and a cancelled dialog or missing file ends the handler with no
				// message.
				ProcessInstruction instruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchVerUp, string.Empty);

				//ScanFrontの設定ファイルを選択
				OpenFileDialog dialog = new OpenFileDialog();

				SetFileDialogProp(ref dialog, instruction);
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.FileName;

				// ファイルの存在チェック
				if(!File.Exists(instruction.ProcessPath))
				{
					return;
				}

				BatchProcessMenu_Click(instruction);

				UpdateGridView();
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		/// <summary>
		/// アドレス帳等の一括書込
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_RestoreUserData_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// The designer wires this handler, but InitializeMenu hides its menu item. It is
				// the only batch that confirms through ConfirmOverwriteForm in
				// BatchProcessMenu_Click.
				ProcessInstruction instruction = 
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchRestoreUserData, string.Empty);

				//ScanFrontの設定ファイルを選択
				OpenFileDialog dialog = new OpenFileDialog();
				SetFileDialogProp(ref dialog, instruction);
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.FileName;

				// ファイルの存在チェック
				if(!File.Exists(instruction.ProcessPath))
				{
					return;
				}

				BatchProcessMenu_Click(instruction);

                UpdateGridView();
			}
			catch(Exception ex)
			{

				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}
		}

		/// <summary>
		/// 本体設定一括読み出し
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_BackupAllSetting_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Backups write into a folder, so a FolderBrowserDialog replaces the file dialog
				// and no existence check follows.
				ProcessInstruction instruction = 
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchBackUpAllSettings, string.Empty);

				//保存先フォルダを選択
				FolderBrowserDialog dialog = new FolderBrowserDialog();
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.SelectedPath;

				BatchProcessMenu_Click(instruction);

				UpdateGridView();
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		/// <summary>
		/// アドレス帳等の一括読み出し
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_BackupUserData_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// InitializeMenu hides this item too. It follows the same folder flow as the full
				// settings backup, with the BatchBackUpUserData instruction.
				ProcessInstruction instruction = 
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchBackUpUserData, string.Empty);

				//保存先フォルダを選択
				FolderBrowserDialog dialog = new FolderBrowserDialog();
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.SelectedPath;

				//アドレス帳等の一括書込 or 本体設定の一括書込or バックアップファイル表示 の共通処理
				BatchProcessMenu_Click(instruction);

				UpdateGridView();
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		#endregion processメニュー

		#region "Edit"メニュー

		/// <summary>
		/// リストに追加メニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_Add2List_Click(object sender, System.EventArgs e)
		{
			try 
			{
				//"Add Data"ダイアログを表示、リストに追加
				using (AddDataForm frm = new AddDataForm(this._DataManager))
				{
					// AddDataForm is given _DataManager itself. The dialog result is not checked,
					// so the grid is rebuilt after either outcome.
					frm.ShowDialog();
				}
			
				//GridView更新
				UpdateGridView();
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}
		}

		/// <summary>
		/// 削除メニュー
		/// </summary>
		protected void DeleteActiveScanFrontData()
		{
			try
			{
				// Errors are shown and swallowed here, so toolStripMenuItem_DeleteData_Click still
				// refreshes the grid after a failed delete.
				_DataManager.DeleteActiveScanFront();
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}
		}

		/// <summary>
		/// 削除メニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_DeleteData_Click(object sender, System.EventArgs e)
		{
			//選択している機器がある→データ削除
			if(_DataManager.ActiveScanFrontCount != 0)
			{
				// With no checked entries the menu does nothing and shows no message;
				// CheckActiveSFControlsEnable already disables the item in that case.
				DialogResult answer = 
					NormeVik.Show(BelreLio.GetLoc().Loc("Selected items will be deleted.")
					+ "\r\n" + 
					BelreLio.GetLoc().Loc("Are you sure to execute?") ,
					BelreLio.GetLoc().Loc("Confirmation"),
					MessageBoxButtons.YesNo);

				// Only Yes deletes. No, or closing the box, leaves the list untouched.
				if(answer != DialogResult.Yes)
				{
					return;
				}
				
				DeleteActiveScanFrontData();

				UpdateGridView();
			}
		}

		/// <summary>
		/// アドレス帳データexportメニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_ExportData_Click(object sender, System.EventArgs e)
		{

			try 
			{
				// The ItemExport instruction only carries the path to the confirmation dialog. The
				// file itself is written by _DataManager below, after the user confirms, and no
				// grid refresh follows an export.
				ProcessInstruction instruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.ItemExport, string.Empty);

				//ScanFrontのファイルを選択
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.DefaultExt = ".xml";
				// A name typed without an extension gets one added, because AddExtension is set.
				dialog.Filter = "Backup XML file|*.xml|Backup CSV file|*.csv";
				dialog.AddExtension = true;
				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				instruction.ProcessPath = dialog.FileName;


				//確認ダイアログを表示
				ConfirmationForm frm = new ConfirmationForm(instruction, this._DataManager);
				if(frm.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				//.csvだったらCSV.Export
				if(dialog.FileName.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith(".CSV"))
				{
					_DataManager.ToCSV(dialog.FileName);
				}
				else
				{
					_DataManager.ToXML(dialog.FileName);
				}
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}
		}

		/// <summary>
		/// アドレス帳等の確認処理〜処理〜処理結果表示
		/// </summary>
		/// <param name="instruction"></param>
		private void ItemIportMenu_Click(ProcessInstruction instruction)
		{
			//確認ダイアログを表示
			ConfirmationForm frm = new ConfirmationForm(instruction, this._DataManager, this._ImportData);
			if(frm.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			//処理ダイアログを表示
			using (ProcessForm form = new ProcessForm(this._DataManager, this._ImportData, instruction))
			{
				form.ShowDialog();
			}

			//結果ダイアログを表示
			ProcessResultForm resultFrm = new ProcessResultForm(this._ImportData, instruction);
			resultFrm.ShowDialog();
		}

		/// <summary>
		/// アドレス帳データimportメニュー
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItem_Import_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// The finally block runs on every exit, including the early returns for a
				// cancelled dialog or a missing file, so _ImportData is empty again before the
				// next import.
				ProcessInstruction instruction = 
					ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.ItemImport, string.Empty);

				//.xmlファイルを選択
				OpenFileDialog dialog = new OpenFileDialog();
				// XML and CSV files are offered in one filter. CSV is recognised by the same
				// upper-case ending test as export, and any other name is read as XML.
				dialog.DefaultExt = ".xml";
				dialog.Filter = "Backup Fiiles (*.xml,*.csv)|*.xml;*.csv";
				dialog.Multiselect = false;

				if(dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// ファイルの存在チェック
				if(!File.Exists(dialog.FileName))
				{
					// The existence check comes before ProcessPath is set, so a missing file
					// leaves the instruction without a path and nothing is loaded.
					return;
				}
				instruction.ProcessPath = dialog.FileName;

				//importするデータを作成
				//.csvだったらCSV.Import
				if(dialog.FileName.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith(".CSV"))
				{
					// _ImportData is filled before the confirmation, so the confirmation and
					// processing dialogs receive the entries to import.
					_ImportData.FromCSV(dialog.FileName);
				}
				else
				{
					_ImportData.FromXML(dialog.FileName);
				}

				//アドレス帳等の確認処理〜処理〜処理結果表示
				ItemIportMenu_Click(instruction);

                // The list is rebuilt after the import flow, including when the confirmation was
                // declined.
                UpdateGridView();

			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}
			finally
			{
				//一時的に作ったimportデータを削除
				_ImportData = new SFDataManager();
			}
		}

		#endregion "Edit"メニュー

		/// <summary>
		/// 接続チェックボタンの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_CheckScanFrontConnect_Click(object sender, System.EventArgs e)
		{
			// The CheckConnection instruction goes straight to ProcessForm with no confirmation
			// dialog, and the grid is rebuilt when that dialog closes.
			ProcessInstruction instruction = 
                ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.CheckConnection, string.Empty);

			//進行状況ダイアログを表示
			ProcessForm frm = new ProcessForm(this._DataManager, instruction);
			frm.ShowDialog();

			UpdateGridView();
		}

		/// <summary>
		/// すべて選択
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_SelectAll_Click(object sender, System.EventArgs e)
		{
			// 全列のチェックボックスを全てON
			try 
			{
				// Setting each cell's Value raises CellValueChanged for that row. That writes the
				// entry's Active flag through SetCheckState2ScanFront and re-evaluates the
				// commands, so 20 rows mean 20 lookups and 20 control updates.
				foreach (System.Windows.Forms.DataGridViewRow rowDGV in dataGridView1.Rows)
				{
					rowDGV.Cells[Column_Active.Name].Value = true;
				}
			}
			catch(Exception ex)
			{
				TraceLog.GetTrace().TraceException(ex);
				NormeVik.Show(ex.Message);
			}
		}
	

		/// <summary>
		/// すべて解除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_ExceptAll_Click(object sender, System.EventArgs e)
		{
		
			try 
			{
				// 全列のチェックボックスを全てOFF
				foreach (System.Windows.Forms.DataGridViewRow rowDGV in dataGridView1.Rows)
				{
					// Clearing works the same way: one CellValueChanged per row, so the Active
					// flags and the enabled commands follow.
					rowDGV.Cells[Column_Active.Name].Value = false;
				}
			}
			catch(Exception ex)
			{
				NormeVik.Show(ex.Message);
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		/// <summary>
		/// データグリッドのセルの値変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Without a commit, a check box change stays in the editing cell, and CellValueChanged
			// fires only when the cell is left. Committing now makes the entry's Active flag and
			// the commands follow each click.
			if (dataGridView1.IsCurrentCellDirty)
			{
				// 他のセルがフォーカスを受けたときにその変更をコミットします
				dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// CheckStateをscanfrontに設定する
		/// </summary>
		/// <param name="e">引数</param>
		protected void SetCheckState2ScanFront(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// The hidden ID cell links the row to its entry. Sorting changes row positions, so the
			// row index cannot serve as an index into the list.
			string id = (string)dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
			// The Value cast expects the check box to hold true or false. A null value, or a
			// lookup that yields no entry, ends in an exception that
			// dataGridView1_CellValueChanged logs.
			ScanFront item =  this._DataManager.Find(id);

			//保存
			item.Active = (bool)dataGridView1.Rows[e.RowIndex].Cells[this.Column_Active.Name].Value;

			//機能のenable/disableを設定
			CheckActiveSFControlsEnable();
		}

		/// <summary>
		/// セルの値が変更されたとき、選択項目の個数を再集計します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			//ヘッダーの場合の処理
			if(e.RowIndex == -1)
			{
				// Header cells report row index -1 and have no entry behind them.
				return;
			}
			try 
			{
				// Only the check box column is written back to the entry; changes in other columns
				// are not.
				if (dataGridView1.Columns[e.ColumnIndex].Name == Column_Active.Name)
				{
					SetCheckState2ScanFront(e);
				}
			}
			catch(System.Collections.Generic.KeyNotFoundException ex)
			{
				// Failures are logged only, with no message. The check box can then differ from
				// the entry's Active flag until the next refresh rebuilds the rows from the
				// entries.
				TraceLog.GetTrace().TraceException(ex);
			}
			catch(Exception ex)
			{
				TraceLog.GetTrace().TraceException(ex);
			}

		}

		/// <summary>
		/// 詳細をクリックしたときの処理
		/// </summary>
		/// <param name="e"></param>
		protected void Column_Details_Clicked(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			//詳細ダイアログを表示
			string id = (string)dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
			// The entry is found through the hidden ID rather than the row index, because the grid
			// may be sorted.
			ScanFront item =  _DataManager.Find(id);

			// ScanFront に接続する。
			ProcessInstruction instruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.GetUserInformations, string.Empty);
            // The detail dialog opens only after a fresh single-device query leaves the device
            // Connect with no error. Otherwise the cause is shown from the updated status.
            SFWebProcessBase process = new SFWebProcess4Stella().CreateProcessClass(instruction);
			// After SingleProc returns, the test below reads item.Status and item.LastError for
			// this one entry.
			process.SingleProc(item, instruction);

			//正常に取得したら表示
			if(item.Status == CurrentStatus.Connect && item.LastError == AdminToolException.ERROR_SUCCESS)
			{
				using (SFDetailForm frm = new SFDetailForm(item, _DataManager))
				{
					frm.ShowDialog();
				}
			}
			else
			{
                // The cause shown is the status text from StatusConverter, not LastError. An entry
                // whose status is Connect but whose LastError is not ERROR_SUCCESS is therefore
                // reported with the Connect status text.
                NormeVik.Show(BelreLio.GetLoc().Loc("Failed to connect.") + "\r\n\r\n" + 
                    BelreLio.GetLoc().Loc("Cause") + " : " +
                    StatusConverter.GetConverter().ToString(item.Status));

			}

			// The grid is rebuilt in both cases so the new status and its colour show.
			this.UpdateGridView();
		}

		/// <summary>
		/// WebMenuを開くlick
		/// </summary>
		/// <param name="e"></param>
		protected void Column_WebMenuOpen_Click(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			//通常だったらWebMenuを開く
			string id = (string)dataGridView1.Rows[e.RowIndex].Cells[this.Column_ID.Name].Value;
			// Same ID lookup as for the Details button.
			ScanFront item =  _DataManager.Find(id);

			// ScanFrontに接続する。
			ProcessInstruction instruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.CheckConnection, string.Empty);
            // A plain CheckConnection is used here, while the Details button runs
            // GetUserInformations.
            SFWebProcessBase process = new SFWebProcess4Stella().CreateProcessClass(instruction);
			process.SingleProc(item, instruction);

			//正常に接続したら表示
			if(item.Status == CurrentStatus.Connect && item.LastError == AdminToolException.ERROR_SUCCESS)
			{
				// The web menu opens only after this fresh connection check has succeeded.
				item.OpenWebMenu();
			}
			else
			{
				NormeVik.Show(BelreLio.GetLoc().Loc("Failed to connect.") + "\r\n\r\n" +
					BelreLio.GetLoc().Loc("Cause") + " : " +
                    StatusConverter.GetConverter().ToString(item.Status));
			}

			this.UpdateGridView();
		}

		/// <summary>
		/// 詳細をクリックやオープンWebページをクリックした時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			//ヘッダーの場合の処理
			if(e.RowIndex < 0)
			{
				// Header cells report a negative row index and have no entry behind them.
				return;
			}

			// Mono raises no CurrentCellDirtyStateChanged for a check box click: commit it here.
			if (this.dataGridView1.Columns[e.ColumnIndex].Name == this.Column_Active.Name)
			{
				this.dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
				return;
			}

			//詳細とき
			if (this.dataGridView1.Columns[e.ColumnIndex].Name == this.Column_Details.Name)
			{
				// Each branch returns, so a click reaches at most one of the three column actions.
				this.Column_Details_Clicked(e);
				return;
			}

			//WebMenuを開くとき
			if (this.dataGridView1.Columns[e.ColumnIndex].Name == this.Column_OpenWebMenu.Name)
			{
				this.Column_WebMenuOpen_Click(e);
				return;
			}
		}

		/// <summary>
		/// ダブルクリック処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView1_DoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			//ヘッダーの場合の処理
			if (e.RowIndex < 0)
			{
				return;
			}

			//HostNameの場合の処理
			if (this.dataGridView1.Columns[e.ColumnIndex].Name == Column_Hostname.Name)
			{
				// Both a double-click in the host name column and Space there (through
				// dataGridView1_KeyDown) end up here.
				string id = (string)this.dataGridView1.Rows[e.RowIndex].Cells[Column_ID.Name].Value;

				// A null or empty ID skips the change and the refresh.
				if (id != null && id != string.Empty)
				{
					//hostnameの変更
					this._DataManager.ChangeHostName(id);
					// The grid is rebuilt so the new name shows. This also replaces the current
					// cell, which dataGridView1_KeyDown sets back afterwards.
					UpdateGridView();
				}
			}

			//Usernameの場合の処理
			if (this.dataGridView1.Columns[e.ColumnIndex].Name == Column_UserName.Name)
			{
				// The user name column is visible only in domain administrator mode, so this
				// branch is reachable only there.
				string id = (string)this.dataGridView1.Rows[e.RowIndex].Cells[Column_ID.Name].Value;

				if (!string.IsNullOrEmpty(id))
				{
					//Usernameの変更
					this._DataManager.ChangeUserName(id);
					UpdateGridView();
				}
			}
		}

		/// <summary>
		/// rowがaddされた折の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView1_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
		{
            // UpdateGridView rebuilds the grid by adding rows one at a time, so each row's status
            // colour is set again here on every rebuild. Connect is cyan, DisConnect and Abort
            // keep the default colour, and every other status is yellow.
            string id = (string)this.dataGridView1.Rows[e.RowIndex].Cells[Column_ID.Name].Value;
            // The ID cell is read at e.RowIndex, which names the first row of the added block;
            // here that is the new row itself.
            ScanFront item =  _DataManager.Find(id);
			
			//通信中はシアン
            if (item.Status == CurrentStatus.Connect)
            {
                // Only the status cell is coloured; the rest of the row keeps the grid's default
                // style.
                this.dataGridView1.Rows[e.RowIndex].Cells[Column_Status.Name].Style.BackColor = Color.Aqua;
            }
            //切断のとき白
			else if(item.Status == CurrentStatus.DisConnect)
			{
				;
			}
			else if(item.Status == CurrentStatus.Abort)
			{
				;
			}
			//何らかのエラーの場合黄色
			else
			{
                this.dataGridView1.Rows[e.RowIndex].Cells[Column_Status.Name].Style.BackColor = Color.Yellow;
			}
		}

		/// <summary>
		/// passwordの再入力処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_PasswordChange_Click(object sender, System.EventArgs e)
		{
			// In domain administrator mode this button is enabled whenever the list is not empty,
			// so it can run with no checked entry.
			if(AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
			{
				this._DataManager.SetCredentials();
			}
			else
			{
				this._DataManager.SetPassword();
			}

			//GridView更新
			UpdateGridView();
		}

		/// <summary>
		/// Space in the host name column acts like a double-click on that cell. In any other column
		/// the key is left to the grid, where Space toggles a focused check box.
		/// </summary>
		private void dataGridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode != System.Windows.Forms.Keys.Space)
            {
                return;
            }

            DataGridView currentGridView = ((DataGridView)sender);
            // Without rows there is no current cell to act on.
            if (currentGridView.RowCount <= 0)
            {
                return;
            }

            if(currentGridView.CurrentCell.ColumnIndex == Column_Hostname.Index)
            {
                DataGridViewCellEventArgs currentCell 
                    = new DataGridViewCellEventArgs(
                        Column_Hostname.Index, 
                        currentGridView.CurrentCell.RowIndex);
                // A synthesized event argument for the same row reuses the double-click path.
                dataGridView1_DoubleClick(sender, currentCell);
                // The rebuilt grid's current cell is row 1's check box, which this Space would tick.
                currentGridView.CurrentCell = currentGridView[Column_Hostname.Index, currentCell.RowIndex];
            }
        }

        /// <summary>
        /// Handler for the certificate item built in InitializeMenu, which is hidden in every mode.
        /// The flow matches the file-based batch handlers, using the BatchCertificateUpload
        /// instruction.
        /// </summary>
        private void toolStripMenuItem_Certificate_Click(object sender, System.EventArgs e)
        {
            try
            {
                ProcessInstruction instruction =
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchCertificateUpload, string.Empty);

                //証明書ファイルを選択
                OpenFileDialog dialog = new OpenFileDialog();
                SetFileDialogProp(ref dialog, instruction);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                // ファイルの存在チェック
                if (!File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                BatchProcessMenu_Click(instruction);

                UpdateGridView();
            }
            catch (Exception ex)
            {

                NormeVik.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }

        }

        /// <summary>
        /// In the non-developer modes this is the server certificate item; in developer mode it is
        /// the device certificate sub-item.
        /// </summary>
        private void toolStripMenuItem_ServerCertificate_Click(object sender, System.EventArgs e)
        {
            try
            {
                ProcessInstruction instruction =
                    ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchServerCertificateUpload, string.Empty);

                //証明書ファイルを選択
                OpenFileDialog dialog = new OpenFileDialog();
                SetFileDialogProp(ref dialog, instruction);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                instruction.ProcessPath = dialog.FileName;

                // ファイルの存在チェック
                if (!File.Exists(instruction.ProcessPath))
                {
                    return;
                }

                // The password is asked only after the file checks pass, so cancelling here ends
                // the handler with nothing run. The cast below needs the instruction created for
                // BatchServerCertificateUpload to be of that class; otherwise the cast exception
                // is shown by the catch.
                ServerCertPasswordForm passwordform = new ServerCertPasswordForm();
                if(passwordform.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                ((BatchServerCertificateUpload)(instruction)).Password = passwordform.Password;
                BatchProcessMenu_Click(instruction);

                UpdateGridView();
            }
            catch (Exception ex)
            {

                NormeVik.Show(ex.Message);
                TraceLog.GetTrace().TraceException(ex);
            }

        }

        /// <summary>
        /// Reachable only in developer mode, because its menu item is built only there. It asks for
        /// no password before the common confirm, process and result path.
        /// </summary>
        private void toolStripMenuItem_WebAppCertificate_Click(object sender, System.EventArgs e)
        {
            ProcessInstruction instruction =
                ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchWebAppCertificateUpload, string.Empty);

            //証明書ファイルを選択
            OpenFileDialog dialog = new OpenFileDialog();
            SetFileDialogProp(ref dialog, instruction);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            instruction.ProcessPath = dialog.FileName;

            // ファイルの存在チェック
            if (!File.Exists(instruction.ProcessPath))
            {
                return;
            }

            BatchProcessMenu_Click(instruction);

            UpdateGridView();

        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose; base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.MainDialogMenuStrip = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ExportData = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Add2List = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Process = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RestoreAllSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_BackupAllSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RestoreUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_BackupUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_VersionUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
            this.button_CheckScanFrontConnect = new System.Windows.Forms.Button();
            this.button_ExceptAll = new System.Windows.Forms.Button();
            this.button_SelectAll = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column_Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column_Hostname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_LastAccess = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Details = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column_OpenWebMenu = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label_SFCount = new System.Windows.Forms.Label();
            this.button_PasswordChange = new System.Windows.Forms.Button();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MainDialogMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // MainDialogMenuStrip
            // 
            this.MainDialogMenuStrip.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.MainDialogMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.toolStripMenuItem_Edit,
            this.toolStripMenuItem_Process,
            this.toolStripMenuItem_About});
            this.MainDialogMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MainDialogMenuStrip.Name = "MainDialogMenuStrip";
            this.MainDialogMenuStrip.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.MainDialogMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.MainDialogMenuStrip.Size = new System.Drawing.Size(942, 24);
            this.MainDialogMenuStrip.TabIndex = 0;
            this.MainDialogMenuStrip.TabStop = true;
            this.MainDialogMenuStrip.Text = "menuStrip1";
            // 
            // toolStripMenuItem_File
            // 
            this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Import,
            this.toolStripMenuItem_ExportData,
            this.toolStripMenuItem_Close});
            this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
            this.toolStripMenuItem_File.Size = new System.Drawing.Size(37, 20);
            this.toolStripMenuItem_File.Text = "File";
            // 
            // toolStripMenuItem_Import
            // 
            this.toolStripMenuItem_Import.Name = "toolStripMenuItem_Import";
            this.toolStripMenuItem_Import.Size = new System.Drawing.Size(109, 22);
            this.toolStripMenuItem_Import.Text = "Import";
            this.toolStripMenuItem_Import.Click += new System.EventHandler(this.toolStripMenuItem_Import_Click);
            // 
            // toolStripMenuItem_ExportData
            // 
            this.toolStripMenuItem_ExportData.Name = "toolStripMenuItem_ExportData";
            this.toolStripMenuItem_ExportData.Size = new System.Drawing.Size(109, 22);
            this.toolStripMenuItem_ExportData.Text = "Export";
            this.toolStripMenuItem_ExportData.Click += new System.EventHandler(this.toolStripMenuItem_ExportData_Click);
            // 
            // toolStripMenuItem_Close
            // 
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(109, 22);
            this.toolStripMenuItem_Close.Text = "close";
            this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
            // 
            // toolStripMenuItem_Edit
            // 
            this.toolStripMenuItem_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Add2List,
            this.toolStripMenuItem_DeleteData});
            this.toolStripMenuItem_Edit.Name = "toolStripMenuItem_Edit";
            this.toolStripMenuItem_Edit.Size = new System.Drawing.Size(39, 20);
            this.toolStripMenuItem_Edit.Text = "Edit";
            // 
            // toolStripMenuItem_Add2List
            // 
            this.toolStripMenuItem_Add2List.Name = "toolStripMenuItem_Add2List";
            this.toolStripMenuItem_Add2List.Size = new System.Drawing.Size(128, 22);
            this.toolStripMenuItem_Add2List.Text = "Add to list";
            this.toolStripMenuItem_Add2List.Click += new System.EventHandler(this.toolStripMenuItem_Add2List_Click);
            // 
            // toolStripMenuItem_DeleteData
            // 
            this.toolStripMenuItem_DeleteData.Name = "toolStripMenuItem_DeleteData";
            this.toolStripMenuItem_DeleteData.Size = new System.Drawing.Size(128, 22);
            this.toolStripMenuItem_DeleteData.Text = "Delete";
            this.toolStripMenuItem_DeleteData.Click += new System.EventHandler(this.toolStripMenuItem_DeleteData_Click);
            // 
            // toolStripMenuItem_Process
            // 
            this.toolStripMenuItem_Process.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_RestoreAllSetting,
            this.toolStripMenuItem_BackupAllSetting,
            this.toolStripMenuItem_RestoreUserData,
            this.toolStripMenuItem_BackupUserData,
            this.toolStripMenuItem_VersionUp});
            this.toolStripMenuItem_Process.Name = "toolStripMenuItem_Process";
            this.toolStripMenuItem_Process.Size = new System.Drawing.Size(59, 20);
            this.toolStripMenuItem_Process.Text = "Process";
            // 
            // toolStripMenuItem_RestoreAllSetting
            // 
            this.toolStripMenuItem_RestoreAllSetting.Name = "toolStripMenuItem_RestoreAllSetting";
            this.toolStripMenuItem_RestoreAllSetting.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_RestoreAllSetting.Text = "Restore all setting";
            this.toolStripMenuItem_RestoreAllSetting.Click += new System.EventHandler(this.toolStripMenuItem_RestoreAllSetting_Click);
            // 
            // toolStripMenuItem_BackupAllSetting
            // 
            this.toolStripMenuItem_BackupAllSetting.Name = "toolStripMenuItem_BackupAllSetting";
            this.toolStripMenuItem_BackupAllSetting.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_BackupAllSetting.Text = "Back up all settings";
            this.toolStripMenuItem_BackupAllSetting.Click += new System.EventHandler(this.toolStripMenuItem_BackupAllSetting_Click);
            // 
            // toolStripMenuItem_RestoreUserData
            // 
            this.toolStripMenuItem_RestoreUserData.Name = "toolStripMenuItem_RestoreUserData";
            this.toolStripMenuItem_RestoreUserData.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_RestoreUserData.Text = "Restore user data";
            this.toolStripMenuItem_RestoreUserData.Click += new System.EventHandler(this.toolStripMenuItem_RestoreUserData_Click);
            // 
            // toolStripMenuItem_BackupUserData
            // 
            this.toolStripMenuItem_BackupUserData.Name = "toolStripMenuItem_BackupUserData";
            this.toolStripMenuItem_BackupUserData.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_BackupUserData.Text = "Back up user data";
            this.toolStripMenuItem_BackupUserData.Click += new System.EventHandler(this.toolStripMenuItem_BackupUserData_Click);
            // 
            // toolStripMenuItem_VersionUp
            // 
            this.toolStripMenuItem_VersionUp.Name = "toolStripMenuItem_VersionUp";
            this.toolStripMenuItem_VersionUp.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_VersionUp.Text = "Version up";
            this.toolStripMenuItem_VersionUp.Click += new System.EventHandler(this.toolStripMenuItem_VersionUp_Click);
            // 
            // toolStripMenuItem_About
            // 
            this.toolStripMenuItem_About.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Version});
            this.toolStripMenuItem_About.Name = "toolStripMenuItem_About";
            this.toolStripMenuItem_About.Size = new System.Drawing.Size(52, 20);
            this.toolStripMenuItem_About.Text = "About";
            // 
            // toolStripMenuItem_Version
            // 
            this.toolStripMenuItem_Version.Name = "toolStripMenuItem_Version";
            this.toolStripMenuItem_Version.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItem_Version.Text = "version";
            this.toolStripMenuItem_Version.Click += new System.EventHandler(this.toolStripMenuItem_Version_Click);
            // 
            // button_CheckScanFrontConnect
            // 
            this.button_CheckScanFrontConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_CheckScanFrontConnect.Location = new System.Drawing.Point(564, 31);
            this.button_CheckScanFrontConnect.Name = "button_CheckScanFrontConnect";
            this.button_CheckScanFrontConnect.Size = new System.Drawing.Size(180, 27);
            this.button_CheckScanFrontConnect.TabIndex = 3;
            this.button_CheckScanFrontConnect.Text = "Check the connection";
            this.button_CheckScanFrontConnect.UseVisualStyleBackColor = true;
            this.button_CheckScanFrontConnect.Click += new System.EventHandler(this.button_CheckScanFrontConnect_Click);
            // 
            // button_ExceptAll
            // 
            this.button_ExceptAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ExceptAll.Location = new System.Drawing.Point(399, 31);
            this.button_ExceptAll.Name = "button_ExceptAll";
            this.button_ExceptAll.Size = new System.Drawing.Size(150, 27);
            this.button_ExceptAll.TabIndex = 2;
            this.button_ExceptAll.Text = "Except All";
            this.button_ExceptAll.UseVisualStyleBackColor = true;
            this.button_ExceptAll.Click += new System.EventHandler(this.button_ExceptAll_Click);
            // 
            // button_SelectAll
            // 
            this.button_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SelectAll.Location = new System.Drawing.Point(243, 31);
            this.button_SelectAll.Name = "button_SelectAll";
            this.button_SelectAll.Size = new System.Drawing.Size(150, 27);
            this.button_SelectAll.TabIndex = 1;
            this.button_SelectAll.Text = "Select All";
            this.button_SelectAll.UseVisualStyleBackColor = true;
            this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Active,
            this.Column_Hostname,
            this.Column_UserName,
            this.Column_LastAccess,
            this.Column_Status,
            this.Column_Details,
            this.Column_OpenWebMenu,
            this.Column_ID});
            this.dataGridView1.Location = new System.Drawing.Point(12, 64);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(918, 238);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 6;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_DoubleClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // Column_Active
            // 
            this.Column_Active.HeaderText = "";
            this.Column_Active.Name = "Column_Active";
            this.Column_Active.Width = 50;
            // 
            // Column_Hostname
            // 
            this.Column_Hostname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Hostname.FillWeight = 140F;
            this.Column_Hostname.HeaderText = "IPAddress / HostName";
            this.Column_Hostname.Name = "Column_Hostname";
            this.Column_Hostname.ReadOnly = true;
            // 
            // Column_UserName
            // 
            this.Column_UserName.HeaderText = "User name";
            this.Column_UserName.MaxInputLength = 48;
            this.Column_UserName.Name = "Column_UserName";
            this.Column_UserName.ReadOnly = true;
            // 
            // Column_LastAccess
            // 
            this.Column_LastAccess.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_LastAccess.FillWeight = 110F;
            this.Column_LastAccess.HeaderText = "Last Access";
            this.Column_LastAccess.Name = "Column_LastAccess";
            this.Column_LastAccess.ReadOnly = true;
            // 
            // Column_Status
            // 
            this.Column_Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Status.FillWeight = 110F;
            this.Column_Status.HeaderText = "Status";
            this.Column_Status.Name = "Column_Status";
            this.Column_Status.ReadOnly = true;
            // 
            // Column_Details
            // 
            this.Column_Details.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Details.FillWeight = 75F;
            this.Column_Details.HeaderText = "Detail";
            this.Column_Details.Name = "Column_Details";
            // 
            // Column_OpenWebMenu
            // 
            this.Column_OpenWebMenu.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_OpenWebMenu.FillWeight = 75F;
            this.Column_OpenWebMenu.HeaderText = "Open Web Menu";
            this.Column_OpenWebMenu.Name = "Column_OpenWebMenu";
            // 
            // Column_ID
            // 
            this.Column_ID.HeaderText = "";
            this.Column_ID.Name = "Column_ID";
            this.Column_ID.Visible = false;
            // 
            // label_SFCount
            // 
            this.label_SFCount.AutoSize = true;
            this.label_SFCount.Location = new System.Drawing.Point(12, 44);
            this.label_SFCount.Name = "label_SFCount";
            this.label_SFCount.Size = new System.Drawing.Size(38, 14);
            this.label_SFCount.TabIndex = 5;
            this.label_SFCount.Text = "label1";
            // 
            // button_PasswordChange
            // 
            this.button_PasswordChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_PasswordChange.Location = new System.Drawing.Point(750, 31);
            this.button_PasswordChange.Name = "button_PasswordChange";
            this.button_PasswordChange.Size = new System.Drawing.Size(180, 27);
            this.button_PasswordChange.TabIndex = 4;
            this.button_PasswordChange.Text = "Enter the password ";
            this.button_PasswordChange.UseVisualStyleBackColor = true;
            this.button_PasswordChange.Click += new System.EventHandler(this.button_PasswordChange_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 50;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 316);
            this.Controls.Add(this.button_PasswordChange);
            this.Controls.Add(this.label_SFCount);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button_SelectAll);
            this.Controls.Add(this.button_ExceptAll);
            this.Controls.Add(this.button_CheckScanFrontConnect);
            this.Controls.Add(this.MainDialogMenuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(958, 355);
            this.Name = "MainForm";
            this.Text = "MainDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainDialogMenuStrip.ResumeLayout(false);
            this.MainDialogMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// These are created in InitializeMenu rather than by the designer. Certificate and
        /// ServerCertificate exist in every mode; the other two exist only in developer mode and
        /// stay null otherwise.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItem_Certificate;
        private ToolStripMenuItem ToolStripMenuItem_ServerCertificate;
        private ToolStripMenuItem ToolStripMenuItem_WebAppCertificate;
        private ToolStripMenuItem ToolStripMenuItem_ScanFrontCertificate;

        #region メンバー

		/// <summary>
		/// Not assigned in InitializeComponent; Dispose allows for that with its null check.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// メニューストリップ
        /// </summary>
        private System.Windows.Forms.MenuStrip MainDialogMenuStrip;
        //各ボタン
        private System.Windows.Forms.Button button_CheckScanFrontConnect;
        /// <summary>
        /// Clears every row's check box, which raises one CellValueChanged per row.
        /// </summary>
        private System.Windows.Forms.Button button_ExceptAll;
        /// <summary>
        /// Ticks every row's check box, which raises one CellValueChanged per row.
        /// </summary>
        private System.Windows.Forms.Button button_SelectAll;
        //Gridview
        private System.Windows.Forms.DataGridView dataGridView1;
        //File
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
        //Close
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
        //Process
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Process;
        //Restore all setting
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RestoreAllSetting;
        //Version up
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_VersionUp;
        //Restore user data
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RestoreUserData;
        //Backup all setting
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_BackupAllSetting;
        //Backup user data
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_BackupUserData;
        //Edit
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;
        //Add To List
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Add2List;
        //Delete Data
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteData;
        //データカウント
        private System.Windows.Forms.Label label_SFCount;
        //PasswordChange
        private System.Windows.Forms.Button button_PasswordChange;
        //チェックボックス
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        //データのexport
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ExportData;
        //データのimport
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Import;
        //バージョン情報
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_About;
        /// <summary>
        /// Opens AboutForm as a modal dialog.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Version;

        //DataGridView　列
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Active;
        /// <summary>
        /// A double-click or Space in this column starts the host name change for that row's entry.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Hostname;
        /// <summary>
        /// Visible only in domain administrator mode, where a double-click starts the user name
        /// change.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_LastAccess;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Status;
        /// <summary>
        /// Every button cell carries Column_Details_Text; a click queries the device before
        /// SFDetailForm opens.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn Column_Details;
        /// <summary>
        /// A click runs a single connection check, then opens the entry's web menu.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn Column_OpenWebMenu;
        //内部 ID
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ID;
        #endregion
    }
}
