/*
 * Result codes of the Chorin4Stella settings operations. ERROR_SUCCESS, value 0, means success,
 * and SFWebRestoreProcess4Stella turns any other value into an AdminToolException.
 */
using Torvidex.Util.Net;

namespace SFAdministrationTool.Data.Chorin4Stella
{
    public enum ChorinWebError
    {
        ERROR_SUCCESS = 0,
        ERROR_FAILED_TO_ATTACH = 1,
        ERROR_FAILED_TO_PRELOGIN = 2,
        ERROR_FAILED_TO_LOGIN = 3,
        ERROR_FAILED_TO_RESTORE_INITIAL = 4,
        ERROR_FAILED_TO_RESTORE = 5,
        ERROR_FAILED_TO_BACKUP = 6,
        ERROR_FAILED_TO_GET_VERSIONINFO = 7,
        ERROR_FAILED_TO_USERMANAGEMENT = 8,
        ERROR_UNKNOWN = 9,
    }
}
