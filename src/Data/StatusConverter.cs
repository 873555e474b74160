/*
 * Turns a CurrentStatus value into a localized message for display. A single lazily created
 * instance, obtained through GetConverter, looks up every message once in its private constructor
 * via BelreLio.GetLoc().Loc and keeps it in a protected field. ToString then picks the matching
 * field in a switch. The instance is built on the first GetConverter call and held in a static
 * field, so the messages and the tool-mode wording reflect the state at that moment.
 */
#region

using System;

#endregion

namespace SFAdministrationTool.Data
{
    /// <summary>
    ///     CurrentStatus を文字列に変換するクラスです.
    /// </summary>
    public class StatusConverter
    {
        /// <summary>唯一のインスタンスフィールド</summary>
        private static StatusConverter _theInstance;


        /// <summary>接続しました</summary>
        protected string STATUS_CONNECT = string.Empty;

        /// <summary>接続していません</summary>
        protected string STATUS_DISCONNECT = string.Empty;

        /// <summary>処理中にエラー</summary>
        protected string STATUS_WHILEPROCESSING = string.Empty;

        /// <summary>不明なエラー</summary>
        protected string STATUS_UNKNOWNERROR = string.Empty;

        /// <summary>使用不能なホストが指定中</summary>
        protected string STATUS_INCORRECT_HOST = string.Empty;

        /// <summary>指定したホストが見つかりません</summary>
        protected string STATUS_NOTFOUND = string.Empty;

        /// <summary>パスワードが異なります</summary>
        protected string STATUS_PASSWORDINCORRECT = string.Empty;

        /// <summary>接続がタイムアウトしました</summary>
        protected string STATUS_TIMEOUT = string.Empty;

        /// <summary>バージョンが異なります</summary>
        protected string STATUS_VERSIONERROR = string.Empty;

        /// <summary>ScanFrontからのエラー情報を受信しました</summary>
        protected string STATUS_ERRORFROMSCANFRONT = string.Empty;

        /// <summary>中断しました</summary>
        protected string STATUS_ABORT = string.Empty;

        /// <summary>登録に失敗しました</summary>
        protected string STATUS_REGIST_FAILED = string.Empty;

        /// <summary>登録に成功しました</summary>
        protected string STATUS_REGIST_SUCCESS = string.Empty;

        /// <summary>非対応の操作です</summary>
        protected string STATUS_NOT_SUPPORTED = string.Empty;

        /// <summary>他の利用者が利用中です</summary>
        protected string STATUS_IN_USE_BY_ANOTHER_USER = string.Empty;

        /// <summary>Administrationツールが使用中で、ユーザーによるリモート操作が拒否されました</summary>
        protected string STATUS_DENY_REMOTE_OPERATION = string.Empty;

        /// <summary>
        ///     コンストラクタ
        /// </summary>
        private StatusConverter()
        {
            // 文言を一括設定する
            STATUS_CONNECT = BelreLio.GetLoc().Loc("Connection Possible");
            // Each message is looked up once through BelreLio and cached in a field, so ToString
            // does no localization work per call.
            STATUS_DISCONNECT = BelreLio.GetLoc().Loc("Not connected yet");
            // Each Loc call takes an English key string, and the field stores whatever text the
            // localizer returns for that key while the instance is being built.
            STATUS_WHILEPROCESSING = BelreLio.GetLoc().Loc("Error In Processing");
            STATUS_UNKNOWNERROR = BelreLio.GetLoc().Loc("Unknown Error");
            STATUS_INCORRECT_HOST = BelreLio.GetLoc().Loc("Incorrect Host");
            STATUS_NOTFOUND = BelreLio.GetLoc().Loc("Host Not Found");
            // Only the password message depends on the tool mode. DomainAdmin mode gets the
            // login-information wording and every other mode gets the password wording. The mode
            // is read once, so a later mode change does not alter the message.
            if (AdminToolModeInstance.GetInstance().ToolMode == AdminToolMode.DomainAdmin)
                STATUS_PASSWORDINCORRECT = BelreLio.GetLoc().Loc("Incorrect login information");
            else
                STATUS_PASSWORDINCORRECT = BelreLio.GetLoc().Loc("Incorrect Password");

            // The remaining messages do not depend on the mode and follow the same one-time
            // lookup.
            STATUS_TIMEOUT = BelreLio.GetLoc().Loc("Time Out");
            STATUS_VERSIONERROR = BelreLio.GetLoc().Loc("Version Error");
            STATUS_ERRORFROMSCANFRONT = BelreLio.GetLoc().Loc("Error From ScanFront");
            STATUS_ABORT = BelreLio.GetLoc().Loc("Abort");
            STATUS_REGIST_FAILED = BelreLio.GetLoc().Loc("Registration Failed");
            STATUS_REGIST_SUCCESS = BelreLio.GetLoc().Loc("Registration Successful");
            STATUS_NOT_SUPPORTED = BelreLio.GetLoc().Loc("Not Supported");
            // The key for this message ends with a period, unlike the other keys, so its
            // translation entry must match it exactly.
            STATUS_IN_USE_BY_ANOTHER_USER = BelreLio.GetLoc().Loc("Currently in use by another user.");
            STATUS_DENY_REMOTE_OPERATION = BelreLio.GetLoc().Loc("Access denied");
        }

