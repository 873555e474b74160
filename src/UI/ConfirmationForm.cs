/*
 * Lists what a process is about to act on, under its name and path, and lets the user confirm. A
 * private constructor sets up the texts and layout. Each public constructor then fills the
 * single-column list with one kind of item: devices from a manager, every imported device, or one
 * device's users. The column header is retitled to match. OK and Cancel close the dialog through
 * their designer DialogResult values with no click handlers, so the form reads its inputs but
 * never writes to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.UI
{
    /// <summary>
    /// Shown before a process runs: its name, its file or folder, and the items it will act on.
    /// OK returns DialogResult.OK and Cancel returns DialogResult.Cancel; nothing is changed here.
    /// </summary>
    public class ConfirmationForm : Form
    {
        #region Initialize methods

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        protected void InitializeButton()
        {
            // Runs after InitializeComponent, which creates the buttons.
            button_Cancel.Text = BelreLio.GetLoc().Loc("Cancel");
            button_OK.Text = BelreLio.GetLoc().Loc("OK");
        }

        /// <summary>
        /// ラベルの初期化
        /// </summary>
        protected void InitializeLabels(ProcessInstruction instruction)
        {
            label_Description.Text = BelreLio.GetLoc().Loc("Are you sure to execute?");
            // instruction.Name is itself passed to Loc, so the name works both as a text key and
            // as the value compared with ItemExport.NAME at construction.
            label_ProcessName.Text = BelreLio.GetLoc().Loc("Process Name : ") + BelreLio.GetLoc().Loc(instruction.Name);

            // Processes without a file or folder show no path line.
            string path = instruction.ProcessPath;
            if (string.IsNullOrEmpty(path))
            {
                // Hiding the label does not move the list up. It keeps its designer position with
                // a blank row above it.
                label_ProcessPath.Visible = false;
            }
            else
            {
                label_ProcessPath.Text = BelreLio.GetLoc().Loc("Path : ") + path;
            }
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Confirmation");
        }

        /// <summary>
        /// Lists devices by host name: every device when all is true, otherwise only the checked
        /// ones.
        /// </summary>
        protected void InitializeListView(SFDataManager manager, bool all)
        {
            // Replaces the designer's default header, which the user overload retitles instead.
            columnHeader_Item.Text = BelreLio.GetLoc().Loc("IP address") + " / " + BelreLio.GetLoc().Loc("Device name~web");

            // Walks the devices in the manager's order, from index 0 to ScanFrontCount - 1. For
            // example, three devices with only the second Active and all false give one row.
            for (int i = 0; i < manager.ScanFrontCount; i++)
            {
                ScanFront sf = manager.GetScanFront(i);
                if (all || sf.Active)
                {
                    // Only HostName is shown, so two devices with the same host name appear as two
                    // identical rows.
                    listView_Items.Items.Add(sf.HostName);
                }
            }
        }

        /// <summary>
        /// Lists the checked users of one device by name.
        /// </summary>
        protected void InitializeListView(ScanFront scanfront)
        {
            columnHeader_Item.Text = BelreLio.GetLoc().Loc("User name");

            // When no user is Active the list stays empty, and OK is still available.
            foreach (SFUser user in scanfront.User)
            {
                if (user.Active)
                {
                    listView_Items.Items.Add(user.Name);
                }
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Common part of every constructor; the list is filled by the caller constructor.
        /// </summary>
        private ConfirmationForm(ProcessInstruction instruction)
        {
            // InitializeLabels reads the instruction's Name and ProcessPath, so a null instruction
            // throws here.
            InitializeComponent();

            InitializeButton();
            InitializeLabels(instruction);
            InitializeForm();

            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Batch processes and Export: lists the checked devices, or every device for
        /// "Export Data", which writes the whole list.
        /// </summary>
        /// <param name="instruction">命令</param>
        /// <param name="manager">対象のデータ</param>
        public ConfirmationForm(ProcessInstruction instruction, SFDataManager manager)
            : this(instruction)
        {
            // all is true only when the name exactly equals ItemExport.NAME. Every other
            // instruction lists just the Active devices.
            InitializeListView(manager, instruction.Name == ItemExport.NAME);
        }

        /// <summary>
        /// Import: lists every item read from the file, each of which will be added to manager.
        /// </summary>
        /// <param name="instruction">命令</param>
        /// <param name="manager">追加先のデータ (not shown)</param>
        /// <param name="importData">インポートするデータ</param>
        public ConfirmationForm(ProcessInstruction instruction, SFDataManager manager, SFDataManager importData)
            : this(instruction)
        {
            // Passing true lists every imported device whatever its Active flag.
            InitializeListView(importData, true);
        }

        /// <summary>
        /// One device's user processes: lists the checked users of that device.
        /// </summary>
        /// <param name="instruction">命令</param>
        /// <param name="scanfront">対象のデバイス</param>
        public ConfirmationForm(ProcessInstruction instruction, ScanFront scanfront)
            : this(instruction)
        {
            // Only that device's Active users are listed. Other devices are not shown.
            InitializeListView(scanfront);
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Never assigned a container, so Dispose only reaches the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label_Description;
        private Label label_ProcessName;
        private Label label_ProcessPath;
        private ListView listView_Items;
        private ColumnHeader columnHeader_Item;
        /// <summary>
        /// Its DialogResult is set to OK in InitializeComponent, so a click closes the dialog with
        /// OK without any handler in this form.
        /// </summary>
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
            this.label_ProcessName = new Label();
            this.label_ProcessPath = new Label();
            this.listView_Items = new ListView();
            this.columnHeader_Item = new ColumnHeader();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();

            this.label_Description.AutoEllipsis = true;
            this.label_Description.Location = new System.Drawing.Point(12, 9);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(456, 20);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Are you sure to execute?";

            this.label_ProcessName.AutoEllipsis = true;
            this.label_ProcessName.Location = new System.Drawing.Point(12, 35);
            this.label_ProcessName.Name = "label_ProcessName";
            this.label_ProcessName.Size = new System.Drawing.Size(456, 17);
            this.label_ProcessName.TabIndex = 1;
            this.label_ProcessName.Text = "Process Name : ";

            this.label_ProcessPath.AutoEllipsis = true;
            this.label_ProcessPath.Location = new System.Drawing.Point(12, 58);
            this.label_ProcessPath.Name = "label_ProcessPath";
            this.label_ProcessPath.Size = new System.Drawing.Size(456, 17);
            this.label_ProcessPath.TabIndex = 2;
            this.label_ProcessPath.Text = "Path : ";

            this.columnHeader_Item.Text = "IP address / Device name";
            this.columnHeader_Item.Width = 425;

            this.listView_Items.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView_Items.Columns.AddRange(new ColumnHeader[] { this.columnHeader_Item });
            this.listView_Items.FullRowSelect = true;
            this.listView_Items.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView_Items.HideSelection = true;
            this.listView_Items.Location = new System.Drawing.Point(15, 84);
            this.listView_Items.MultiSelect = false;
            this.listView_Items.Name = "listView_Items";
            this.listView_Items.Size = new System.Drawing.Size(453, 196);
            this.listView_Items.TabIndex = 3;
            this.listView_Items.UseCompatibleStateImageBehavior = false;
            this.listView_Items.View = View.Details;

            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(283, 291);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(87, 27);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;

            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(381, 291);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(87, 27);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;

            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(480, 330);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.listView_Items);
            this.Controls.Add(this.label_ProcessPath);
            this.Controls.Add(this.label_ProcessName);
            this.Controls.Add(this.label_Description);
            this.Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Confirmation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
