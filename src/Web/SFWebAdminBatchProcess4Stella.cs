/*
 * Runs one batch instruction against a single device over the JSON web API and records every
 * outcome on the ScanFront object instead of throwing. SingleProc calls Process_Core, which
 * subclasses override. Subclasses can call CheckConnection (ping, then model check) and
 * CheckScanFrontLogin before doing their work. When these helpers connect successfully they
 * disconnect again, so no session stays open between steps. Results reach the caller only through
 * LastError, LastErrorString, Status and LastAccessTime.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

using Torvidex.Util.Net;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data.SFWebApiV2;

namespace SFAdministrationTool.Web
{

	internal class SFWebAdminBatchProcess4Stella : SFWebProcess4Stella
	{
		public SFWebAdminBatchProcess4Stella()
			: base()
		{
		}
#region CheckConnection
		
		/// <summary>
		/// The ping runs first, so an unreachable host ends as NotFound. Otherwise it would end as
		/// the InvalidHost that CheckHostIsScanFront gives for any web failure other than 401.
		/// </summary>
		protected virtual void CheckConnection(SFAdministrationTool.Data.ScanFront scanfront)
		{
			#region 疎通確認
			TraceLog.GetTrace().Trace("TryPingConnect");
			//pingで疎通確認
			TryToPingConnect(scanfront.HostName);
	
			#endregion

			#region 機種確認
			TraceLog.GetTrace().Trace("CheckHostIsScanFront");

			//機種確認
			CheckHostIsScanFront(scanfront);
			#endregion


		}

		/// <summary>
		/// Makes up to three attempts and sleeps 500 ms after each failed one, the last included. A
		/// dead host therefore costs three ping timeouts plus 1.5 s before NotFound is thrown.
		/// </summary>
		protected virtual void TryToPingConnect(string ip)
		{
			bool bRet = false;
			for (int i = 0; i < 3; i++)
			{
				bRet = TorvidexPing.TryConnect(ip);
				if (bRet)
				{
					break;
				}
				else
				{
					System.Threading.Thread.Sleep(500);
				}
			}

			if (!bRet)
			{
				TraceLog.GetTrace().Trace("Error, TryConnect failed.");

				throw new AdminToolException(AdminToolException.ErrorNo2String(AdminToolException.ERROR_NOT_FOUND), CurrentStatus.NotFound, AdminToolException.ERROR_NOT_FOUND);
			}
			
		}

		/// <summary>
		/// Logs in as an ordinary user to tell hosts apart. A 401 means a device that refuses this
		/// user (DenyRemoteOperation), and any other web failure means the host is not a ScanFront.
		/// A reply that fails JSON parsing is examined as HTML.
		/// </summary>
		protected virtual void CheckHostIsScanFront(SFAdministrationTool.Data.ScanFront scanfront)
		{
			ResConnect resConnect=null;

			try
			{
				TraceLog.GetTrace().Trace("ConnectAsUser");
				resConnect=ScanFrontWebApi.ConnectAsUser(scanfront);
			}
			catch (System.Net.WebException ex)
			{
				if (ex.Status == System.Net.WebExceptionStatus.ProtocolError
					&& ex.StatusCode() == System.Net.HttpStatusCode.Unauthorized)
				{
					//ユーザーでありログイン出来ない
					TraceLog.GetTrace().Trace("Error, Access denied.");

					throw new AdminToolException(CurrentStatus.DenyRemoteOperation, AdminToolException.ERROR_DENY_FROM_SCANFRONT);
				}
				else
				{
					TraceLog.GetTrace().Trace("Error, Host is not ScanFront.");
					throw new AdminToolException(ex.Message, CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
				}
			}
			catch (Torvidex.Util.Json.JsonSerializerException ex)
			{
				// The raw bytes of the reply that could not be parsed are decoded as UTF-8.
				// AnalizePage then checks whether the host served an HTML login page instead of
				// JSON, which marks the earlier model.
				string recvResponse = System.Text.Encoding.UTF8.GetString(ex.SrcData);

				//レスポンスをページクラスで分析
				AnalizePage analizer = new AnalizePage();
				WebMenuPage pageType = analizer.Analize(recvResponse);

				if (pageType == WebMenuPage.login)
				{
					//前世代スキャンフロント
					TraceLog.GetTrace().Trace("Error, Host is previous model.");

					throw new AdminToolException(CurrentStatus.InvalidHost, AdminToolException.ERROR_PREVIOUS_MODEL);
				}

				TraceLog.GetTrace().Trace("Error, Host is not ScanFront.");

				throw new AdminToolException(CurrentStatus.InvalidHost, AdminToolException.ERROR_HOSTNAME_INVALID);
			}
			finally
			{
				// The finally runs on every path, but only a successful connect has a connection
				// id to release. After an exception resConnect is still null and no disconnect is
				// sent.
				if (resConnect!=null
					&& resConnect.IsSuccess())
				{
					//切断処理
					TraceLog.GetTrace().Trace("Disconnect");
					ScanFrontWebApi.Disconnect(scanfront, resConnect.connectionid);

					resConnect=null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Two-stage check: Chorin4Stella.CanLogin must report ERROR_SUCCESS, then a real admin
		/// Connect is tried. A Connect result of 1 is reported as an error from the device, and any
		/// other failure as a wrong admin password. AdminToolExceptions raised inside pass through
		/// the WebException catch untouched.
		/// </summary>
		protected virtual void CheckScanFrontLogin(SFAdministrationTool.Data.ScanFront scanfront)
		{
			try
			{
				//adminができるかCHORINで確認
				Data.Chorin4Stella.ChorinWebError chorinWebError =
					Data.Chorin4Stella.Chorin4Stella.CanLogin(scanfront);
				if (chorinWebError != Data.Chorin4Stella.ChorinWebError.ERROR_SUCCESS)
				{
					//can't login
					throw new AdminToolException(CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_ADMIN_PASSWORD_INVALID);
				}
				else
				{
					//ログイン接続を試してみて、結果をみる。
					ResConnect resConnect=ScanFrontWebApi.Connect(scanfront);

					if( resConnect.IsSuccess() )
					{
						//切断処理
						ScanFrontWebApi.Disconnect(scanfront, resConnect.connectionid);
					}
					else if(resConnect.result == 1)
					{
						throw new AdminToolException(CurrentStatus.ErrorFromScanFront, AdminToolException.ERROR_FROM_SCANFRONT);
					}
					else
					{
						//can't login
						throw new AdminToolException(CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_ADMIN_PASSWORD_INVALID);
					}
				}
			}
			catch (System.Net.WebException ex)
			{
				// Only network failures land here. They are reported with ERROR_PASSWORD_INVALID,
				// not the admin-specific code used above.
				throw new AdminToolException(ex.Message, CurrentStatus.PasswordIncorrect, AdminToolException.ERROR_PASSWORD_INVALID);
			}
		}

		/// <summary>
		/// Subclasses put the instruction's work here; with this empty body SingleProc records
		/// plain success.
		/// </summary>
		protected virtual void Process_Core(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
		{
		}

		/// <summary>
		/// The inner try maps each exception kind to an AdminToolException with a matching status.
		/// The outer catch stores that on scanfront, so a failure inside Process_Core is recorded
		/// rather than passed to the caller.
		/// </summary>
		public override void SingleProc(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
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

					// For BackUpUsersInstruction the user at TargetUserIndex is also marked
					// successful. A negative index means there is no single target and skips this
					// step.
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
					else if (ex.Status == System.Net.WebExceptionStatus.ProtocolError
						&& ex.StatusCode() == System.Net.HttpStatusCode.Unauthorized)
					{
						//ユーザーエラー スキャンフロントからのエラー
						int err = AdminToolException.ERROR_DENY_FROM_SCANFRONT;
						// An HTTP 401 is treated as a refusal by the device. The base
						// SFWebAdminBatchProcess instead folds it into ERROR_UNKNOWN_WEB.
						throw new AdminToolException(
							CurrentStatus.ErrorFromScanFront, err);
					}
					else
					{
						throw new AdminToolException(ex.Message, CurrentStatus.ErrorWhileProcessing, AdminToolException.ERROR_UNKNOWN_WEB);
					}
				}
				catch(AdminToolException ex)
				{
					TraceLog.GetTrace().Trace("AdminToolException error!!!");
					TraceLog.GetTrace().TraceException(ex);

					// Already mapped exceptions are only logged and handed to the outer catch
					// unchanged.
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
				// On failure only the device fields are set; unlike the success path, no per-user
				// entry is updated here.
				scanfront.LastError = ex.ErrorNo;
				scanfront.Status = ex.Status;
				scanfront.LastErrorString = ex.Message;
			}

			// The access time advances only when the device answered, that is on success or
			// ERROR_FROM_SCANFRONT. Timeouts, not-found and local errors leave it as it was.
			if (scanfront.LastError == AdminToolException.ERROR_SUCCESS || 
				scanfront.LastError == AdminToolException.ERROR_FROM_SCANFRONT)
			{
				scanfront.LastAccessTime = DateTime.Now;
			}

			TraceLog.GetTrace().Trace("SFWebAdminBatchProcess SingleProc End");
		}
	}
}
