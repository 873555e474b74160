/*
 * Declares the tool's run modes with fixed integer values and the outcomes a device connection or
 * operation can end in. CurrentStatus members take implicit values from 0 in declared order.
 */
namespace SFAdministrationTool
{
    #region enum


    public enum AdminToolMode : int
    {
        Normal = 0,
        DomainAdmin = 1,
        Certificate = 2,
        Developer = 3
    }

    public enum CurrentStatus : int
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member renumbers every member after it.
        /// </summary>
        Connect,
        DisConnect,
        PasswordIncorrect,
        NotFound,
        InvalidHost,
        VersionError,
        TimeOut,
        ErrorWhileProcessing,
        ErrorFromScanFront,
        Abort,
        RegistFailed,
        RegistSuccess,
        NotSupported,
        InUseByAnotherUser,
        DenyRemoteOperation,
        RegistWaiting
    }
    #endregion
}
