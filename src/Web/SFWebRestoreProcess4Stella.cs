/*
 * Restores all settings of a Stella-type device from the file at instruction.ProcessPath by
 * calling Chorin4Stella.RestoreAllSettings after CheckConnection, and converts any result other
 * than ERROR_SUCCESS into an AdminToolException that is thrown.
 */
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data.Chorin4Stella;

namespace SFAdministrationTool.Web
{
    class SFWebRestoreProcess4Stella
        : SFWebAdminBatchProcess4Stella
    {
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            TraceLog.GetTrace().Trace("CheckConnection");
            CheckConnection(scanfront);
            
            TraceLog.GetTrace().Trace("scanfront.RestoreAllSettings");
            ChorinWebError error = Data.Chorin4Stella.Chorin4Stella.RestoreAllSettings(scanfront, instruction.ProcessPath);
            if (error != ChorinWebError.ERROR_SUCCESS)
            {
                TraceLog.GetTrace().Trace("Error, scanfront.RestoreAllSettings failed.");
                AdminToolException ate = CreateAdminToolException(error);
                throw ate;
            }
        }
        /// <summary>
        /// Only a failed login and a failed restore get their own error number, status and message.
        /// Every other code, such as ERROR_FAILED_TO_BACKUP, keeps ERROR_UNKNOWN, the
        /// ErrorFromScanFront status and an empty message.
        /// </summary>
        private AdminToolException CreateAdminToolException(ChorinWebError error)
        {
            // エラー番号の初期化
            int errNo = AdminToolException.ERROR_UNKNOWN;
            CurrentStatus ret = CurrentStatus.ErrorFromScanFront;
            string msg = string.Empty;
            switch (error)
            {
                // A failed login is reported as an invalid admin password with the
                // PasswordIncorrect status rather than as an error from the device.
                case ChorinWebError.ERROR_FAILED_TO_LOGIN:
                    // ログイン失敗
                    errNo = AdminToolException.ERROR_ADMIN_PASSWORD_INVALID;
                    ret = CurrentStatus.PasswordIncorrect;
                    msg = AdminToolException.ErrorNo2String(errNo);
                    break;
                case ChorinWebError.ERROR_FAILED_TO_RESTORE:
                    errNo = AdminToolException.ERROR_UNKNOWN_WEB;
                    ret = CurrentStatus.ErrorFromScanFront;
                    msg = AdminToolException.ErrorNo2String(errNo);
                    break;
            }
            return new AdminToolException(msg, ret, errNo);
        }
    }
}
