/*
 * Defines the numeric error codes the tool reports, and an exception that carries one of them
 * along with a connection status. ErrorNo2String turns a code into a message through the shared
 * BelreLio instance. The text therefore follows whatever localization sources and locale are
 * loaded when it is called. The two-argument constructor builds its message from that lookup. The
 * code is kept in the exception's HResult, which ErrorNo reads back.
 */
using System;

namespace SFAdministrationTool
{
    public class AdminToolException : Exception  
    {
        /// <summary>
        /// Codes run from 0 to 23 with no gaps. A new code also needs a case in ErrorNo2String, or
        /// it gets the default "Unknown Error" text.
        /// </summary>
        public const int ERROR_SUCCESS = 0;                  // Success
        public const int ERROR_NOT_FOUND=1;                  // Host not found                           
        public const int ERROR_PASSWORD_INVALID=2;           // Password Error (user password for admintool)
        public const int ERROR_TIMEOUT = 3;                  // TimeOUT         
        public const int ERROR_VERSION_OLD = 4;              // Version old
        public const int ERROR_IO = 5;                       // IO Error
        public const int ERROR_UNKNOWN_WEB = 6;              // Unknown web error
        public const int ERROR_UNKNOWN = 7;                  // Unknown Error
        public const int ERROR_HOSTNAME_INVALID = 8;         // Invalid Hostname
        public const int ERROR_INNER_SEQUENCE = 9;           // Inner member Error
        public const int ERROR_CANNOT_CREATE = 10;           // Cannot Create
        public const int ERROR_TARGET_FILE_NOT_FOUND = 11;   // Target File not found
        public const int ERROR_FROM_SCANFRONT = 12;          // Error From Scanfront
        public const int ERROR_ABORT = 13;                   // User abort
        public const int ERROR_UNAUTORIZED_ACCESS = 14;      // Unauthorized Access
        public const int ERROR_MAXIMUM_EXCEED = 15;          // Maximum items exceed
        public const int ERROR_REFUSE_OVERWRITE=16;          // User refused overwrite
        public const int ERROR_DEVICE_PASSWORD_INVALID=17;   // Device Password Error -> Operation Password
        public const int ERROR_ADMIN_PASSWORD_INVALID=18;    // Administrator Password Error -> Administrator Password
        public const int ERROR_SERVERCERT_PASSWORD_INVALID=19; // ServerCertificate password Error
        public const int ERROR_DENY_FROM_SCANFRONT = 20; // Access denied Error
        public const int ERROR_IN_USE_BY_ANOTHER_USER = 21; // In use by another user Error
        public const int ERROR_PREVIOUS_MODEL = 22;          // PreviousModel Error
        public const int ERROR_INVALID_FILE_FORMAT = 23;     // Invalid file format

        /// <summary>
        /// Each call fetches the shared localizer and translates the English text of the matching
        /// case. Changing an English wording here also changes the key that is looked up in the
        /// localization sources. Codes without a case, such as ERROR_INNER_SEQUENCE and
        /// ERROR_CANNOT_CREATE, and out-of-range values such as -1 or 99, fall through to default.
        /// </summary>
        public static string ErrorNo2String(int errorno)
        {
            String str = String.Empty;

            BelreLio loc = BelreLio.GetLoc();

            switch (errorno)
            {
                case ERROR_SUCCESS:
                    str = loc.Loc("No Error");
                    break;
                case ERROR_NOT_FOUND:
                    str = loc.Loc("Host not found.");
                    break;
                case ERROR_PASSWORD_INVALID:
                    // The wording depends on the global tool mode. The DomainAdmin text only
                    // appears once AdminToolModeInstance.Init has set that mode.
                    if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
                    {
                        str = loc.Loc("Login information is incorrect.");
                    }
                    else
                    {
                        str = loc.Loc("Password is incorrect.");
                    }
                    break;
                case ERROR_TIMEOUT:
                    str = loc.Loc("Connection timed out.");
                    break;
                case ERROR_VERSION_OLD:
                    str = loc.Loc("This function is not supported because the version of the device is old.");
                    break;
                case ERROR_IO:
                    str = loc.Loc("IO Error");
                    break;
                case ERROR_UNKNOWN_WEB:
                    str = loc.Loc("Unknown web error");
                    break;
                case ERROR_UNKNOWN:
                    str = loc.Loc("Unknown Error");
                    break;
                case ERROR_HOSTNAME_INVALID:
                    str = loc.Loc("Host is not ScanFront.");
                    break;
                case ERROR_FROM_SCANFRONT:
                    str = loc.Loc("Error from ScanFront. Check the ScanFront.");
                    break;
                case ERROR_ABORT:
                    str = loc.Loc("User cancelled operation.");
                    break;
                case ERROR_UNAUTORIZED_ACCESS:
                    str = loc.Loc("File access is denied.");
                    break;
                case ERROR_MAXIMUM_EXCEED:
                    str = loc.Loc("Maximum items exceeded.");
                    break;
                case ERROR_REFUSE_OVERWRITE:
                    str = loc.Loc("You refused overwrite.");
                    break;
                case ERROR_TARGET_FILE_NOT_FOUND:
                    str = loc.Loc("File not found.");
                    break;
                case ERROR_DEVICE_PASSWORD_INVALID:
                    str = loc.Loc("The device password is incorrect.");
                    break;
                case ERROR_ADMIN_PASSWORD_INVALID:
                    str = loc.Loc("The administrator password is incorrect.");
                    break;
                // Gives the same text as ERROR_PASSWORD_INVALID outside DomainAdmin mode, so the
                // two codes cannot be told apart by message alone.
                case ERROR_SERVERCERT_PASSWORD_INVALID:
                    str = loc.Loc("Password is incorrect.");
                    break;
                case ERROR_DENY_FROM_SCANFRONT:
                    str = loc.Loc("Access denied. Confirm that “Allow remote operation” is set to ON in “Device detail settings”.");
                    break;
                case ERROR_IN_USE_BY_ANOTHER_USER:
                    str = loc.Loc("Currently in use by another user.");
                    break;
                case ERROR_PREVIOUS_MODEL:
                    str = loc.Loc("This processing cannnot be execute, because version is older than ScanFront 400.");
                    break;
                case ERROR_INVALID_FILE_FORMAT:
                    str = loc.Loc("Invalid file format");
                    break;
                default:
                    str = loc.Loc("Unknown Error");
                    break;
            }
            return str;
        }

        /// <summary>
        /// The status passed in when the error was raised, exposed read-only through Status.
        /// </summary>
        protected CurrentStatus _Status;
        public AdminToolException(string message, CurrentStatus status, int errorno)  
            : base(message)
        {
            _Status = status;
            // HResult is the base Exception's own property, and ErrorNo returns it unchanged. For
            // example, new AdminToolException(status, 3) gives ErrorNo 3 and the localized
            // "Connection timed out." message.
            HResult = errorno;
        }

        /// <summary>
        /// The message is derived from the code before the base constructor runs, in the locale
        /// that is current at construction time.
        /// </summary>
        public AdminToolException(CurrentStatus status, int errorno)  
            : this(ErrorNo2String(errorno),status,errorno)
        {
        }

        public CurrentStatus Status
        {
            get { return _Status; }
        }

        public int ErrorNo
        {
            get { return HResult; }
        }
    }
}
