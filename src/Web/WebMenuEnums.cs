/*
 * Declares the options that describe a web menu session: whether access uses HTTP or HTTPS,
 * whether login is as a user or an administrator, how authentication is done, and which page is
 * meant.
 */
using System.Security.Cryptography;
using SFAdministrationTool.Properties;

namespace SFAdministrationTool.Web
{
    public enum WebMenuAccessMode {
        HTTP, HTTPS
    }

    public enum WebMenuLoginMode
    {
        Login_As_User, Login_As_Admin
    }

    public enum WebMenuAuthMode
    {
        /// <summary>
        /// Members take implicit values 0, 1 and 2 in declaration order, so reordering them changes
        /// any stored numeric value.
        /// </summary>
        Device_Auth, Server_Auth, Login_Mode_SentBy_MD5
    }

    public enum WebMenuPage
    {
        /// <summary>
        /// Values follow declaration order from 0, so login is 0 and unknown is 44, the last value.
        /// Inserting a member shifts every later number.
        /// </summary>
        login,
        usermgmt,
        addressbook,
        addruploaditem,
        sysinfo,
        device,
        network,
        job,
        jobuploaditem,
        langtzone,
        devip,
        devcfg,
        entrance,
        adminpw,
        mailserver,
        ldapserver,
        addressbookserver,
        ftpserver,
        ntpserver,
        backuprestore,
        update,
        upload,
        uploadmodule,
        log,
        RESTRICTEDJOBITEM,
        RESTRICTEDADDRITEM,
        USERPAGE,
        USEREDITPAGE,
        USERRESTRICTION,
        adrsitemedit,
        JOBEDITITEM,
        JOBUPLOAD,
        CONFIRMJOBCOPY,
        REGADDRESSITEM,
        CONFIRMADDRESSCOPY,
        SELECTGROUPADDRESS,
        FTPBROWSE,
        SHBROWSE,
        SHBROWSE2,
        VERSIONS,
        JOBUIBITMAP,
        SHOWSERVERVARIABLE,
        ERRORPAGE,
        UPLOADED,
        unknown
    }
}