        /// <summary>
        ///     コンバータを取得する
        /// </summary>
        /// <returns>コンバータ</returns>
        public static StatusConverter GetConverter()
        {
            // The instance is created on the first call only, and _theInstance is not assigned
            // anywhere else, so every caller shares the same cached strings.
            if (_theInstance == null)
                _theInstance = new StatusConverter();

            // Callers must come through here because the constructor is private.
            return _theInstance;
        }

        /// <summary>
        ///     ステータスを文字列に変換する
        /// </summary>
        /// <param name="status">ステータス</param>
        /// <returns>文字列</returns>
        public string ToString(CurrentStatus status)
        {
            // Every branch below, including default, assigns result, so this initial empty value
            // is never what the method returns.
            string result = string.Empty;

            // Each listed member maps to exactly one cached field. For example,
            // CurrentStatus.TimeOut returns the text Loc gave for "Time Out" when the instance was
            // built.
            switch (status)
            {
                case CurrentStatus.Connect:
                    result = STATUS_CONNECT;
                    break;

                case CurrentStatus.DisConnect:
                    result = STATUS_DISCONNECT;
                    break;

                case CurrentStatus.ErrorWhileProcessing:
                    result = STATUS_WHILEPROCESSING;
                    break;

                case CurrentStatus.InvalidHost:
                    result = STATUS_INCORRECT_HOST;
                    break;

                case CurrentStatus.NotFound:
                    result = STATUS_NOTFOUND;
                    break;

                // This returns either the login-information or the password wording, depending on
                // the tool mode at construction.
                case CurrentStatus.PasswordIncorrect:
                    result = STATUS_PASSWORDINCORRECT;
                    break;

                case CurrentStatus.TimeOut:
                    result = STATUS_TIMEOUT;
                    break;

                case CurrentStatus.VersionError:
                    result = STATUS_VERSIONERROR;
                    break;

                case CurrentStatus.ErrorFromScanFront:
                    result = STATUS_ERRORFROMSCANFRONT;
                    break;

                case CurrentStatus.Abort:
                    result = STATUS_ABORT;
                    break;
                // The two registration outcomes each have their own message, so a caller can
                // report success and failure with distinct text.
                case CurrentStatus.RegistFailed:
                    result = STATUS_REGIST_FAILED;
                    break;
                case CurrentStatus.RegistSuccess:
                    result = STATUS_REGIST_SUCCESS;
                    break;

                case CurrentStatus.NotSupported:
                    result = STATUS_NOT_SUPPORTED;
                    break;

                case CurrentStatus.InUseByAnotherUser:
                    result = STATUS_IN_USE_BY_ANOTHER_USER;
                    break;

                // A denied remote operation is shown with the "Access denied" translation.
                case CurrentStatus.DenyRemoteOperation:
                    result = STATUS_DENY_REMOTE_OPERATION;
                    break;

                // Unmapped states show the enum member name untranslated, for example
                // "RegistWaiting", rather than an empty string.
                default:
                    // For a number that is not a defined member, such as (CurrentStatus)99,
                    // Enum.ToString yields the digits "99".
                    result = status.ToString();
                    break;
            }

            // A single return point hands back either a cached localized message or the enum text
            // from the default branch.
            return result;
        }
    }
}
