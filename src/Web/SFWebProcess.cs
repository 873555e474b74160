/*
 * Implements the HTML web-menu path for batch work on devices. SFWebProcess holds one
 * WebMenuClient and one page analyzer, shared by all steps of a process object. Process picks a
 * subclass by the exact instruction type and runs it on each active device through Process_Loop;
 * CreateProcessClass makes the same choice but only returns the object. SFWebAdminBatchProcess
 * adds the steps that subclasses chain in Process_Core, and InitClient must come first because the
 * ping and every request read host and credentials from the client. Replies are HTML pages
 * classified by AnalizePage, and page kinds become AdminToolExceptions that SingleProc stores on
 * the device.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SFAdministrationTool.Data.SFWebApiV2;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using System.Net;

namespace SFAdministrationTool.Web
{
	public class SFWebProcess : SFWebProcessBase
	{
		protected const int LANG_ENGLISH = 1033;

		/// <summary>
		/// The client starts with empty host, user and password. InitClient fills them per device,
		/// so the client keeps the last device's values until the next InitClient call.
		/// </summary>
		protected WebMenuClient _Client;
		protected WebMenuClient Client { get { return this._Client; } }

		protected AnalizePage _Analizer = new AnalizePage();
		protected AnalizePage Analizer { get { return this._Analizer; } }
		/// <summary>
		/// Forwards to the client, so the setting applies to every later request made by this
		/// process object.
		/// </summary>
		public WebMenuAccessMode AccessMode
		{
			get { return Client.AccessMode; }
			set { Client.AccessMode = value; }
		}

		public SFWebProcess()
		{
			_Client = new WebMenuClient(String.Empty, String.Empty, String.Empty, WebMenuAuthMode.Device_Auth, WebMenuLoginMode.Login_As_Admin, LANG_ENGLISH, WebMenuAccessMode.HTTPS);
		}

		/// <summary>
		/// Devices with Active false are skipped. A failure inside one device's Process_Core is
		/// recorded on that device by SingleProc, and the loop moves on.
		/// </summary>
		protected void Process_Loop(SFDataManager scanfront, ProcessInstruction instruction)
		{
			for (int i = 0; i < scanfront.ScanFrontCount; i++)
			{
				ScanFront sf = scanfront.GetScanFront(i);
				if (sf.Active)
				{
					SingleProc(sf, instruction);
				}
			}
		}

		/// <summary>
		/// Matching uses the exact runtime type, so a subclass of a listed instruction type is not
		/// matched and ends in the Inner Error exception. The mapping is the same as in Process,
		/// but the new object is only returned, not run.
		/// </summary>
		public override SFWebProcessBase CreateProcessClass(ProcessInstruction instruction)
		{
			Type processType = instruction.GetType();
			SFWebProcess process = null;

			if (processType == typeof(BatchRestoreAllSettingsInstruction))
			{
				process = new SFWebRestoreProcess();
			}
			else if (processType == typeof(BatchRestoreUserDataInstruction))
			{
				process = new SFWebRestoreUserDataProcess();
			}
			else if (processType == typeof(BatchVerUpInstruction))
			{
				process = new SFWebVerUpProcess();
			}
			else if (processType == typeof(BatchBackUpAllSettingsInstruction))
			{
				process = new SFWebBackUpProcess();
			}
			else if (processType == typeof(BatchBackUpUserDataInstruction))
			{
				process = new SFWebBackUpUserDataProcess();
			}
			else if (processType == typeof(BatchBackUpSelectedUsersDataInstruction))
			{
				process = new SFWebBackUpSelectedUsersDataProcess();
			}
			else if (processType == typeof(CheckConnectionInstruction))
			{
				process = new SFCheckConnectionProcess();
			}
			else if (processType == typeof(GetUserInformationsInstruction))
			{
				process = new SFWebGetUserInformationsProcess();
			}
			else if (processType == typeof(BackUpUsersInstruction))
			{
				process = new SFWebBackUpUsersProcess();
			}
			else if (processType == typeof(DeleteUsersInstruction))
			{
				process = new SFWebDeleteUsersProcess();
			}

			else if (processType == typeof(BatchCertificateUpload))
			{
				process = new SFWebCertificateUploadProcess();
			}
			else if (processType == typeof(BatchServerCertificateUpload))
			{
				process = new SFWebServerCertificateUploadProcess();
			}
			else
			{
				throw new AdminToolException(BelreLio.GetLoc().Loc("Inner Error"),
												CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_INNER_SEQUENCE);
			}

			if (process == null)
			{
				throw new AdminToolException(BelreLio.GetLoc().Loc("Inner Error"),
												CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_INNER_SEQUENCE);
			}

			return process;
		}


		/// <summary>
		/// Creates a fresh process object for the instruction and runs it over the manager's
		/// devices. That object's client and analyzer are separate from this instance's.
		/// </summary>
		public void Process(SFDataManager scanfront, ProcessInstruction instruction)
		{
			Type processType = instruction.GetType();
			SFWebProcess process = null;

			if( processType == typeof(BatchRestoreAllSettingsInstruction) )
			{
				process = new SFWebRestoreProcess();
			}
			else if( processType == typeof(BatchRestoreUserDataInstruction) )
			{
				process = new SFWebRestoreUserDataProcess();
			}
			else if (processType == typeof(BatchVerUpInstruction))
			{
				process = new SFWebVerUpProcess();
			}
			else if (processType == typeof(BatchBackUpAllSettingsInstruction))
			{
				process = new SFWebBackUpProcess();
			}
			else if (processType == typeof(BatchBackUpUserDataInstruction))
			{
				process = new SFWebBackUpUserDataProcess();
			}
			else if (processType == typeof(BatchBackUpSelectedUsersDataInstruction))
			{
				process = new SFWebBackUpSelectedUsersDataProcess();
			}
			else if (processType == typeof(CheckConnectionInstruction))
			{
				process = new SFCheckConnectionProcess();
			}
			else if (processType == typeof(GetUserInformationsInstruction))
			{
				process = new SFWebGetUserInformationsProcess();
			}
			else if (processType == typeof(BackUpUsersInstruction))
			{
				process = new SFWebBackUpUsersProcess();
			}
			else if (processType == typeof(DeleteUsersInstruction))
			{
				process = new SFWebDeleteUsersProcess();
			}
			else if (processType == typeof(BatchCertificateUpload))
			{
				process = new SFWebCertificateUploadProcess();
			}
			else if (processType == typeof(BatchServerCertificateUpload))
			{
				process = new SFWebServerCertificateUploadProcess();
			}
			else
			{
				throw new AdminToolException(BelreLio.GetLoc().Loc("Inner Error"),
												CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_INNER_SEQUENCE);
			}

			if( process == null )
			{
				throw new AdminToolException(BelreLio.GetLoc().Loc("Inner Error"),
												CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_INNER_SEQUENCE);
			}

			process.Process_Loop(scanfront, instruction);
		}
	}

	public class SFWebAdminBatchProcess : SFWebProcess
	{
		protected virtual string GetProcessPath()
		{
			return(String.Empty);
		}

		/// <summary>
		/// Copies the host and administrator credentials into the shared client. Authentication
		/// ends as server authentication in DomainAdmin tool mode and as device authentication
		/// otherwise.
		/// </summary>
		protected void InitClient(ScanFront scanfront)
		{
			Client.HostName = scanfront.HostName;
			Client.UserName = scanfront.Administrator.Name;
			Client.Password = scanfront.Administrator.Password;
			Client.LoginMode = WebMenuLoginMode.Login_As_Admin;
			Client.AuthMode = WebMenuAuthMode.Device_Auth;
			Client.Lang = LANG_ENGLISH;
			if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
			{
				Client.AuthMode = WebMenuAuthMode.Server_Auth;
			}
			else
			{
				Client.AuthMode = WebMenuAuthMode.Device_Auth;
			}
		}

		protected const string WEBPATH_LOGIN = "/login";
		protected const string WEBPATH_VERSIONS = "/versions";

		/// <summary>
		/// A host counts as a ScanFront only if GET /login returns a page that AnalizePage
		/// classifies as the login page. A network error also gives InvalidHost.
		/// </summary>
		protected virtual void CheckHostIsScanFront()
		{
			try
			{
				string retHTML = Client.GET(WEBPATH_LOGIN);
				if (Analizer.Analize(retHTML) != WebMenuPage.login)
				{
					throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_HOSTNAME_INVALID),
												CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
				}
			}
			catch (System.Net.WebException ex)
			{
				throw new AdminToolException(ex.Message, CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
			}
		}

		/// <summary>
		/// There is no try here, so a WebException from this request reaches SingleProc and is
		/// mapped there by its status.
		/// </summary>
		protected virtual void CheckScanFrontVersion()
		{
			string retHTML = Client.GET(WEBPATH_LOGIN);

			if (Analizer.IsOldVersionPage(retHTML))
			{
				throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_VERSION_OLD),
												CurrentStatus.VersionError, AdminToolException.ERROR_VERSION_OLD);
			}
		}

		/// <summary>
		/// Any page other than the versions page is taken as a failed login and reported as a wrong
		/// password, and so is a network error. On success the device's Versions list is replaced
		/// by a new one filled from the page.
		/// </summary>
		protected virtual void GetScanFrontVersions(ScanFront scanfront)
		{
			try
			{
				string retHTML = Client.GET(WEBPATH_VERSIONS);

				if (Analizer.Analize(retHTML) != WebMenuPage.VERSIONS)
				{
					throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_PASSWORD_INVALID),
												CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
				}

				scanfront.Versions = new List<SFVersion>();
				Analizer.GetVersionInfo(retHTML, scanfront.Versions);
			}
			catch (System.Net.WebException ex)
			{
				throw new AdminToolException(ex.Message, CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
			}
		}

		protected virtual void TryToLogin()
		{

		}

		/// <summary>
		/// Pings once with no retry, unlike the Stella variant. InitClient must already have set
		/// the host.
		/// </summary>
		protected virtual void TryToPingConnect()
		{
			TraceLog.GetTrace().Trace(String.Format("TryToPingConnect : {0}", Client.HostName));

			bool bRet = TorvidexPing.TryConnect(Client.HostName);
			if( !bRet )
			{
				throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_NOT_FOUND),
											CurrentStatus.NotFound, AdminToolException.ERROR_NOT_FOUND);
			}
		}

		/// <summary>
		/// Requests /sysinfo to test the credentials. A login page makes LoginSucceeded throw
		/// PasswordIncorrect, and an error page makes CheckWebError throw. Any other page passes.
		/// </summary>
		protected virtual void CheckScanFrontLogin()
		{
			try
			{
				string retHTML = Client.GET("/sysinfo");
				WebMenuPage result = Analizer.Analize(retHTML);
				LoginSucceeded(result, retHTML);
				CheckWebError(result, retHTML);
			}
			catch (System.Net.WebException ex)
			{
				throw new AdminToolException(ex.Message, CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
			}
		}

		/// <summary>
		/// Clears the device's user list first, even if the download then fails. Posts fn=user.xml
		/// to /download and saves the result to downloadpath. A non-empty text reply that is a
		/// login or error page means failure, as does a network error; an empty reply counts as
		/// success.
		/// </summary>
		protected bool UserDataDownLoad(ScanFront scanfront, string downloadpath)
		{
			scanfront.User.Clear();
			TraceLog.GetTrace().Trace("scanfront.User.Clear()");


			InitClient(scanfront);
			TraceLog.GetTrace().Trace("InitClient(scanfront)");


			List<PostParam> postparams = new List<PostParam>();
			postparams.Add(new PostParam("fn", "user.xml"));
			TraceLog.GetTrace().Trace("MakePostParams(postparams);");

			try
			{
				string retHTML = Client.DOWNLOAD("/download", downloadpath, postparams);
				if (retHTML != string.Empty)
				{
					TraceLog.GetTrace().Trace("retHTML != string.Empty");
					WebMenuPage result = this._Analizer.Analize(retHTML);
					if (result == WebMenuPage.login)
					{
						return false;
					}
					else if (result == WebMenuPage.ERRORPAGE)
					{
						return false;
					}
				}
			}
			catch (System.Net.WebException ex)
			{
				TraceLog.GetTrace().Trace(ex.Message);

				return false;
			}

			return true;
		}


		/// <summary>
		/// Splits an error page's text as code:text. For example, "ABC:No space" gives startIndex
		/// 4, message2 "No space" and code "ABC". With no colon, IndexOf returns -1, so startIndex
		/// is 0 and both the code and message2 are the whole message. The two listed codes throw
		/// the old-version text with VersionError; any other code throws the page's own text. Other
		/// page kinds return without action.
		/// </summary>
		protected virtual void CheckSupportCertificate(string htmlpage, WebMenuPage page)
		{
			string message = string.Empty;
			int errorNo = 0;
			AnalizePage analizer = new AnalizePage();



			if (page == WebMenuPage.ERRORPAGE)
			{
				message = analizer.GetError(htmlpage);

				int startIndex = message.IndexOf(':') + 1;
				int length = message.Length - startIndex;
				string message2 = string.Empty;
				message2 = message.Substring(startIndex, length);

				string cErrCode = message.Split(':')[0];
				if ((cErrCode == "800F0004") || (cErrCode == "800F000E"))
				{
					errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
					AdminToolException exceptionResult = new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_VERSION_OLD), CurrentStatus.VersionError, errorNo);
					throw exceptionResult;
				}
				else
				{
					errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
					AdminToolException exceptionResult = new AdminToolException(message2, CurrentStatus.ErrorFromScanFront, errorNo);
					throw exceptionResult;
				}
			}
		}

		/// <summary>
		/// An old-version error page gets the generic ERROR_FROM_SCANFRONT text instead of the page
		/// text. Both cases use the same number and status.
		/// </summary>
		protected virtual void CheckWebError(WebMenuPage page, string retHTML)
		{
			string message = string.Empty;
			if (page == WebMenuPage.ERRORPAGE)
			{
				int errorNo = 0;

				if (Analizer.IsOldVersionPage(retHTML))
				{
					errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
					message = AdminToolException.ErrorNo2String(errorNo);
				}
				else
				{
					errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
					message = Analizer.GetError(retHTML);
				}

				AdminToolException exceptionResult = new AdminToolException(message, CurrentStatus.ErrorFromScanFront, errorNo);
				throw exceptionResult;
			}
		}


		/// <summary>
		/// Landing on the login page after a request means the credentials were rejected.
		/// </summary>
		protected virtual void LoginSucceeded(WebMenuPage page, string retHTML)
		{
			if (page == WebMenuPage.login)
			{
				throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_PASSWORD_INVALID), CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
			}
		}

		protected virtual void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
		{
		}

		/// <summary>
		/// Every exception from Process_Core becomes an AdminToolException in the inner try and is
		/// stored by the outer catch. An HTTP 401 is not singled out here and falls into
		/// ERROR_UNKNOWN_WEB.
		/// </summary>
		public override void SingleProc(ScanFront scanfront, ProcessInstruction instruction)
		{
			TraceLog.GetTrace().Trace("SFWebAdminBatchProcess SingleProc Start");

			Type processType = instruction.GetType();
			try
			{
				try
				{
					Process_Core(scanfront, instruction);

					scanfront.LastError = AdminToolException.ERROR_SUCCESS;
					scanfront.LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_SUCCESS);
					scanfront.Status = CurrentStatus.Connect;

					if (processType == typeof(BackUpUsersInstruction) && scanfront.TargetUserIndex >= 0)
					{
						scanfront.User[scanfront.TargetUserIndex].LastError = AdminToolException.ERROR_SUCCESS;
						scanfront.User[scanfront.TargetUserIndex].LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_SUCCESS);
						scanfront.User[scanfront.TargetUserIndex].Status = CurrentStatus.Connect;
					}
				}
				catch (IOException ex)
				{
					TraceLog.GetTrace().Trace("IOException error!!!");
					TraceLog.GetTrace().TraceException(ex);

					throw new AdminToolException(ex.Message, CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_IO);
				}
				catch (System.Net.WebException ex)
				{
					TraceLog.GetTrace().Trace("WebException error!!!");
					TraceLog.GetTrace().TraceException(ex);

					if (ex.Status == System.Net.WebExceptionStatus.Timeout)
					{
						int err = AdminToolException.ERROR_TIMEOUT;
						throw new AdminToolException(AdminToolException.ErrorNo2String(err), CurrentStatus.TimeOut, err);
					}
					else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure ||
						ex.Status == System.Net.WebExceptionStatus.NameResolutionFailure)
					{
						int err = AdminToolException.ERROR_NOT_FOUND;
						throw new AdminToolException(AdminToolException.ErrorNo2String(err), CurrentStatus.NotFound, err);
					}
					else
					{
						throw new AdminToolException(ex.Message, CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN_WEB);
					}
				}
				catch (AdminToolException ex)
				{
					TraceLog.GetTrace().Trace("AdminToolException error!!!");
					TraceLog.GetTrace().TraceException(ex);

					throw ex;
				}
				catch (UnauthorizedAccessException ex)
				{
					TraceLog.GetTrace().Trace("UnauthorizedAccessException error!!!");
					TraceLog.GetTrace().TraceException(ex);

					throw new AdminToolException(ex.Message, CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNAUTORIZED_ACCESS);
				}
				catch (Exception ex)
				{
					TraceLog.GetTrace().Trace("Unknown Exception error!!!");
					TraceLog.GetTrace().TraceException(ex);

					throw new AdminToolException(ex.Message, CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN);
				}
			}
			catch (AdminToolException ex)
			{
				scanfront.LastError = ex.ErrorNo;
				scanfront.Status = ex.Status;
				scanfront.LastErrorString = ex.Message;

				// For single-user backup the targeted user also takes the failure, mirroring the
				// success branch.
				if (processType == typeof(BackUpUsersInstruction) && scanfront.TargetUserIndex >= 0)
				{
					scanfront.User[scanfront.TargetUserIndex].LastError = ex.ErrorNo;
					scanfront.User[scanfront.TargetUserIndex].LastErrorString = ex.Message;
					scanfront.User[scanfront.TargetUserIndex].Status = ex.Status;
				}

				// A failed delete may already have removed some users, so the device's current
				// user list is downloaded again to a temp file. A separate ScanFront is used
				// because the download clears the user list of the object it is given.
				if (processType == typeof(DeleteUsersInstruction))
				{
					bool IsDownLoaded = false;
					string tempfilename = System.IO.Path.GetTempFileName();
					ScanFront checker = new ScanFront(scanfront.HostName);
					checker.Administrator.Password = scanfront.Administrator.Password;

					try
					{
						IsDownLoaded = UserDataDownLoad(checker, tempfilename);
						if (!System.IO.File.Exists(tempfilename))
						{
							IsDownLoaded = false;
						}
						if (IsDownLoaded)
						{
							checker.AddUserFromFile(tempfilename);
						}
						// Each active user first takes the error. If the list was fetched, a user
						// whose Guid no longer appears on the device is reset to success. For
						// example, with three active users and two of them missing from the
						// downloaded list, those two end as Connect and the third keeps the error.
						// If the download failed, all three keep the error.
						foreach (SFUser user in scanfront.User)
						{
							if (user.Active)
							{
								user.LastError = ex.ErrorNo;
								user.LastErrorString = ex.Message;
								user.Status = ex.Status;
								if (IsDownLoaded)
								{
									SFUser resultuser;
									resultuser = checker.FindUser(user.Guid);
									if (resultuser == null)
									{
										user.LastError = AdminToolException.ERROR_SUCCESS;
										user.LastErrorString = AdminToolException.ErrorNo2String(AdminToolException.ERROR_SUCCESS);
										user.Status = CurrentStatus.Connect;
									}
								}
							}
						}

					}
					finally
					{
						// Path.GetTempFileName creates the file, so it is removed here whether or
						// not the download wrote to it.
						if (System.IO.File.Exists(tempfilename))
						{
							System.IO.File.Delete(tempfilename);
						}
					}
				}
			}

			// The access time advances only when the device answered, meaning success or
			// ERROR_FROM_SCANFRONT.
			if (scanfront.LastError == AdminToolException.ERROR_SUCCESS ||
				scanfront.LastError == AdminToolException.ERROR_FROM_SCANFRONT)
			{
				scanfront.LastAccessTime = DateTime.Now;
			}
			TraceLog.GetTrace().Trace("SFWebAdminBatchProcess SingleProc End");
		}
	}

	/// <summary>
	/// Restores all settings. After InitClient, ping, host check and login check, the file named by
	/// instruction.ProcessPath is posted to /upload. The reply page is then checked for a login
	/// page and then for an error page.
	/// </summary>
	public class SFWebRestoreProcess : SFWebAdminBatchProcess
	{
		protected override string GetProcessPath()
		{
			return("/upload");
		}

		/// <summary>
		/// Virtual, so subclasses can send other form fields with the same upload sequence.
		/// </summary>
		protected virtual void MakePostParams(List<PostParam> postparams)
		{
			postparams.Add(new PostParam("UploadFile", "allsettings"));
		}

		protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
		{
			InitClient(scanfront);

			// The ping comes after InitClient because it reads the host from the client.
			TryToPingConnect();

			CheckHostIsScanFront();

			CheckScanFrontLogin();

			List<PostParam> postparams = new List<PostParam>();
			MakePostParams(postparams);
			string uploadpath = instruction.ProcessPath;
			string retHTML = Client.UPLOAD(GetProcessPath(), uploadpath, postparams);
			WebMenuPage result = Analizer.Analize(retHTML);
			LoginSucceeded(result, retHTML);
			CheckWebError(result, retHTML);
		}
	}
}
