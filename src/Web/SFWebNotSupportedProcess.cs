namespace SFAdministrationTool.Web
{
    // Older web menu processes that no menu reaches: each answers "not supported" as
    // SFWebProcessBase does.

    public class SFWebBackUpProcess : SFWebProcess
    {
    }

    public class SFWebBackUpUserDataProcess : SFWebProcess
    {
    }

    public class SFWebBackUpSelectedUsersDataProcess : SFWebProcess
    {
    }

    public class SFCheckConnectionProcess : SFWebProcess
    {
    }

    public class SFWebBackUpUsersProcess : SFWebProcess
    {
    }

    public class SFWebServerCertificateUploadProcess : SFWebProcess
    {
    }
}
