using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Data.SFWebApiV2
{
    /// <summary>
    /// Return result from SF400
    /// </summary>
    public enum WebApiResult
    {
        /// <summary>
        /// Success.
        /// </summary>
        SUCCESS = 0,

        /// <summary>
        /// Illegal access, User Authentication required (for admin APIs)
        /// </summary>
        ERROR_ILLEGAL_ACCESS,

        /// <summary>
        /// Invalid "id".
        /// Specified key does not exist. "id" which is set as parameter by "current" API may be changed by reboot. 
        /// </summary>
        ERROR_INVALID_CONNECTIONID,

        /// <summary>
        /// Another job is scanning
        /// </summary>
        ERROR_SCANNING,

        /// <summary>
        /// Not scanning
        /// </summary>
        ERROR_NOT_SCANNING,

        /// <summary>
        /// Incorrect parameter.
        /// </summary>
        ERROR_INCORRECT_PARAM,

        /// <summary>
        /// Invalid parameter name.
        /// </summary>
        ERROR_INVALID_PARAMNAME,

        /// <summary>
        /// Invalid parameter value.
        /// </summary>
        ERROR_INVALID_PARAMVALUE,

        /// <summary>
        /// Invalid API path.
        /// </summary>
        ERROR_INVALID_API,

        /// <summary>
        /// Specified content (file/folder etc.) does not exist.
        /// </summary>
        ERROR_NO_DEVICE,

        /// <summary>
        /// Communication fault.
        /// </summary>
        ERROR_COMMUNICATION_FAULT,

        /// <summary>
        /// Out of memory.
        /// </summary>
        ERROR_NOT_ENOUGH_MEMORY,

        /// <summary>
        /// The specified file/folder exists when the method tried to create it.
        /// </summary>
        ERROR_FILE_EXISTS,

        /// <summary>
        /// User has no privilege to perform specified function
        /// </summary>
        ERROR_ACCESS_DENIED,

        /// <summary>
        /// Specified path does not exist.
        /// </summary>
        ERROR_PATH_NOT_FOUND,

        /// <summary>
        /// Can not remove not empty directory.
        /// </summary>
        ERROR_DIR_NOT_EMPTY,

        /// <summary>
        /// <SVC_RESULT>  Other errors
        /// </summary>
        ERROR = 99,

        /// <summary>
        /// INNER ERROR: 100 - UNAUTHORIZED
        /// </summary>
        INNER_ERROR_UNAUTHORIZED = 100
    }
}
