/*
 * Shows the users of one ScanFront in a grid, one row per user with an Active checkbox, and writes
 * each checkbox change straight back to the matching SFUser, found through a hidden Guid column.
 * The constructor stores the ScanFront and data manager, builds the controls, localizes texts, and
 * fills the grid through UpdateGridView. UpdateGridView also reapplies the previous sort and
 * recomputes button enable state. The backup, delete and move buttons are hidden at setup; their
 * handlers route batch work through BatchProcessMenu_Click, which shows confirmation, progress and
 * result dialogs in that order. All handlers share _ScanFront, so grid edits change its user
 * objects directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
  /// <summary>
  /// SFDetailForm.
  /// スキャンフロントサーバーの情報を表示するフォーム。
  /// </summary>
  public class SFDetailForm : Form
  {
    /// <summary>
    /// SFAdministrationTool.UI
    /// SFDetailForm クラスのコンストラクタ。
    /// </summary>
    /// <param name="sf">スキャンフロントオブジェクト。</param>
    /// <param name="dm">データマネージャーオブジェクト。</param>
    public SFDetailForm(ScanFront sf, SFDataManager dm)
    {
      // The fields are set before any initialization call, because InitializeLabels and
      // UpdateGridView read _ScanFront.
      _ScanFront = sf;
      _DataManager = dm;
      InitializeComponent();//自動生成

      //フォーム初期化処理
      InitializeForm();
      // InitializeButton hides backup, delete and move. UpdateGridView later sets Enabled on
      // backup and delete, but Visible stays false.
      InitializeButton();
      InitializeGridView();
      InitializeLabels();

      UpdateGridView();
      /**
       * [移行機能対応]
       * このフォームでは「移行」ボタンは表示しない。
       */
      button_Move.Visible = false;
      
      //起動の言語がアラビア語の場合、右から左にレイアウトの設定（2010/9/30追加）
      if (Utility.isLayoutRightToLeftEnv())
      {
          // On a Form, RightToLeftLayout mirrors the layout only while RightToLeft is Yes, so both
          // are set.
          this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
          RightToLeftLayout = true;
      }

    }
    /// <summary>
    /// button_Return_Click
    /// 閉じるボタンクリック時に呼ばれ、フォームを閉じる。
    /// 呼ばれ方；閉じるボタンをクリックしたとき
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_Return_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// dataGridView1_CurrentCellDirtyStateChanged
    /// 呼ばれ方；データグリッド内のセルのステータスが変化したとき呼ばれる
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
      // A checkbox cell stays dirty until focus leaves it. Committing here raises CellValueChanged
      // on each click, so the SFUser flag follows every click.
      if (dataGridView1.IsCurrentCellDirty)
      {
        dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }
    /// <summary>
    /// SetCheckState2SFUser
    /// チェックの状態を保持する。
    /// 呼ばれ方；セルの値が変化したとき
    /// </summary>
    /// <param name="e">イベント情報</param>
    protected void SetCheckState2SFUser(DataGridViewCellEventArgs e)
    {
      // The hidden Guid column, not the row position, links a row to its user, so this lookup
      // still works after the grid is re-sorted.
      String Guid = (String)dataGridView1.Rows[e.RowIndex].Cells[Column_Guid.Name].Value;
      SFUser user = _ScanFront.FindUser(Guid);
      // The unboxing needs a bool in the cell; UpdateGridView and the select buttons only ever
      // store true or false. Any exception from the lookup or the cast goes up to
      // dataGridView1_CellValueChanged, which logs it.
      user.Active = (bool)dataGridView1.Rows[e.RowIndex].Cells[Column_Active.Name].Value;

      // Recomputes button state from _ScanFront.ActiveUserCount after the user's flag has changed.
      CheckActiveUserEnable();
    }
    /// <summary>
    /// dataGridView1_CellValueChanged
    /// 呼ばれ方；データグリッド内のセルの値が変化したときに呼ばれる
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // RowIndex -1 is the header row, which holds no user.
      if (e.RowIndex == -1) return;
      try
      {
        // Only the Active column is writable; the other columns are read-only and never reach
        // SetCheckState2SFUser.
        if (dataGridView1.Columns[e.ColumnIndex].Name == Column_Active.Name)
        {
          //値に問題はないか？
          SetCheckState2SFUser(e);
        }
      }
      catch (KeyNotFoundException ex)
      {
        // Both catches only log, so the exception never leaves the handler. The checkbox keeps its
        // new value even if the user object was not updated.
        TraceLog.GetTrace().TraceException(ex);
      }
      catch (Exception ex)
      {
        TraceLog.GetTrace().TraceException(ex);
      }
    }
    /// <summary>
    /// button_SelectAll_Click
    /// すべて選択ボタンのイベントハンドラ。Checkboxをすべてチェックする。
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_SelectAll_Click(object sender, EventArgs e)
    {
      // Setting Value in code raises CellValueChanged for each row, so every SFUser is updated and
      // button state is recomputed once per row.
      foreach (DataGridViewRow item in dataGridView1.Rows)
      {
        item.Cells[Column_Active.Name].Value = true;
      }
    }
    /// <summary>
    /// button_ExceptAll_Click
    /// 全解除ボタンのイベントハンドラ。Checkboxをすべてチェックから外す。
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_ExceptAll_Click(object sender, EventArgs e)
    {
      foreach (DataGridViewRow item in dataGridView1.Rows)
      {
        item.Cells[Column_Active.Name].Value = false;
      }
    }
    /// <summary>
    /// ボタンより実行される処理。実行時に確認メッセージを表示する。
    /// 確認メッセージでOKをクリックすることにより実行される。
    /// </summary>
    /// <param name="instruction">ボタン機能に対応した実行内容</param>
    private void BatchProcessMenu_Click(ProcessInstruction instruction)
    {
      // OKキャンセルウィンドウ
      using (ConfirmationForm confirmation = new ConfirmationForm(instruction, _ScanFront))
      if (confirmation.ShowDialog() != DialogResult.OK) return;

      // OKならば、バッチ処理を実行する
      using (ProcessForm progress = new ProcessForm(_ScanFront, instruction))
      progress.ShowDialog();

      // 結果の出力。
      using (ProcessResultForm result = new ProcessResultForm(_ScanFront, instruction))
      result.ShowDialog();
    }
    /// <summary>
    /// button_BackUp_Click
    /// バックアップ機能を実行する。
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_BackUp_Click(object sender, EventArgs e)
    {
      try
      {
        // Stella-S と Platina では同じバックアップ処理を使用します。
        // 今後、バックアップ処理の処理が異なる場合は修正の必要性あり。
        ProcessInstruction instruction = ProcessInstructionCreator.Create(
          ProcessInstructionCreator.Type.BackUpUsers,
          String.Empty
          );

        // If the folder dialog is cancelled, the method returns before any confirmation is shown.
        // Otherwise the chosen folder becomes the instruction's ProcessPath.
        FolderBrowserDialog dialog = new FolderBrowserDialog();
        if (dialog.ShowDialog() != DialogResult.OK) return;
        instruction.ProcessPath = dialog.SelectedPath;

        BatchProcessMenu_Click(instruction);
        // Reloads the grid from _ScanFront after the result dialog closes, keeping the current
        // sort.
        UpdateGridView();
      }
      catch (Exception ex)
      {
        // Errors from creating the instruction or from the batch dialogs are shown to the user and
        // logged.
        NormeVik.Show(ex.Message);
        TraceLog.GetTrace().TraceException(ex);
      }
    }
    /// <summary>
    /// button_Delete_Click
    /// ユーザー情報のデータ削除機能を実行する。
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_Delete_Click(object sender, EventArgs e)
    {
      try
      {
        ProcessInstruction instruction = ProcessInstructionCreator.Create(
          ProcessInstructionCreator.Type.DeleteUsers,
          String.Empty
          );

        // If the confirmation is cancelled, only BatchProcessMenu_Click returns. The
        // user-information request and the grid reload below still run.
        BatchProcessMenu_Click(instruction);

        ProcessInstruction getInfoInstruction = ProcessInstructionCreator.Create(
          ProcessInstructionCreator.Type.GetUserInformations,
          String.Empty
          );

        // Passes a GetUserInformations instruction to SFWebProcess4Stella before the grid is
        // rebuilt from _ScanFront.
        SFWebProcessBase getInfoWebProcess = new SFWebProcess4Stella();
        getInfoWebProcess.CreateProcessClass(getInfoInstruction);

        UpdateGridView();
      }
      catch (Exception ex)
      {
        NormeVik.Show(ex.Message);
        TraceLog.GetTrace().TraceException(ex);
      }
    }
    /// <summary>
    /// button_Versions_Click
    /// バージョン情報ボタンのイベントハンドラ。バージョン情報ダイアログに現在の情報を表示する。
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_Versions_Click(object sender, EventArgs e)
    {
      try
      {
        VersionInfoForm dlg = new VersionInfoForm(_ScanFront);
        // The dialog result does not change what happens next; both paths simply leave the method.
        if (dlg.ShowDialog() != DialogResult.OK) return;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        TraceLog.GetTrace().TraceException(ex);
      }
    }

    /// <summary>
    /// button_Move_Click
    /// 移動ボタンのイベントハンドラ。
    /// ユーザーデータを移動する。
    /// 移動元はこのスキャンフロント
    /// </summary>
    /// <param name="sender">コントロールからのイベント情報</param>
    /// <param name="e">イベント情報</param>
    private void button_Move_Click(object sender, EventArgs e)
    {
      ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.MoveUsers, String.Empty);
      // This is the only place _DataManager is used; it is passed to MoveDataForm together with
      // the same ScanFront.
      MoveDataForm moveDataForm = new MoveDataForm(_ScanFront, _DataManager);
      moveDataForm.ShowDialog();
    }

    #region メンバー関数(public)
    #region UIの初期化処理(protected)

    /// <summary>
    /// InitializeButton
    /// ボタンを初期化する
    /// </summary>
    protected void InitializeButton()
    {
      // The "&" in each key marks the access-key letter. "..." is added after translation, so it
      // is never part of the lookup key.
      button_BackUp.Text = BelreLio.GetLoc().Loc("&Back up") + "...";
      button_Delete.Text = BelreLio.GetLoc().Loc("&Delete") + "...";
      button_SelectAll.Text = BelreLio.GetLoc().Loc("&Select All");
      button_ExceptAll.Text = BelreLio.GetLoc().Loc("E&xcept All");
      button_Close.Text = BelreLio.GetLoc().Loc("&Close");
      button_Versions.Text = BelreLio.GetLoc().Loc("&Version Info");
      button_Move.Text = BelreLio.GetLoc().Loc("Move User Data");

      /**
       * [移行機能対応]
       * このフォームでは操作できないよう、バックアップ・移動・削除ボタンを非表示にする。
       */
      button_BackUp.Enabled = false;
      // Each button is both disabled and hidden. CheckActiveUserEnable can re-enable backup and
      // delete but never shows them.
      button_BackUp.Visible = false;
      button_Move.Enabled = false;
      button_Move.Visible = false;
      button_Delete.Enabled = false;
      button_Delete.Visible = false;
    }
    /// <summary>
    /// InitializeForm
    /// フォームを初期化する
    /// </summary>
    protected void InitializeForm()
    {
      // Sets the window title from a localized key.
      Text = BelreLio.GetLoc().Loc("Details~title");
    }
    /// <summary>
    /// CheckActiveUserEnable
    /// ボタンの活性/非活性をセットする
    /// </summary>
    protected void CheckActiveUserEnable()
    {
      bool enable = false;
      // For example, an ActiveUserCount of 0 disables both buttons, and a count of 3 enables them.
      if (_ScanFront.ActiveUserCount != 0)
        enable = true;

      button_BackUp.Enabled = enable;
      button_Delete.Enabled = enable;
    }
    /// <summary>
    /// UpdateGridView
    /// データグリッドを更新する
    /// </summary>
    protected void UpdateGridView()
    {
      // 最新情報に更新しても、ソートが破綻しないように
      // 事前に様子を覚えておいて、事後処理で元に戻す。
      DataGridViewColumn sortColumn = dataGridView1.SortedColumn;
      // The sorted column and order are saved here because Rows.Clear and re-adding the rows lose
      // the visible order.
      SortOrder sortStatus = dataGridView1.SortOrder;

      dataGridView1.Rows.Clear();

      foreach (SFUser user in _ScanFront.User)
      {
        // The values must follow the column order given to Columns.AddRange: Active, UserName,
        // AuthServer, AddressCount, JobCount, Guid. The counts are stored as text, so sorting on
        // them compares strings, for example "10" before "9".
        dataGridView1.Rows.Add(
          user.Active,
          user.Name,
          user.AuthServer,
          user.AddressCount.ToString(),
          user.JobCount.ToString(),
          user.Guid
          );
      }

      // ここからが事後処理
      if (sortColumn != null)
      {
        System.ComponentModel.ListSortDirection order;
        // A saved column with SortOrder None is re-sorted ascending, the same as Ascending; only
        // Descending gives a descending sort.
        if (sortStatus == SortOrder.None)
        {
          order = System.ComponentModel.ListSortDirection.Ascending;
        }
        else if (sortStatus == SortOrder.Ascending)
        {
          order = System.ComponentModel.ListSortDirection.Ascending;
        }
        else
        {
          order = System.ComponentModel.ListSortDirection.Descending;
        }
        // Each row is sorted with its hidden Guid, so every checkbox still maps to the right user.
        dataGridView1.Sort(sortColumn, order);
      }

      // グリッドの内容を更新したら、
      // ボタンの状態を更新する。
      CheckActiveUserEnable();
    }

    /// <summary>
    /// InitializeGridView
    /// データグリッドを初期化する
    /// </summary>
    protected void InitializeGridView()
    {
      //ローカライズ対応2009/10/22
      Column_UserName.HeaderText = BelreLio.GetLoc().Loc("User name");
      // Headers are translated at run time; the designer texts are only placeholders.
      Column_AddressCount.HeaderText = BelreLio.GetLoc().Loc("Total number of addresses~Address");
      Column_JobCount.HeaderText = BelreLio.GetLoc().Loc("Total number of jobs~Job");
      Column_AuthServer.HeaderText = BelreLio.GetLoc().Loc("Authentication Server");

      /**
       * [移行機能対応]
       * Platinaの詳細画面には「アドレス件数」と「ジョブ件数」が不要のため、非表示とする。
       */
      Column_AddressCount.Visible = false;
      // The hidden columns still receive values in UpdateGridView, so the column order stays
      // fixed.
      Column_JobCount.Visible = false;
    }
    /// <summary>
    /// InitializeLabels
    /// ラベルを初期化する
    /// </summary>
    protected void InitializeLabels()
    {
      // 2009/10/22 ローカライズ対応
      label_Devicename.Text = BelreLio.GetLoc().Loc("IP address") + BelreLio.GetLoc().Loc(" : ") + _ScanFront.IpAddress + BelreLio.GetLoc().Loc(" / ") + BelreLio.GetLoc().Loc("Device name~web") + BelreLio.GetLoc().Loc(" : ") + _ScanFront.DeviceName;
    }
    #endregion

    #endregion

    #region メンバー変数(private)
    /// <summary>
    /// The ScanFront whose users are shown and edited. Checkbox changes alter its SFUser objects
    /// directly.
    /// </summary>
    ScanFront _ScanFront;
    SFDataManager _DataManager;
    #endregion

    #region 自動生成メソッド(変更しないほうが良い)

    /// <summary>
    /// SFAdministrationTool.UI
    /// 使用中のリソースを解放する。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The usual Dispose pattern: contained components are released only on an explicit dispose,
      // then the base Form cleans up.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// SFAdministrationTool.UI
    /// コンポーネントを初期化する
    /// </summary>
    private void InitializeComponent()
    {
      this.button_SelectAll = new System.Windows.Forms.Button();
      this.button_Close = new System.Windows.Forms.Button();
      this.button_Delete = new System.Windows.Forms.Button();
      this.button_ExceptAll = new System.Windows.Forms.Button();
      this.button_BackUp = new System.Windows.Forms.Button();
      this.dataGridView1 = new System.Windows.Forms.DataGridView();
      this.Column_Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Column_UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_AuthServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_AddressCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_JobCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column_Guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.label_Devicename = new System.Windows.Forms.Label();
      this.button_Versions = new System.Windows.Forms.Button();
      this.button_Move = new System.Windows.Forms.Button();
      this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.SuspendLayout();
      // 
      // button_SelectAll
      // 
      this.button_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_SelectAll.Location = new System.Drawing.Point(164, 33);
      this.button_SelectAll.Name = "button_SelectAll";
      this.button_SelectAll.Size = new System.Drawing.Size(150, 27);
      this.button_SelectAll.TabIndex = 1;
      this.button_SelectAll.Text = "selectall";
      this.button_SelectAll.UseVisualStyleBackColor = true;
      this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
      // 
      // button_Close
      // 
      this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_Close.AutoSize = true;
      this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Close.Location = new System.Drawing.Point(693, 375);
      this.button_Close.Name = "button_Close";
      this.button_Close.Size = new System.Drawing.Size(90, 27);
      this.button_Close.TabIndex = 7;
      this.button_Close.Text = "Close";
      this.button_Close.UseVisualStyleBackColor = true;
      this.button_Close.Click += new System.EventHandler(this.button_Return_Click);
      // 
      // button_Delete
      // 
      this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_Delete.AutoSize = true;
      this.button_Delete.Location = new System.Drawing.Point(658, 33);
      this.button_Delete.Name = "button_Delete";
      this.button_Delete.Size = new System.Drawing.Size(125, 27);
      this.button_Delete.TabIndex = 4;
      this.button_Delete.Text = "delete";
      this.button_Delete.UseVisualStyleBackColor = true;
      this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
      // 
      // button_ExceptAll
      // 
      this.button_ExceptAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_ExceptAll.Location = new System.Drawing.Point(320, 33);
      this.button_ExceptAll.Name = "button_ExceptAll";
      this.button_ExceptAll.Size = new System.Drawing.Size(150, 27);
      this.button_ExceptAll.TabIndex = 2;
      this.button_ExceptAll.Text = "exceptall";
      this.button_ExceptAll.UseVisualStyleBackColor = true;
      this.button_ExceptAll.Click += new System.EventHandler(this.button_ExceptAll_Click);
      // 
      // button_BackUp
      // 
      this.button_BackUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_BackUp.AutoSize = true;
      this.button_BackUp.Location = new System.Drawing.Point(527, 33);
      this.button_BackUp.Name = "button_BackUp";
      this.button_BackUp.Size = new System.Drawing.Size(125, 27);
      this.button_BackUp.TabIndex = 3;
      this.button_BackUp.Text = "back up";
      this.button_BackUp.UseVisualStyleBackColor = true;
      this.button_BackUp.Click += new System.EventHandler(this.button_BackUp_Click);
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Active,
            this.Column_UserName,
            this.Column_AuthServer,
            this.Column_AddressCount,
            this.Column_JobCount,
            this.Column_Guid});
      this.dataGridView1.Location = new System.Drawing.Point(16, 66);
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.RowHeadersVisible = false;
      this.dataGridView1.RowTemplate.Height = 21;
      this.dataGridView1.Size = new System.Drawing.Size(767, 303);
      this.dataGridView1.StandardTab = true;
      this.dataGridView1.TabIndex = 5;
      this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
      this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
      // 
      // Column_Active
      // 
      this.Column_Active.HeaderText = "";
      this.Column_Active.Name = "Column_Active";
      this.Column_Active.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Column_Active.Width = 50;
      // 
      // Column_UserName
      // 
      this.Column_UserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column_UserName.HeaderText = "UserName";
      this.Column_UserName.Name = "Column_UserName";
      this.Column_UserName.ReadOnly = true;
      // 
      // Column_AuthServer
      // 
      this.Column_AuthServer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column_AuthServer.HeaderText = "AuthServer";
      this.Column_AuthServer.Name = "Column_AuthServer";
      this.Column_AuthServer.ReadOnly = true;
      // 
      // Column_AddressCount
      // 
      this.Column_AddressCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column_AddressCount.FillWeight = 60F;
      this.Column_AddressCount.HeaderText = "Address_Count";
      this.Column_AddressCount.Name = "Column_AddressCount";
      this.Column_AddressCount.ReadOnly = true;
      // 
      // Column_JobCount
      // 
      this.Column_JobCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Column_JobCount.FillWeight = 60F;
      this.Column_JobCount.HeaderText = "JobCount";
      this.Column_JobCount.Name = "Column_JobCount";
      this.Column_JobCount.ReadOnly = true;
      // 
      // Column_Guid
      // 
      this.Column_Guid.HeaderText = "Column1";
      this.Column_Guid.Name = "Column_Guid";
      this.Column_Guid.ReadOnly = true;
      this.Column_Guid.Visible = false;
      // 
      // label_Devicename
      // 
      this.label_Devicename.AutoSize = true;
      this.label_Devicename.Location = new System.Drawing.Point(12, 9);
      this.label_Devicename.Name = "label_Devicename";
      this.label_Devicename.Size = new System.Drawing.Size(38, 14);
      this.label_Devicename.TabIndex = 0;
      this.label_Devicename.Text = "label1";
      // 
      // button_Versions
      // 
      this.button_Versions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_Versions.AutoSize = true;
      this.button_Versions.Location = new System.Drawing.Point(597, 375);
      this.button_Versions.Name = "button_Versions";
      this.button_Versions.Size = new System.Drawing.Size(90, 27);
      this.button_Versions.TabIndex = 6;
      this.button_Versions.Text = "version info";
      this.button_Versions.UseVisualStyleBackColor = true;
      this.button_Versions.Click += new System.EventHandler(this.button_Versions_Click);
      // 
      // button_Move
      // 
      this.button_Move.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_Move.Location = new System.Drawing.Point(47, 375);
      this.button_Move.Name = "button_Move";
      this.button_Move.Size = new System.Drawing.Size(150, 27);
      this.button_Move.TabIndex = 8;
      this.button_Move.Text = "move";
      this.button_Move.UseVisualStyleBackColor = true;
      this.button_Move.Click += new System.EventHandler(this.button_Move_Click);
      // 
      // dataGridViewCheckBoxColumn1
      // 
      this.dataGridViewCheckBoxColumn1.HeaderText = "";
      this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
      this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewCheckBoxColumn1.Width = 50;
      // 
      // SFDetailForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_Close;
      this.ClientSize = new System.Drawing.Size(795, 414);
      this.Controls.Add(this.button_Versions);
      this.Controls.Add(this.label_Devicename);
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.button_BackUp);
      this.Controls.Add(this.button_ExceptAll);
      this.Controls.Add(this.button_Move);
      this.Controls.Add(this.button_Delete);
      this.Controls.Add(this.button_Close);
      this.Controls.Add(this.button_SelectAll);
      this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(811, 453);
      this.Name = "SFDetailForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "SFDetailForm";
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
 
    private Button button_SelectAll;
    private Button button_Close;
    private Button button_Delete;
    private Button button_ExceptAll;
    private Button button_BackUp;
    private System.ComponentModel.IContainer components;
    private DataGridView dataGridView1;
    private Label label_Devicename;
    private Button button_Versions;
    /// <summary>
    /// Handlers find this column by its Name. Renaming it in the designer changes which column
    /// triggers SetCheckState2SFUser.
    /// </summary>
    private DataGridViewCheckBoxColumn Column_Active;
    private DataGridViewTextBoxColumn Column_UserName;
    private DataGridViewTextBoxColumn Column_AuthServer;
    private DataGridViewTextBoxColumn Column_AddressCount;
    private DataGridViewTextBoxColumn Column_JobCount;
    /// <summary>
    /// A hidden column that holds each row's user Guid, read back by SetCheckState2SFUser.
    /// </summary>
    private DataGridViewTextBoxColumn Column_Guid;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    private Button button_Move;
    #endregion
  }
}
