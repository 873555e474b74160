/*
 * Shows a modal progress dialog while a ProcessInstruction runs on a background thread against
 * many scanners, one scanner's users, or an import list. The constructor used fixes which of
 * _Manager, _ScanFront and _ImportData are set. ProcessForm_Shown uses that, plus the instruction
 * name, to start DoProcess, DoDetailProcess or DoItemImportProcess, and then a second thread that
 * animates the spinner. Workers change controls only through synchronous Invoke calls on the
 * delegates declared below, and they poll the Abort flag set by the Abort button. Each worker ends
 * by invoking _DisposeDialog, which stops and joins the spinner thread before closing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Web;


namespace SFAdministrationTool.UI
{
	public class ProcessForm : Form
	{
		/// <summary>
		/// Signatures for the UI updates that worker threads marshal with Invoke; each matches one
		/// method of this form, and the int or string argument travels in Invoke's argument array.
		/// </summary>
		protected delegate void PerformStepDelegate();
		protected delegate void SetProcessingTextDelegate(int pos);
		protected delegate void SetCurrentItemTextDelegate(string str);
		protected delegate void DisposeDialogDelegate();


		#region [---Variable---]

		/// <summary>
		/// Set by the constructors. Which of _Manager, _ScanFront and _ImportData is non-null,
		/// together with _Instruction.Name, picks the worker in ProcessForm_Shown and the totals
		/// used by the label and the progress bar.
		/// </summary>
		SFDataManager _Manager;
		ScanFront _ScanFront;

		ProcessInstruction _Instruction;

		/// <summary>
		/// Used as a factory: each worker passes _Instruction to CreateProcessClass and calls
		/// SingleProc on the returned object once per item.
		/// </summary>
		SFWebProcessBase _Processor = new SFWebProcess4Stella();

		private SFDataManager _ImportData;
		/// <summary>
		/// Set by the Abort button on the UI thread, and by DoItemImportProcess when the user
		/// cancels a prompt. Workers test it before each item, so the item already in progress
		/// still completes.
		/// </summary>
		protected bool Abort = false;
		#endregion [---Variable---]

		#region [---IsActionSpinner---]

		#region [---Variable for ActionSpinner---]
		private Thread ActionSpinnerThread;
		private object syncActionSpinner = new object();
		private bool _IsActionSpinner = true;
		#endregion [---Variable for ActionSpinner---]

		#region [---Function for ActionSpinner---]
		/// <summary>
		/// Guards _IsActionSpinner with syncActionSpinner because the spinner thread reads it on
		/// every loop pass while the UI thread clears it in _DisposeDialog and reads it in
		/// SetSpinnerFrame.
		/// </summary>
		private bool IsActionSpinner
		{
			get
			{
				System.Threading.Monitor.Enter(syncActionSpinner);
				bool _result = _IsActionSpinner;
				System.Threading.Monitor.Exit(syncActionSpinner);
				return _result;
			}
			set
			{
				System.Threading.Monitor.Enter(syncActionSpinner);
				_IsActionSpinner = value;
				System.Threading.Monitor.Exit(syncActionSpinner);
			}
		}
		#endregion [---Function for ActionSpinner---]

		#region [---process func for ActionSpinner---]
		/// <summary>
		/// Cycles through 12 embedded frames at 100 ms each, so one full turn takes about 1.2 s. If
		/// a frame resource is missing, that frame is skipped and the previous image stays shown.
		/// Each frame is handed to the UI thread with BeginInvoke (an Invoke would wait on
		/// _DisposeDialog's Join), which makes the image and disposes the previous one.
		/// </summary>
		private void ShowSpinnerProc()
		{
			int nFileIndex = 0;
			while (IsActionSpinner)
			{
				string strFile = string.Format("SFAdministrationTool.Images.spinner_{0}.png", nFileIndex);
				System.IO.Stream myStream =	System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(strFile);
				if(myStream != null)
				{
					this.BeginInvoke((MethodInvoker)delegate { SetSpinnerFrame(myStream); });
				}
				System.Threading.Thread.Sleep(100);
				nFileIndex = nFileIndex + 1;
						
				if(nFileIndex >= 12)
				{
					nFileIndex = 0;
				}
			}
		}		

		/// <summary>
		/// Runs on the UI thread. A frame that arrives after _DisposeDialog stopped the spinner is
		/// dropped, so no image is set on a closed form.
		/// </summary>
		private void SetSpinnerFrame(System.IO.Stream frame)
		{
			if (!IsActionSpinner)
			{
				return;
			}
			Image previous = pictureBox_Progress.Image;
			pictureBox_Progress.Image = new Bitmap(frame);
			if (previous != null)
			{
				previous.Dispose();
			}
		}
		#endregion [---process func for ActionSpinner---]

		#endregion [---IsActionSpinner---]

		#region [---Function---]
		/// <summary>
		/// num counts items already started or finished, not the current one. DoProcess passes 0,
		/// 1, 2 for three active scanners, so the label reads (0/3), (1/3), (2/3), while
		/// DoItemImportProcess passes 1 upward after each item. The total comes from the same
		/// source InitializeProgressBar uses for Maximum.
		/// </summary>
		protected void SetProcessingText(int num)
		{
			if(ItemImport.NAME == _Instruction.Name)
			{
				label_Progress.Text = BelreLio.GetLoc().Loc("Batch processing is being executed.") + String.Format("  ({0}/{1})",
					num.ToString(),
					_ImportData.ScanFrontCount.ToString());
			}
			else
			{
				if(null != _Manager)
				{
					label_Progress.Text = BelreLio.GetLoc().Loc("Batch processing is being executed.") + String.Format("  ({0}/{1})", num.ToString(),
						_Manager.ActiveScanFrontCount.ToString());
				}
				else if(null != _ScanFront)
				{
					label_Progress.Text = BelreLio.GetLoc().Loc("Batch processing is being executed.") + String.Format("  ({0}/{1})", num.ToString(),
						_ScanFront.ActiveUserCount.ToString());
				}
			}
		}

		protected void SetCurrentItemText(string str)
		{
			label_CurrentItem.Text = BelreLio.GetLoc().Loc("Current processing item : ") + str;
		}

		/// <summary>
		/// Must run after InitializeComponent has created the labels and after the constructor has
		/// stored _Instruction and the data source, because SetProcessingText(0) reads them.
		/// </summary>
		protected void InitializeLabels()
		{
			SetCurrentItemText(BelreLio.GetLoc().Loc("None"));
			label_ProcessName.Text = BelreLio.GetLoc().Loc("Process Name : ");
			label_ProcessName.Text += BelreLio.GetLoc().Loc(_Instruction.Name);
			SetProcessingText(0);
		}
		protected void InitializeButtons()
		{
			button_Abort.Text = BelreLio.GetLoc().Loc("&Abort");
		}
		protected void InitializeForm()
		{
			this.Text = BelreLio.GetLoc().Loc("Now processing...");
		}

		/// <summary>
		/// Swallows the system close command, which covers the title-bar close and Alt+F4, so the
		/// dialog cannot be dismissed while a worker still runs; _DisposeDialog closes it instead.
		/// Every other message goes to the base handler.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if( m.Msg == 274 )//WM_SYSCOMMAND
			{
				if(m.WParam.ToInt32() == 61536)//SC_CLOSE
				{
					return;
				}
			}
	
			base.WndProc(ref m);
		}

		/// <summary>
		/// Maximum matches the number of PerformStep calls the matching worker makes, so the bar
		/// fills as the last item ends. Delete and batch backup of one scanner's users make a single
		/// call, so their bar has one step.
		/// </summary>
		protected void InitializeProgressBar()
		{
			if(ItemImport.NAME == _Instruction.Name)
			{
				progressBar.Maximum = _ImportData.ScanFrontCount;
			}
			else
			{
				if(_Manager != null)
				{
					progressBar.Maximum = _Manager.ActiveScanFrontCount;
				}
				else if(null != _ScanFront)
				{
					progressBar.Maximum = (_Instruction.GetType() == typeof(BackUpUsersInstruction)) ? _ScanFront.ActiveUserCount : 1;
				}
			}
			progressBar.Step = 1;
		}

		#endregion [---Function---]

		#region [---Constructor---]
		/// <summary>
		/// Used for a run over every active scanner in manager; ProcessForm_Shown starts DoProcess
		/// for it. InitializeComponent must come before the Initialize calls because they write to
		/// its controls.
		/// </summary>
		public ProcessForm(SFDataManager manager, ProcessInstruction instruction)
		{
			// Create Window
			_Manager = manager;
			_ScanFront = null;
			_Instruction = instruction;
			InitializeComponent();
			InitializeLabels();
			InitializeButtons();
			InitializeProgressBar();
			InitializeForm();

			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Used for a run on one scanner's users; ProcessForm_Shown starts DoDetailProcess for it.
		/// </summary>
		public ProcessForm(ScanFront scanfront, ProcessInstruction instruction)
		{
			// Create Window
			_Manager = null;
			_ScanFront = scanfront;
			_Instruction = instruction;
			InitializeComponent();
			InitializeLabels();
			InitializeButtons();
			// The delete branch of DoDetailProcess makes a single call and never reads Abort, so
			// the button is hidden for this instruction name.
			if(instruction.Name == "Delete Selected User")
			{
				button_Abort.Visible = false;
			}
			InitializeProgressBar();
			InitializeForm();

			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

		/// <summary>
		/// Used for an import. When the instruction name is ItemImport.NAME, DoItemImportProcess
		/// merges the scanners in importdata into manager, so both must be non-null.
		/// </summary>
		public ProcessForm(SFDataManager manager, SFDataManager importdata, ProcessInstruction instruction)
		{
			// Create Window
			_Manager = manager;
			_ImportData = importdata;
			_ScanFront = null;
			_Instruction = instruction;
			InitializeComponent();
			InitializeLabels();
			InitializeButtons();
			InitializeProgressBar();
			InitializeForm();

			if (Utility.isLayoutRightToLeftEnv())
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
			}
		}

        #endregion [---Constructor---]

        #region [---Event---]
        /// <summary>
        /// Only raises the flag. The worker sees it at its next item and marks the remaining items
        /// as aborted.
        /// </summary>
        private void button_Abort_Click(object sender, EventArgs e)
		{
			Abort = true;
		}

		/// <summary>
		/// Runs on the UI thread through Invoke from a worker. Clearing the flag first lets the
		/// spinner loop exit after its current sleep. Join cannot hang, because the spinner thread
		/// only posts frames with BeginInvoke and never waits on this thread. Close comes last,
		/// once no more frames will be set.
		/// </summary>
		protected void _DisposeDialog()
		{
			IsActionSpinner = false;
			ActionSpinnerThread.Join();
			ActionSpinnerThread = null;
			Close();
		}
		protected void _PerformStep()
		{
			progressBar.PerformStep();
		}

		/// <summary>
		/// Walks every scanner in _Manager in index order and runs the instruction on each active
		/// one, updating the label, item name and bar around each SingleProc call. Once Abort is
		/// set, each remaining active scanner gets ERROR_ABORT and Status Abort without being
		/// processed; inactive scanners are left untouched.
		/// </summary>
		protected void DoProcess()
		{
			TraceLog.GetTrace().Trace("Processform DoProcess working");
			DisposeDialogDelegate dgDispose = new DisposeDialogDelegate(_DisposeDialog);
			PerformStepDelegate dgPerformStep = new PerformStepDelegate(_PerformStep);
			SetProcessingTextDelegate dgSetProcessingText = new SetProcessingTextDelegate(SetProcessingText);
			SetCurrentItemTextDelegate dgSetCurrentItemText = new SetCurrentItemTextDelegate(SetCurrentItemText);

			try{
				SFWebProcessBase process = _Processor.CreateProcessClass(_Instruction);

				int nIndex;
				int num = 0;
				for(nIndex = 0; nIndex < _Manager.ScanFrontCount; nIndex++)
				{
					if(Abort)
					{
						TraceLog.GetTrace().Trace("Abort flag on");
						if(_Manager.GetScanFront(nIndex).Active)
						{
							_Manager.GetScanFront(nIndex).LastError = AdminToolException.ERROR_ABORT;
							_Manager.GetScanFront(nIndex).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_ABORT);
							_Manager.GetScanFront(nIndex).Status = CurrentStatus.Abort;
						}
						continue;
					}

					ScanFront scanfront = _Manager.GetScanFront(nIndex);
					if(scanfront.Active == true)
					{
						// num++ passes the value before the increment, so the first active scanner
						// shows 0.
						this.Invoke(dgSetProcessingText, num++);
						this.Invoke(dgSetCurrentItemText, new object[] {scanfront.HostName});
						process.SingleProc(scanfront, _Instruction);
						this.Invoke(dgPerformStep);
					}
				}
			}catch(Exception ex){
				// An exception from any call ends the loop; scanners not yet reached keep their
				// earlier status, and the dialog is still closed below.
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(),ex.Message));
			}

			TraceLog.GetTrace().Trace("Processform DoProcess now on closing");
			// Invoke is synchronous, so this worker thread ends only after the form has closed.
			this.Invoke(dgDispose);
		}

		/// <summary>
		/// Works on _ScanFront alone. For BackUpUsersInstruction each active user is processed in
		/// turn, with abort handling per user as in DoProcess. DeleteUsersInstruction and
		/// BatchBackUpSelectedUsersDataInstruction make one call for the whole scanner. Any other
		/// instruction type runs nothing, and the form closes straight away.
		/// </summary>
		protected void DoDetailProcess()
		{
			TraceLog.GetTrace().Trace("Processform DoDetailProcess working");
			DisposeDialogDelegate dgDispose = new DisposeDialogDelegate(_DisposeDialog);
			PerformStepDelegate dgPerformStep = new PerformStepDelegate(_PerformStep);
			SetProcessingTextDelegate dgSetProcessingText = new SetProcessingTextDelegate(SetProcessingText);
			SetCurrentItemTextDelegate dgSetCurrentItemText = new SetCurrentItemTextDelegate(SetCurrentItemText);
			Type typ = _Instruction.GetType();

			try{
				SFWebProcessBase process = _Processor.CreateProcessClass(_Instruction);

				if(typ == typeof(BackUpUsersInstruction))
				{
					int i;
					int nNum=0;
					for(i = 0; i < _ScanFront.User.Count; i++){
						if(Abort)
						{
							TraceLog.GetTrace().Trace("Abort flag on");
							if(_ScanFront.User[i].Active)
							{
								_ScanFront.User[i].LastError = AdminToolException.ERROR_ABORT;
								_ScanFront.User[i].LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_ABORT);
								_ScanFront.User[i].Status = CurrentStatus.Abort;
							}
							continue;
						}
						SFUser sfuser = _ScanFront.User[i];
						if(sfuser.Active == true){
							this.Invoke(dgSetProcessingText, nNum++);
							this.Invoke(dgSetCurrentItemText, new object[] {sfuser.Name});
							// SingleProc receives the whole scanner, so this shared index must be
							// set before each call to select the user it applies to.
							_ScanFront.TargetUserIndex = i;
							process.SingleProc(_ScanFront, _Instruction);
							this.Invoke(dgPerformStep);
						}
					}
				}
				else if(typ == typeof(DeleteUsersInstruction) || typ == typeof(BatchBackUpSelectedUsersDataInstruction))
				{
					this.Invoke(dgSetProcessingText, 0);
					this.Invoke(dgSetCurrentItemText, new object[] {_ScanFront.HostName});
					process.SingleProc(_ScanFront, _Instruction);
					this.Invoke(dgPerformStep);
				}
			}catch(Exception ex){
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(),ex.Message));
			}

			TraceLog.GetTrace().Trace("Processform DoDetailProcess now on closing");
			this.Invoke(dgDispose);
		}

		/// <summary>
		/// Runs the instruction once against _ScanFront, with one label update and one bar step;
		/// Abort is not checked.
		/// </summary>
		protected void DoMoveProcess()
		{
			TraceLog.GetTrace().Trace("Processform DoMoveProcess working");
			DisposeDialogDelegate dgDispose = new DisposeDialogDelegate(_DisposeDialog);
			PerformStepDelegate dgPerformStep = new PerformStepDelegate(_PerformStep);
			SetProcessingTextDelegate dgSetProcessingText = new SetProcessingTextDelegate(SetProcessingText);
			SetCurrentItemTextDelegate dgSetCurrentItemText = new SetCurrentItemTextDelegate(SetCurrentItemText);
			Type typ = _Instruction.GetType();

			try{
				ProcessInstruction arcinstruction = ProcessInstructionCreator.Create(ProcessInstructionCreator.Type.BatchBackUpSelectedUsersData, string.Empty);
				SFWebProcessBase process = _Processor.CreateProcessClass(_Instruction);

				this.Invoke(dgSetProcessingText, 0);
				this.Invoke(dgSetCurrentItemText, new object[] {_ScanFront.HostName});
				process.SingleProc(_ScanFront, _Instruction);
				this.Invoke(dgPerformStep);
			}catch(Exception ex){
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(),ex.Message));
			}

			TraceLog.GetTrace().Trace("Processform DoDetailProcess now on closing");
			this.Invoke(dgDispose);
		}
		/// <summary>
		/// Merges each scanner in _ImportData into _Manager in order. A host name already in
		/// _Manager prompts ConfirmConflictForm: OK deletes the existing entry so the import takes
		/// its place, No marks the import ERROR_REFUSE_OVERWRITE, and any other answer sets Abort.
		/// Once an add would pass MaxCount, that item and every later one are marked
		/// ERROR_MAXIMUM_EXCEED.
		/// </summary>
		protected void DoItemImportProcess()
		{
			TraceLog.GetTrace().Trace("Processform DoItemImport working");
			DisposeDialogDelegate dgDispose = new DisposeDialogDelegate(_DisposeDialog);
			PerformStepDelegate dgPerformStep = new PerformStepDelegate(_PerformStep);
			SetProcessingTextDelegate dgSetProcessingText = new SetProcessingTextDelegate(SetProcessingText);
			SetCurrentItemTextDelegate dgSetCurrentItemText = new SetCurrentItemTextDelegate(SetCurrentItemText);
			Type typ = _Instruction.GetType();
			try
			{
				// bOverWirte holds the conflict form's do-this-for-all choice, and dres holds its
				// last answer. After the first conflict, a true bOverWirte reuses dres without
				// showing the form again.
				bool bOverWirte = false;
				bool bLicenseErr = false;
				int nNum = 0;
				int nCount = 0;
				DialogResult dres = DialogResult.OK;
				// Starts at 1 because the count is shown after an item ends, whereas DoProcess
				// shows it before.
				int nStep = 1;
				for(int i=0; i<_ImportData.ScanFrontCount; i++)
				{
					if(Abort)
					{
						TraceLog.GetTrace().Trace("Abort flag on");
						// Aborted imports get Status RegistFailed, not the Abort status that
						// DoProcess uses.
						_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_ABORT;
						_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_ABORT);
						_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
						continue;
					}
					if(bLicenseErr)
					{
						TraceLog.GetTrace().Trace("Abort flag on");
						_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_MAXIMUM_EXCEED;
						_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_MAXIMUM_EXCEED);
						_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
						continue;
					}
					ScanFront sf = _ImportData.GetScanFront(i);

					// Turns true on a host-name match, and back to false only when the user allows
					// the overwrite; the scanner is added only while it is false.
					bool bAdd = false;
					nCount++;
					this.Invoke(dgSetCurrentItemText, new object[] {sf.HostName});
					for(int j=0; j < _Manager.ScanFrontCount ; j++)
					{
						ScanFront sfs = _Manager.GetScanFront(j);
						
						if(sfs.HostName == sf.HostName)
						{
							bAdd = true;
							nNum++;
							// Example: three conflicts, with the box ticked and OK chosen on the
							// first, give one dialog and three replaced entries. With the box left
							// unticked, every conflict asks again.
							if(nNum == 1 || !bOverWirte)
							{
								ConfirmConflictForm ccform = new ConfirmConflictForm(sf);
								dres = ccform.ShowDialog();
								bOverWirte = ccform._bDoThisAllCheck;
							}
							if(dres == DialogResult.OK)
							{
								// The break right after the delete keeps the shifted indices of
								// _Manager from being read in this loop. Deleting first also frees
								// a slot: with MaxCount 10 and ten entries, the count drops to 9
								// and the add below passes the limit check.
								_Manager.DeleteScanFront(j);
								bAdd = false;
								break;
							}
							else if(dres == DialogResult.No)
							{
								_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_REFUSE_OVERWRITE;
								_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_REFUSE_OVERWRITE);
								_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
								break;
							}
							else
							{
								TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
								Abort = true;
								_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_ABORT;
								_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_ABORT);
								_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
								break;
							}	
						}
					}
					// A cancel in the conflict form skips the add and the bar step for this item;
					// later items are then marked aborted at the top of the loop.
					if(Abort)	continue;

					if(!bAdd)
					{
						// Reached only for new or replacing entries. A refused overwrite keeps
						// bAdd true, skips this block, and still steps the bar.
						if(_Manager.MaxCount <= _Manager.ScanFrontCount)
						{
							if(!bLicenseErr)
							{
								// Shown once; after that, bLicenseErr makes the top of the loop
								// mark every later item without asking.
								dres = NormeVik.Show(BelreLio.GetLoc().Loc("Maximum data has been registered.") + BelreLio.GetLoc().Loc("You can't register any more.") + BelreLio.GetLoc().Loc("\r\n")
									,string.Empty, MessageBoxButtons.OK);
								bLicenseErr = true;
								if(dres == DialogResult.Cancel)
								{
									TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
									Abort = true;
								}
							}
							if(!Abort)
							{
								_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_MAXIMUM_EXCEED;
								_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_MAXIMUM_EXCEED);
								_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
							}
							else
							{
								_ImportData.GetScanFront(i).LastError = AdminToolException.ERROR_ABORT;
								_ImportData.GetScanFront(i).LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_ABORT);
								_ImportData.GetScanFront(i).Status = CurrentStatus.RegistFailed;
							}
						}
						else
						{
							_Manager.AddScanFront(sf);
						}
					}

					// Items that left the loop early through continue, and this item if it
					// aborted, take no step, so the bar can end short of Maximum.
					if(!Abort)
					{
						this.Invoke(dgSetProcessingText, nStep++);
						this.Invoke(dgPerformStep);
					}
				}
			}
			catch(Exception ex)
			{
				TraceLog.GetTrace().Trace(string.Format("Exception Name : {0} , Message : {1}", ex.GetType().ToString(),ex.Message));
			}

			TraceLog.GetTrace().Trace("Processform DoItemImportProcess now on closing");
			this.Invoke(dgDispose);
		}

		/// <summary>
		/// Fires once the dialog is visible, so the workers' Invoke calls have a window to reach.
		/// The worker is chosen by instruction name first, then by which data source the
		/// constructor set; the spinner thread starts right after it.
		/// </summary>
		private void ProcessForm_Shown(object sender, EventArgs e)
		{
			if(ItemImport.NAME == _Instruction.Name)
			{
				Thread thread = new Thread(new ThreadStart(DoItemImportProcess));
				thread.Start();
			}
			else
			{
				if(_Manager != null)
				{
					Thread thread = new Thread(new ThreadStart(DoProcess));
					thread.Start();
				}
				else if(_ScanFront != null)
				{
					Thread thread1 = new Thread(new ThreadStart(DoDetailProcess));
					thread1.Start();
				}
			}

			IsActionSpinner = true;
			ActionSpinnerThread = new Thread(new ThreadStart(ShowSpinnerProc));
			ActionSpinnerThread.Start();
		}
		#endregion [---Event---]

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label_ProcessName;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button button_Abort;
		private System.Windows.Forms.Label label_Progress;
		private System.Windows.Forms.Label label_CurrentItem;
		private System.Windows.Forms.PictureBox pictureBox_Progress;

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
			this.label_ProcessName = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.button_Abort = new System.Windows.Forms.Button();
			this.label_Progress = new System.Windows.Forms.Label();
			this.label_CurrentItem = new System.Windows.Forms.Label();
			this.pictureBox_Progress = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Progress)).BeginInit();
			this.SuspendLayout();
			// 
			// label_ProcessName
			// 
			this.label_ProcessName.AutoSize = true;
			this.label_ProcessName.Location = new System.Drawing.Point(14, 66);
			this.label_ProcessName.Name = "label_ProcessName";
			this.label_ProcessName.Size = new System.Drawing.Size(82, 14);
			this.label_ProcessName.TabIndex = 2;
			this.label_ProcessName.Text = "Process name";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(78, 106);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(400, 27);
			this.progressBar.TabIndex = 3;
			// 
			// button_Abort
			// 
			this.button_Abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Abort.AutoSize = true;
			this.button_Abort.Location = new System.Drawing.Point(358, 139);
			this.button_Abort.Name = "button_Abort";
			this.button_Abort.Size = new System.Drawing.Size(120, 27);
			this.button_Abort.TabIndex = 4;
			this.button_Abort.Text = "Abort";
			this.button_Abort.UseVisualStyleBackColor = true;
			this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
			// 
			// label_Progress
			// 
			this.label_Progress.AutoSize = true;
			this.label_Progress.Location = new System.Drawing.Point(14, 10);
			this.label_Progress.Name = "label_Progress";
			this.label_Progress.Size = new System.Drawing.Size(135, 14);
			this.label_Progress.TabIndex = 0;
			this.label_Progress.Text = "Processing ... (1 / 100)";
			// 
			// label_CurrentItem
			// 
			this.label_CurrentItem.AutoSize = true;
			this.label_CurrentItem.Location = new System.Drawing.Point(14, 37);
			this.label_CurrentItem.Name = "label_CurrentItem";
			this.label_CurrentItem.Size = new System.Drawing.Size(149, 14);
			this.label_CurrentItem.TabIndex = 1;
			this.label_CurrentItem.Text = "Current Processing item : ";
			// 
			// pictureBox_Progress
			// 
			this.pictureBox_Progress.Location = new System.Drawing.Point(17, 95);
			this.pictureBox_Progress.Name = "pictureBox_Progress";
			this.pictureBox_Progress.Size = new System.Drawing.Size(44, 48);
			this.pictureBox_Progress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox_Progress.TabIndex = 5;
			this.pictureBox_Progress.TabStop = false;
			// 
			// ProcessForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(491, 178);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox_Progress);
			this.Controls.Add(this.label_CurrentItem);
			this.Controls.Add(this.label_Progress);
			this.Controls.Add(this.button_Abort);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.label_ProcessName);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProcessForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProcessForm";
			this.Shown += new System.EventHandler(this.ProcessForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Progress)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

}
