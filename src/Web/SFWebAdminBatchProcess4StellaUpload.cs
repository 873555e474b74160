/*
 * Defines two Stella processes on the JSON-based base class. The abstract upload process runs a
 * fixed sequence per device: connection and model check, the PreUpload hook, building an
 * UploadedModule from the instruction, writing it to a temp file, uploading it, then PostUpload
 * only after a zero upload result. The user-information process checks the connection, then
 * fetches the user list, the versions and the controller information in that order, and stops at
 * the first failure with a mapped AdminToolException. Both leave recording of the outcome to
 * SingleProc in the base class.
 */
using System;
using System.IO;

using Torvidex.Util;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data.SFWebApiV2;

namespace SFAdministrationTool.Web
{

#region SFWebAdminBatchProcess4StellaUpload
	internal abstract class SFWebAdminBatchProcess4StellaUpload
		: SFWebAdminBatchProcess4Stella
	{
		protected override void Process_Core(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
		{
			#region 疎通＆機種確認
			//疎通、機種確認
			TraceLog.GetTrace().Trace("CheckConnection");

			CheckConnection(scanfront);


			#endregion

			#region pre upload

			//前処理
			TraceLog.GetTrace().Trace("PreUpload");

			PreUpload(scanfront, instruction);

			#endregion

			#region 転送ファイル作成

			//転送ファイル作成
			TraceLog.GetTrace().Trace("CreateUploadedModule");

			UploadedModule uploadedModule = CreateUploadedModule(instruction);

			// The name is a local timestamp to the second plus the module name. A file left from a
			// run in the same second would clash, so it is removed before writing.
			string tempFile = Path.Combine(Path.GetTempPath(), DateTime.Now.ToString("yyMMddHHmmss") + UploadedModuleInfo.UploadedModuleName);

			//一時ファイルが残っていたら消す
			if(File.Exists(tempFile))
				File.Delete(tempFile);

			TraceLog.GetTrace().Trace("uploadedModule.Write");

			uploadedModule.Write(tempFile);
			#endregion


			int retUpload;
			AdminToolException exceptionResult = null;
			try
			{
				//アップロード
				TraceLog.GetTrace().Trace("scanfront.Upload");
				retUpload = ScanFrontWebApi.Upload(scanfront, tempFile);

				// Any nonzero return is turned into an exception here, so PostUpload runs only
				// after a zero result.
				if (retUpload != 0)
				{
					TraceLog.GetTrace().Trace("Error, upload failed.");

					exceptionResult = CreateAdminToolException(retUpload);

					throw exceptionResult;
				}

				//後処理
				TraceLog.GetTrace().Trace("PostUpload");

				PostUpload(scanfront, instruction);
			}
			finally
			{
				// The temp file is removed whether the upload succeeded, returned an error code or
				// threw.
				File.Delete(tempFile);
			}
		}

		/// <summary>
		/// Maps the upload return code. 2 gives device password invalid with PasswordIncorrect, and
		/// 1 gives ERROR_FROM_SCANFRONT with DisConnect. Any other value, for example 5, gives
		/// ERROR_UNKNOWN with ErrorFromScanFront. The message is always ErrorNo2String of the
		/// chosen number.
		/// </summary>
		protected virtual AdminToolException CreateAdminToolException(int versionUpRet)
		{
			int errorNo = AdminToolException.ERROR_UNKNOWN;
			CurrentStatus currentStatus = CurrentStatus.ErrorFromScanFront;
			string Str_ErrorMsg = string.Empty;

			switch (versionUpRet)
			{
				case 2:
				{	//機器PASS不正
					errorNo = AdminToolException.ERROR_DEVICE_PASSWORD_INVALID;
					currentStatus = CurrentStatus.PasswordIncorrect;
					Str_ErrorMsg =
						AdminToolException.ErrorNo2String( errorNo );
					break;
				}

				case 1:
				{	//切断されていた
					errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
					currentStatus = CurrentStatus.DisConnect;
					Str_ErrorMsg =
						AdminToolException.ErrorNo2String( errorNo );
					break;
				}

				default:
				{
					Str_ErrorMsg =
						AdminToolException.ErrorNo2String( errorNo );
					break;
				}
			}

			return new AdminToolException(
				AdminToolException.ErrorNo2String( errorNo ),
					currentStatus, errorNo );
		}

		/// <summary>
		/// Hook that runs after the connection check and before the module is built; empty here.
		/// </summary>
		protected virtual void PreUpload(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
		{
		}

		/// <summary>
		/// Hook that runs only after a zero upload result, while the temp file still exists; empty
		/// here.
		/// </summary>
		protected virtual void PostUpload(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
		{
		}

		/// <summary>
		/// Subclasses supply the module that is written to the temp file and sent to the device.
		/// </summary>
		protected abstract UploadedModule CreateUploadedModule(SFAdministrationTool.Process.ProcessInstruction instruction);
	}
#endregion

#region 情報取得
	internal class SFWebGetUserInformationsProcess4Stella : SFWebAdminBatchProcess4Stella
	{
		protected override void Process_Core(SFAdministrationTool.Data.ScanFront scanfront, SFAdministrationTool.Process.ProcessInstruction instruction)
		{
			#region 疎通＆機種確認
			//疎通、機種確認
			TraceLog.GetTrace().Trace("CheckConnection");

			CheckConnection(scanfront);
			#endregion


			#region Get user infomation
			//ユーザー情報取得
			TraceLog.GetTrace().Trace("scanfront.DownLoadUserList");

			// Each of the three fetches must succeed before the next one runs. The first failure
			// throws, and the later fetches are skipped.
			Data.Chorin4Stella.ChorinWebError chorinError;
			chorinError =
				Data.Chorin4Stella.Chorin4Stella.DownLoadUserList(scanfront);
			if (chorinError != Data.Chorin4Stella.ChorinWebError.ERROR_SUCCESS)
			{
				TraceLog.GetTrace().Trace("Error, scanfront.DownLoadUserList failed.");

				AdminToolException exceptionResult;
				exceptionResult = CreateAdminToolException(chorinError);
				throw exceptionResult;
			}
			#endregion

			#region Get version infomation
			TraceLog.GetTrace().Trace("scanfront.GetVersionInformation");

			//バージョン情報取得
			chorinError = Data.Chorin4Stella.Chorin4Stella.GetVersionInformation(scanfront);
			if (chorinError != Data.Chorin4Stella.ChorinWebError.ERROR_SUCCESS)
			{
				TraceLog.GetTrace().Trace("Error, scanfront.GetVersionInformation failed.");

				AdminToolException exceptionResult;
				exceptionResult = CreateAdminToolException(chorinError);
				throw exceptionResult;
			}
			#endregion

			#region 動作モード取得
			TraceLog.GetTrace().Trace("scanfront.GetControllerInformation");

			//動作モード取得
			ResWebApi response = ScanFrontWebApi.GetControllerInformation(scanfront);
			if (response.IsSuccess()==false)
			{
				TraceLog.GetTrace().Trace("Error, scanfront.GetControllerInformation failed.");

				AdminToolException exceptionResult = CreateAdminToolException(response);
				throw exceptionResult;
			}
			#endregion

		}

		/// <summary>
		/// Maps Chorin errors. A login failure means a wrong admin password with PasswordIncorrect.
		/// A failure to get version info or user management becomes ERROR_UNKNOWN_WEB. Any other
		/// non-success code falls back to ERROR_FROM_SCANFRONT with ErrorFromScanFront.
		/// </summary>
		private AdminToolException CreateAdminToolException(SFAdministrationTool.Data.Chorin4Stella.ChorinWebError error)
		{
			int errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
			CurrentStatus currentStatus = CurrentStatus.ErrorFromScanFront;

			switch (error)
			{
				case SFAdministrationTool.Data.Chorin4Stella.ChorinWebError.ERROR_FAILED_TO_LOGIN:
					{
						errorNo = AdminToolException.ERROR_ADMIN_PASSWORD_INVALID;
						currentStatus = CurrentStatus.PasswordIncorrect;
						break;
					}
				case SFAdministrationTool.Data.Chorin4Stella.ChorinWebError.ERROR_FAILED_TO_GET_VERSIONINFO:
				case SFAdministrationTool.Data.Chorin4Stella.ChorinWebError.ERROR_FAILED_TO_USERMANAGEMENT:
					{
						// リトライしたものが全滅
						errorNo = AdminToolException.ERROR_UNKNOWN_WEB;
						currentStatus = CurrentStatus.ErrorFromScanFront;
						break;
					}
				default:
					{
						break;
					}
			}
			return new AdminToolException(currentStatus, errorNo);
		}

		/// <summary>
		/// A reply is read as another user holding the device only when its runtime type passes
		/// IsSameOrSub against ResConnect and its result is 1. Every other failed reply becomes
		/// ERROR_FROM_SCANFRONT.
		/// </summary>
		private AdminToolException CreateAdminToolException(ResWebApi resWebApi)
		{
			int errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
			CurrentStatus currentStatus = CurrentStatus.ErrorFromScanFront;

			Type factType = resWebApi.GetType();

			if(factType.IsSameOrSub(typeof(ResConnect))
					&& resWebApi.result==1)
			{
				//他ユーザーがログイン中
				currentStatus = CurrentStatus.InUseByAnotherUser;
				errorNo = AdminToolException.ERROR_IN_USE_BY_ANOTHER_USER;
			}
			else
			{	//その他エラー
				currentStatus = CurrentStatus.ErrorFromScanFront;
				errorNo = AdminToolException.ERROR_FROM_SCANFRONT;
			}

			return new AdminToolException(currentStatus, errorNo);
		}
	}
#endregion
}
