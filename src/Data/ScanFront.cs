/*
 * Models one scanner device and the user accounts read for it. AddUserFromFile parses an XML user
 * list, and GetItemFromNode turns each "user" element into an SFUser appended to User. FindUser
 * and the active-count properties then read that list. The class also keeps per-device status,
 * last error and access time, builds the web menu address from access mode, host and ports, and
 * resolves names through DNS on each read of DeviceName or IpAddress. SFUserBase, SFUser and
 * SFAdmin form the account hierarchy, with SFAdmin pinned to a fixed id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Data
{
    public class ScanFront
    {
        #region XML

        protected const string XMLROOT = "userdata";
        protected const string XMLNODENAME="user";
        protected const string XMLNODEATTR_NAME = "name";
        protected const string XMLNODEATTR_ID = "id";
        protected const string XMLNODEATTR_PASSWORD = "password";
        protected const string XMLNODEAUTH_SERVER = "authserver";
        protected const string XMLNODEATTR_ADDRESSCNT = "addrcnt";
        protected const string XMLNODEATTR_JOBCNT = "jobcnt";

        /// <summary>
        /// Nodes with any other name, including declarations, text and the root itself, return at
        /// once. This lets AddUserFromFile pass every node here without filtering.
        /// </summary>
        protected void GetItemFromNode(XmlNode node)
        {
            if (node.Name != XMLNODENAME)
            {
                return;
            }
            string username = string.Empty;
            string password = string.Empty;
            string authserverName = string.Empty;
            string guid= string.Empty;
            // These start values are what a missing attribute yields, and they overwrite the
            // SFUser constructor's defaults. A user without jobcnt or addrcnt therefore gets 0,
            // not COUNT_UNKNOWN, and one without authserver gets an empty string, not "Unknown".
            int addrcnt = 0;
            int jobcnt = 0;

            XmlAttributeCollection attrCol= node.Attributes;
            foreach (XmlNode attr in attrCol)
            {
                switch (attr.Name)
                {
                    case XMLNODEATTR_NAME:
                        username = attr.Value;
                        break;
                    case XMLNODEATTR_ID:
                        guid = attr.Value;
                        break;
                    case XMLNODEATTR_PASSWORD:
                        password = attr.Value;
                        break;
                    case XMLNODEATTR_ADDRESSCNT:
                        // A non-numeric count such as "abc" becomes 0 instead of failing the load.
                        if (!int.TryParse(attr.Value, out addrcnt))
                        {
                            addrcnt = 0;
                        }
                        break;
                    case XMLNODEATTR_JOBCNT:
                        if (!int.TryParse(attr.Value, out jobcnt))
                        {
                            jobcnt = 0;
                        }
                        break;
                    case XMLNODEAUTH_SERVER:
                        authserverName = attr.Value;
                        break;
                    // Unknown attributes are ignored.
                    default:
                        break;
                }
            }
            SFUser user = new SFUser(username, password, guid);

            user.JobCount = jobcnt;
            user.AddressCount = addrcnt;
            user.AuthServer = authserverName;

            // There is no check for an existing Guid, so loading the same file twice adds each
            // user twice.
            this.User.Add(user);
        }

        public void AddUserFromFile(string filepath)
        {
            XmlDocument xdocument = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched.
            xdocument.XmlResolver = null;
            // Load throws on a missing or malformed file before any user is added, and nothing
            // here catches it.
            xdocument.Load(filepath);

            // Only two levels are visited: the document's top-level nodes and their direct
            // children. Users must sit directly under the root element; deeper ones are skipped,
            // and the root's name is not checked.
            XmlNodeList nodeList= xdocument.ChildNodes;
            
            foreach (XmlNode node in nodeList)
            {
                GetItemFromNode(node);

                XmlNodeList childNodes = node.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    GetItemFromNode(childNode);
                }

            }
        }

        #endregion

        /// <summary>
        /// The loop does not stop at a match, so with duplicate Guids the last matching user is
        /// returned. It returns null when none matches.
        /// </summary>
        public SFUser FindUser(string guid)
        {
            SFUser found = null;
            foreach (SFUser user in this.User)
            {
                if (user.Guid == guid)
                {
                    found = user;
                }
            }
            return found;
        }

        protected string _HostName=String.Empty;
        protected List<SFUser> _Users = new List<SFUser>();

        /// <summary>
        /// The constructor replaces this with a new random Guid, so each instance gets its own ID,
        /// even for the same host.
        /// </summary>
        protected Guid _ID = new Guid();

        protected CurrentStatus _Status = CurrentStatus.DisConnect;

        protected SFError _LastError = new SFError();

        /// <summary>
        /// Translated once, when the instance is constructed, so a later locale change does not
        /// affect it.
        /// </summary>
        public string ACCESS_YET_STRING = BelreLio.GetLoc().Loc("Not access yet");

        protected DateTime _LastAccessTime = new DateTime();
        /// <summary>
        /// LastAccessTimeString compares LastAccessTime against this value to detect "never
        /// accessed".
        /// </summary>
        protected DateTime _DefaultTime = new DateTime();
        /// <summary>
        /// Stays -1 until a caller sets an index into User.
        /// </summary>
        protected int _TargetUserIndex = -1;

        protected List<SFVersion> _Versions = new List<SFVersion>();

        /// <summary>
        /// Starts with an empty name and password.
        /// </summary>
        protected SFUserBase _Administrator = new SFUserBase(String.Empty, String.Empty);

        protected string _DevicePassword = String.Empty;

        /// <summary>
        /// Default web menu ports; AccessMode decides which one WebAppPortIndirect returns.
        /// </summary>
        protected string _WebAppPort="50080";
        protected string _WebAppPortSSL="50443";
        protected string _WebAppBase="chorin-webapp";
        protected WebMenuAccessMode _AccessMode = WebMenuAccessMode.HTTPS;

        public ScanFront(string hostname)
        {
            this.HostName = hostname;
            this._ID = Guid.NewGuid();
        }
        public string ID
        {
            get { return this._ID.ToString(); }
        }
        public SFUserBase Administrator
        {
            get
            {
                return this._Administrator;
            }
        }

        /// <summary>
        /// Returns the live list, so changes to it are seen by FindUser and the counting
        /// properties.
        /// </summary>
        public List<SFUser> User
        {
            get
            {
                return this._Users;
            }
        }
        public string HostName
        {
            get {
                return this._HostName; 
            }
            set {
                this._HostName = value;
            }
        }

        public string LastAccessTimeString
        {
            get {
                DateTime date = this.LastAccessTime;
                // Both sides are the formatted text of DateTime values. While LastAccessTime has
                // never been set, they are equal and the placeholder text is returned.
                if (date.ToString() == this._DefaultTime.ToString())
                {
                    return this.ACCESS_YET_STRING;
                }
                else
                {
                    return LastAccessTime.ToString();
                }
            }
        }


        public CurrentStatus Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
        /// <summary>
        /// LastError and LastErrorString read and write the same SFError, which starts at 0 with an
        /// empty message.
        /// </summary>
        public int LastError
        {
            get { return this._LastError.ErrorNo; }
            set { this._LastError.ErrorNo = value; }
        }
        public string LastErrorString
        {
            get { return this._LastError.Message; }
            set { this._LastError.Message = value;}
        }

        public DateTime LastAccessTime
        {
            get { return this._LastAccessTime; }
            set{ this._LastAccessTime = value;}
        }
        protected bool _Active=false;
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active = value;
            }
        }

        public int TargetUserIndex
        {
            get
            {
                return this._TargetUserIndex;
            }
            set
            {
                this._TargetUserIndex = value;
            }
        }
        protected bool _OverWrite=false;
        public bool OverWrite
        {
            get { return this._OverWrite; }
            set { this._OverWrite = value; }
        }
        public string DeviceName
        {
            get
            {
                string devicenameretval = string.Empty;

                // When TorvidexPing.TryConnect returns false, the localized "Unknown" is returned
                // before any DNS work.
                if (!TorvidexPing.TryConnect(HostName))
                {
                    devicenameretval = BelreLio.GetLoc().Loc("Unknown");
                }
                else
                {

                    IPAddress addr;
                    // A host given as a name is returned as it is; only a literal address is
                    // reverse-resolved.
                    if (!IPAddress.TryParse(HostName, out addr))
                    {
                        devicenameretval = HostName;
                    }
                    else
                    {
                        try
                        {
                            IPHostEntry liveInfo = Dns.GetHostEntry(addr);
                            // An equal name means the lookup gave back the same text as HostName.
                            // In that case GetHostByAddress is tried once, and if it also returns
                            // that text, the result is empty.
                            if (liveInfo.HostName == this.HostName)
                            {
                                liveInfo = Dns.GetHostByAddress(addr);
                                if (liveInfo.HostName == this.HostName)
                                {
                                    return string.Empty;
                                }
                            }
                            devicenameretval = liveInfo.HostName;
                        }
                        catch (Exception ex)
                        {
                            // Any DNS failure is passed to TraceLog and turned into an empty name
                            // instead of being thrown to the caller.
                            TraceLog.GetTrace().TraceException(ex); 
                            devicenameretval = string.Empty;
                        }
                    }
                }
                return devicenameretval;
            }
        }
        public string IpAddress
        {
            get
            {
                string ipretval = string.Empty;
                if (!TorvidexPing.TryConnect(HostName))
                {
                    ipretval = BelreLio.GetLoc().Loc("Unknown");
                }
                else
                {
                    IPAddress addr = null;

                    // A literal address is returned as typed, without DNS.
                    if (IPAddress.TryParse(HostName, out addr))
                    {
                        ipretval = this.HostName;
                    }
                    else
                    {
                        try
                        {
                            IPHostEntry host = Dns.GetHostEntry(HostName);

                            // Only an answer with exactly one address is accepted. With several
                            // addresses, GetHostByName is tried; if that also returns several or
                            // none, the result is empty.
                            if (host.AddressList.Length == 1 && IPAddress.TryParse(host.AddressList[0].ToString(), out addr))
                            {
                                return addr.ToString();
                            }
                            else
                            {
                                host = Dns.GetHostByName(HostName);
                                if (host.AddressList.Length == 1 && IPAddress.TryParse(host.AddressList[0].ToString(), out addr))
                                {
                                    return addr.ToString();
                                }
                            }
                            ipretval = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            // Failures are passed to TraceLog and yield empty text.
                            TraceLog.GetTrace().TraceException(ex);
                            ipretval = string.Empty;
                        }
                    }
                }
                return ipretval;
            }
        }

        /// <summary>
        /// Counts active users whatever their last error; the next property also requires no error.
        /// </summary>
        public int ActiveUserCount
        {
            get
            {
                int retcnt = 0;
                foreach (SFUser user in this.User)
                {
                    if (user.Active)
                    {
                        retcnt++;
                    }
                }
                return retcnt;
            }
        }
        public int ActiveUser_and_NoErrorCount
        {
            get
            {
                int retcnt = 0;
                foreach (SFUser user in this.User)
                {
                    // A user counts only when it is active and its last error is 0
                    // (ERROR_SUCCESS).
                    if (user.Active && user.LastError == AdminToolException.ERROR_SUCCESS)
                    {
                        retcnt++;
                    }
                }
                return retcnt;
            }
        }


        /// <summary>
        /// ScanFront バージョンのリスト
        /// </summary>
        public List<SFVersion> Versions
        {
            get { return this._Versions; }
            set { this._Versions = value; }
        }

        public string DevicePassword
        {
            get { return this._DevicePassword; }
            set { this._DevicePassword = value; }
        }

        /// <summary>
        /// Web Menu ポートのインダイレクト
        /// </summary>
        public string WebAppPortIndirect
        {
            get
            {
                // With the defaults this gives 50443 for HTTPS and 50080 otherwise.
                if(this.AccessMode==WebMenuAccessMode.HTTPS)
                {
                    return this.WebAppPortSSL;
                }
                else
                {
                    return this.WebAppPort;
                }
            }
        }
        /// <summary>
        /// Web Menu ポート
        /// </summary>
        public string WebAppPort
        {
            get { return this._WebAppPort; }
            set { this._WebAppPort = value; }
        }
        /// <summary>
        /// Web Menu ポート (SSL) 
        /// </summary>
        public string WebAppPortSSL
        {
            get { return this._WebAppPortSSL; }
            set { this._WebAppPortSSL = value; }
        }
        /// <summary>
        /// Web Menu のアドレス
        /// </summary>
        public string WebAppBase
        {
            get { return this._WebAppBase; }
            set { this._WebAppBase = value; }
        }
        /// <summary>
        /// Web Menu アクセスモード
        /// </summary>
        public WebMenuAccessMode AccessMode
        {
            get { return this._AccessMode; }
            set { this._AccessMode = value; }
        }
        /// <summary>
        /// Web Menu Schema
        /// </summary>
        public string UrlScheme
        {
            get
            {
                if (this._AccessMode == WebMenuAccessMode.HTTPS)
                {
                    return "https://";
                }
                else
                {
                    return "http://";
                }
            }
        }
        public void OpenWebMenu()
        {
            string url = this.UrlScheme + this.HostName + ":" + this.WebAppPortIndirect + "/";
            // Mono cannot shell-execute a URL: on Unix the desktop's opener gets it.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", url);
            }
            else
            {
                // Elsewhere the URL itself is handed to Process.Start, which opens it through the
                // shell.
                System.Diagnostics.Process.Start(url);
            }
        }
    }

    public class SFUserBase
    {
        protected string _Name;
        protected string _Password;

        public string Name
        {
            get { return this._Name; }
            set { this._Name=value; }
        }
        public string Password
        {
            get { return this._Password; }
            set { this._Password=value; }
        }

        public SFUserBase(string name, string password)
        {
            this.Name = name;
            this.Password = password;
        }
    }
    public class SFUser : SFUserBase
    {
        /// <summary>
        /// Count value meaning "not read yet", set by the constructor.
        /// </summary>
        public const int COUNT_UNKNOWN = 65535;

        protected string _AuthServer;
        protected string _Guid;

        protected int _JobCount;
        protected int _AddressCount;

        protected bool _Active;

        protected CurrentStatus _Status=CurrentStatus.DisConnect;
        protected SFError _LastError = new SFError();

        /// <summary>
        /// Active starts false, both counts at COUNT_UNKNOWN, and AuthServer at the localized
        /// "Unknown" until a caller fills them in.
        /// </summary>
        public SFUser(string name, string password, string guid): base(name,password)
        {
            this.Guid = guid;

            this.AddressCount = SFUser.COUNT_UNKNOWN;
            this.JobCount = SFUser.COUNT_UNKNOWN;
            this.Active = false;

            this.AuthServer = BelreLio.GetLoc().Loc("Unknown");
        }



        public bool Active 
        {
            get
            {
                return this._Active;
            }
            set
            {
                this._Active=value;
            }
        }
        public int AddressCount
        {
            get { return this._AddressCount; }
            set { this._AddressCount = value; }
        }
        public int JobCount
        {
            get { return this._JobCount; }
            set { this._JobCount = value; }
        }

        public string AuthServer
        {
            get { return this._AuthServer; }
            set { this._AuthServer = value; }
        }
        /// <summary>
        /// Virtual so that SFAdmin can make assignments to it have no effect.
        /// </summary>
        public virtual string Guid
        {
            get { return this._Guid; }
            set { this._Guid = value; }
        }
        public CurrentStatus Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }

        public int LastError
        {
            get { return this._LastError.ErrorNo; }
            set { this._LastError.ErrorNo = value; }
        }
        public string LastErrorString
        {
            get { return this._LastError.Message; }
            set { this._LastError.Message= value; }
        }
    }

    // 管理者のフラグ
    public class SFAdmin : SFUser
    {
        /// <summary>
        /// SFAdmin's fixed id, so FindUser with this value returns an administrator entry held in
        /// User.
        /// </summary>
        public const string ADMIN_GUID= "G841B1485A81B43E6885C805D11A6CE72";
        public const string ADMIN_USERNAME= "administrator";

        /// <summary>
        /// The base constructor's Guid assignment goes through the overridden setter, which ignores
        /// it, so the field is written directly here.
        /// </summary>
        public SFAdmin(string password)
            : base(ADMIN_USERNAME,password,ADMIN_GUID)
        {
            this._Name = ADMIN_USERNAME;
            this._Guid = ADMIN_GUID;
        }
        public SFAdmin(string username, string password)
            : base(username, password, ADMIN_GUID)
        {
            this._Name = username;
            this._Guid = ADMIN_GUID;
        }

        /// <summary>
        /// Only the setter is overridden, and reads use SFUser's getter. An administrator's Guid
        /// therefore stays ADMIN_GUID whatever is assigned to it.
        /// </summary>
        public override string Guid
        {
            set
            { 
            }
        }
    }
}
