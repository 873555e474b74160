/*
 * Summarises a finished run as counts of successful and failed items, with Detail opening
 * ResultDetailForm for the same data and OK closing the dialog. The constructor used decides
 * whether the counts come from an SFDataManager's scanners or from one ScanFront's active users,
 * and which ResultDetailForm overload Detail opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.UI
{
	public class ProcessResultForm : Form
	{
		private SFDataManager _Manager;
		private ScanFront _ScanFront;
		private ProcessInstruction _Instruction;

		/// <summary>
		/// For an import every scanner in manager counts, and failures are the rest of
		/// ScanFrontCount: 5 scanners with 3 error-free show Successful: 3 and Failed: 2. Other
		/// instructions count only active scanners.
		/// </summary>
		protected void InitializeLabels(SFDataManager manager, ProcessInstruction instruction)
		{
			label_ProcessName.Text = BelreLio.GetLoc().Loc("Process Name : ");
			label_ProcessName.Text += BelreLio.GetLoc().Loc(instruction.Name);
			if(ItemImport.NAME == instruction.Name)
			{
				label_Succeeded.Text = String.Format(BelreLio.GetLoc().Loc("Successful: {0} "), manager.NoErrorCount.ToString());
				label_Failed.Text = String.Format(BelreLio.GetLoc().Loc("Failed: {0} "), (manager.ScanFrontCount - manager.NoErrorCount).ToString());
			}
			else
			{
				label_Succeeded.Text = String.Format(BelreLio.GetLoc().Loc("Successful: {0} "), manager.Active_and_NoErrorCount.ToString());
				label_Failed.Text = String.Format(BelreLio.GetLoc().Loc("Failed: {0} "), (manager.ActiveScanFrontCount - manager.Active_and_NoErrorCount).ToString());
			}
		}
		/// <summary>
		/// Counts only the scanner's active users; failures are active users whose result has an
		/// error.
		/// </summary>
		protected void InitializeLabels(ScanFront scanfront, ProcessInstruction instruction)
		{
			label_ProcessName.Text = BelreLio.GetLoc().Loc("Process Name : ");
			label_ProcessName.Text += BelreLio.GetLoc().Loc(instruction.Name);
			label_Succeeded.Text = String.Format(BelreLio.GetLoc().Loc("Successful: {0} "), scanfront.ActiveUser_and_NoErrorCount.ToString());
			label_Failed.Text = String.Format(BelreLio.GetLoc().Loc("Failed: {0} "), (scanfront.ActiveUserCount - scanfront.ActiveUser_and_NoErrorCount).ToString());
		}
		protected void InitializeButtons()
		{
			button_OK.Text = BelreLio.GetLoc().Loc("OK");
			button_Detail.Text = BelreLio.GetLoc().Loc("&Detail information") + "...";
		}
		protected void InitializeForm()
		{
			this.Text = BelreLio.GetLoc().Loc("Process has been completed.");
		}

		public ProcessResultForm(SFDataManager manager, ProcessInstruction instruction)
		{
			// Create Window
			_Manager = manager;
			_ScanFront = null;
			_Instruction = instruction;
			InitializeComponent();
			InitializeLabels(manager, instruction);
			InitializeButtons();
			InitializeForm();

			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Used after per-user runs on one scanner; this _ScanFront is the one the OK handler
		/// reloads after DeleteUsersInstruction.
		/// </summary>
		public ProcessResultForm(ScanFront scanfront, ProcessInstruction instruction)
		{
			// Create Window
			_Manager = null;
			_ScanFront = scanfront;
			_Instruction = instruction;
			InitializeComponent();
			InitializeLabels(scanfront, instruction);
			InitializeButtons();
			InitializeForm();

			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}
		#region [---Event---]
		/// <summary>
		/// After a user delete, the scanner's user information is fetched again synchronously on
		/// the UI thread, so the dialog stays open until that call returns and only then closes.
		/// </summary>
		private void button_OK_Click(object sender, EventArgs e)
		{
			Type typ = _Instruction.GetType();
			if(typ == typeof(DeleteUsersInstruction))
			{
				ProcessInstruction instruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.GetUserInformations, string.Empty);
				SFWebProcessBase processor = new SFWebProcess4Stella();
				SFWebProcessBase process = processor.CreateProcessClass(instruction);
				process.SingleProc(_ScanFront, instruction);
			}

			Close();
		}

		/// <summary>
		/// Opens the detail view modally for whichever source the constructor stored; the using
		/// block disposes it once ShowDialog returns.
		/// </summary>
		private void button_Detail_Click(object sender, EventArgs e)
		{
			if(_Manager!=null)
			{
				using (ResultDetailForm rdform = new ResultDetailForm(_Manager, _Instruction))
				
				rdform.ShowDialog();
			}
			else if(_ScanFront != null)
			{
				using (ResultDetailForm rdform = new ResultDetailForm(_ScanFront, _Instruction))
				rdform.ShowDialog();
			}
		}
		#endregion [---Event---]

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button_Detail;
		private System.Windows.Forms.Label label_ProcessName;
		private System.Windows.Forms.Label label_Succeeded;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label_Failed;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button_Detail = new System.Windows.Forms.Button();
			this.label_ProcessName = new System.Windows.Forms.Label();
			this.label_Succeeded = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.label_Failed = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_Detail
			// 
			this.button_Detail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Detail.AutoSize = true;
			this.button_Detail.Location = new System.Drawing.Point(326, 95);
			this.button_Detail.Name = "button_Detail";
			this.button_Detail.Size = new System.Drawing.Size(90, 27);
			this.button_Detail.TabIndex = 4;
			this.button_Detail.Text = "Detail ... ";
			this.button_Detail.UseVisualStyleBackColor = true;
			this.button_Detail.Click += new System.EventHandler(this.button_Detail_Click);
			// 
			// label_ProcessName
			// 
			this.label_ProcessName.AutoSize = true;
			this.label_ProcessName.Location = new System.Drawing.Point(14, 10);
			this.label_ProcessName.Name = "label_ProcessName";
			this.label_ProcessName.Size = new System.Drawing.Size(90, 14);
			this.label_ProcessName.TabIndex = 1;
			this.label_ProcessName.Text = "Process name :";
			// 
			// label_Succeeded
			// 
			this.label_Succeeded.AutoSize = true;
			this.label_Succeeded.Location = new System.Drawing.Point(14, 37);
			this.label_Succeeded.Name = "label_Succeeded";
			this.label_Succeeded.Size = new System.Drawing.Size(110, 14);
			this.label_Succeeded.TabIndex = 2;
			this.label_Succeeded.Text = "succeeded 3 items";
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.Location = new System.Drawing.Point(422, 95);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(90, 27);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// label_Failed
			// 
			this.label_Failed.AutoSize = true;
			this.label_Failed.Location = new System.Drawing.Point(14, 65);
			this.label_Failed.Name = "label_Failed";
			this.label_Failed.Size = new System.Drawing.Size(39, 14);
			this.label_Failed.TabIndex = 3;
			this.label_Failed.Text = "failed ";
			// 
			// ProcessResultForm
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(521, 134);
			this.ControlBox = false;
			this.Controls.Add(this.label_Failed);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label_Succeeded);
			this.Controls.Add(this.label_ProcessName);
			this.Controls.Add(this.button_Detail);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProcessResultForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "ResultDetailForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
