/*
 * Writes one device's full settings backup into the instruction's folder after CheckConnection,
 * naming it HostName_yyyyMMddHHmmss followed by the instruction's extension. Any result of
 * BackupAllSettings other than ERROR_SUCCESS is thrown as an AdminToolException built by
 * CreateAdminToolException.
 */
using System;
using System.IO;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;
using SFAdministrationTool.Data.Chorin4Stella;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// 本体設定の一括バックアップ: 指定フォルダへ機器ごとに1ファイル (ホスト名_日時.dat) を書き出す
    /// </summary>
    class SFWebBackUpProcess4Stella
        : SFWebAdminBatchProcess4Stella
    {
        protected override void Process_Core(ScanFront scanfront, ProcessInstruction instruction)
        {
            TraceLog.GetTrace().Trace("CheckConnection");
            CheckConnection(scanfront);

            // The stamp has 14 digits and resolves to the second, so two backups of one host
            // within the same second get the same name.
            string fileName = scanfront.HostName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + instruction.ProcessExt;
            string outputFile = Path.Combine(instruction.ProcessPath, fileName);

            TraceLog.GetTrace().Trace("scanfront.BackupAllSettings");
            ChorinWebError error = Data.Chorin4Stella.Chorin4Stella.BackupAllSettings(scanfront, outputFile);
            if (error != ChorinWebError.ERROR_SUCCESS)
            {
                TraceLog.GetTrace().Trace("Error, scanfront.BackupAllSettings failed.");
                throw CreateAdminToolException(error);
            }
        }

        private AdminToolException CreateAdminToolException(ChorinWebError error)
        {
            // エラー番号の初期化
            int errNo = AdminToolException.ERROR_UNKNOWN;
            CurrentStatus ret = CurrentStatus.ErrorFromScanFront;
            // A login failure becomes ERROR_ADMIN_PASSWORD_INVALID with PasswordIncorrect; a
            // backup failure becomes ERROR_UNKNOWN_WEB; any other code keeps ERROR_UNKNOWN. Both
            // of the latter keep ErrorFromScanFront.
            switch (error)
            {
                case ChorinWebError.ERROR_FAILED_TO_LOGIN:
                    // ログイン失敗
                    errNo = AdminToolException.ERROR_ADMIN_PASSWORD_INVALID;
                    ret = CurrentStatus.PasswordIncorrect;
                    break;
                case ChorinWebError.ERROR_FAILED_TO_BACKUP:
                    errNo = AdminToolException.ERROR_UNKNOWN_WEB;
                    break;
            }
            return new AdminToolException(AdminToolException.ErrorNo2String(errNo), ret, errNo);
        }
    }
}
