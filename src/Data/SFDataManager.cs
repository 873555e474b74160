/*
 * Holds the tool's in-memory list of ScanFront device entries and moves it between disk, dialogs
 * and callers. Entries are added, found and removed by index or ID, and the count properties walk
 * the whole list on every read. ToXML writes the list as Item elements, and FromXML and
 * FromMaxCheckXML read them back through GetItemFromNode. ToCSV and FromCSV use a five-column
 * comma format, and in both formats the administrator password passes through
 * SFAdministrationToolEncryptor. Loading appends to the current list rather than replacing it, and
 * the credential and password methods edit entries in place through modal forms.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic.FileIO;

namespace SFAdministrationTool.Data
{
    using System;
    using SFAdministrationTool.Encryption;
    using SFAdministrationTool.UI;

    /// <summary>
    /// デバイスデータ管理関連クラス
    /// </summary>
    public class SFDataManager
    {
        /// <summary>
        /// Upper limit on entries, returned by MaxCount; within this class only FromMaxCheckXML
        /// compares against it, while AddScanFront, FromXML and FromCSV add without checking it.
        /// </summary>
        public const int MAX_ADD_COUNT = 1000;

        /// <summary>
        /// XML　ROOT
        /// </summary>
        protected const string XMLROOT = "AdminToolItems";

        /// <summary>
        /// XML ノード名
        /// </summary>
        protected const string XMLNODENAME = "Item";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_NAME = "Name";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_SELECTED = "Selected";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_PASSWORD = "Password";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_ID = "Id";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_LASTACCESS = "LastAccess";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_USERNAME = "UserName";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_DEVICE_PASSWORD = "DevicePassword";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_WEBAPP_PORT = "WebAppPort";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_WEBAPP_PORT_SSL = "WebAppPortSSL";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_WEBAPP_BASE = "WebAppBase";

        /// <summary>
        /// XML ノード属性名
        /// </summary>
        protected const string XMLNODEATTR_ACCESSMODE = "WebAppAccessMode";

        /// <summary>
        /// デバイスデータリスト
        /// </summary>
        private List<SFAdministrationTool.Data.ScanFront> _ScanFrontList = new List<ScanFront>();

        // Constructor

        public SFDataManager()
        {
        }

        /// <summary>
        /// エラー情報を持たない件数を取得する
        /// </summary>
        public int NoErrorCount
        {
            get
            {
                // A full pass over the list on each read; an entry counts when its LastError
                // equals AdminToolException.ERROR_SUCCESS, so an empty list gives 0.
                int nCount = 0;
                foreach (var item in this.ScanFrontList)
                {
                    if (item.LastError == AdminToolException.ERROR_SUCCESS)
                    {
                        nCount += 1;
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// 対象かつエラー情報を持たない件数を取得する
        /// </summary>
        public int Active_and_NoErrorCount
        {
            get
            {
                // Same pass as NoErrorCount, but the entry must also be Active; e.g. three
                // entries, two of them active and one of those two with an error, give 1.
                int nCount = 0;
                foreach (var item in this.ScanFrontList)
                {
                    if (item.Active && item.LastError == AdminToolException.ERROR_SUCCESS)
                    {
                        nCount += 1;
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// 選択中のデバイスの数を取得する
        /// </summary>
        public int ActiveScanFrontCount
        {
            get
            {
                // Counts Active entries whatever their error state is.
                int nCount = 0;
                foreach (var item in this.ScanFrontList)
                {
                    if (item.Active) 
                    {
                        nCount += 1;
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// Hands subclasses the live list, not a copy, so changes made through it are seen by every
        /// method here.
        /// </summary>
        protected List<ScanFront> ScanFrontList
        {
            get { return _ScanFrontList; }
        }

        /// <summary>
        /// Find scan front object by ID
        /// </summary>
        public ScanFront Find(string id)
        {
            // Linear search with ==, returning the first entry whose ID matches; with duplicate
            // IDs the later ones are never returned by this method.
            foreach (var item in this.ScanFrontList)
            {
                if (item.ID == id) 
                {
                    return item;
                }
            }

            // An unknown ID raises KeyNotFoundException rather than returning null, so callers
            // must catch it.
            throw new KeyNotFoundException();
        }

        /// <summary>
        /// 選択中のデバイスのデータを削除する
        /// </summary>
        public void DeleteActiveScanFront()
        {
            // IDs are gathered first because removing entries inside this foreach would make the
            // list's enumerator throw InvalidOperationException.
            List<string> removeItems = new List<string>();
            foreach (var item in _ScanFrontList)
            {
                if (item.Active)
                {
                    removeItems.Add(item.ID);
                }
            }

            // Each gathered ID is then removed through DeleteScanFront(string), which scans the
            // list again for every ID.
            foreach (var item in removeItems)
            {
                this.DeleteScanFront(item);
            }
        }

        /// <summary>
        /// ScanFrontデータの追加
        /// </summary>
        /// <param name="scanfront">追加するデータ</param>
        public void AddScanFront(ScanFront scanfront)
        {
            this.ScanFrontList.Add(scanfront);
        }

        /// <summary>
        /// 指定位置のデータの削除
        /// </summary>
        /// <param name="nIndex">削除する位置</param>
        public void DeleteScanFront(int nIndex)
        {
            // Throws ArgumentOutOfRangeException when the index is negative or not below
            // ScanFrontCount.
            this.ScanFrontList.RemoveAt(nIndex);
        }

        /// <summary>
        /// 指定IDのデータを削除
        /// </summary>
        /// <param name="guid">削除するデータ</param>
        public void DeleteScanFront(string guid)
        {          
            // Matches entries by ID and removes the one at the matching index; an unknown ID
            // leaves the list unchanged.
            for (int i = 0; i < this.ScanFrontList.Count; i++)
            {
                ScanFront target = this.ScanFrontList[i];
                if (target.ID == guid)
                {
                    this.ScanFrontList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// ScanFrontデータの個数
        /// </summary>
        public int ScanFrontCount
        {
            get
            {
                return this.ScanFrontList.Count;
            }
        }

        /// <summary>
        /// 指定位置のScanFrontデータを返す
        /// </summary>
        /// <param name="nIndex">取得データの位置</param>
        /// <returns>指定位置のデータ</returns>
        public ScanFront GetScanFront(int nIndex)
        {
            // Returns the stored object itself, so edits to it change the managed data; an index
            // outside 0 to ScanFrontCount - 1 throws ArgumentOutOfRangeException.
            return this.ScanFrontList[nIndex];
        }

        /// <summary>
        /// UIに登録できる最大数
        /// </summary>
        public int MaxCount
        {
            get { return MAX_ADD_COUNT; }
        }

        /// <summary>
        /// Writes one line per entry, in the column order that FromCSV reads back: host name,
        /// encrypted administrator password, device password, web application base and web
        /// application port; an existing file is overwritten.
        /// </summary>
        public void ToCSV(string filepath)
        {
            using (StreamWriter sw = new StreamWriter(filepath))
            {
                // For example, a device password a"b is written as "a""b", and the TextFieldParser
                // in FromCSV turns it back into a"b.
                foreach (var item in ScanFrontList)
                {
                    // A free-text field is quoted, its quotes doubled, so a comma or quote in it stays in it.
                    string str = string.Format("{0},{1},\"{2}\",\"{3}\",{4}", 
                        item.HostName,                                              // ip address
                        SFAdministrationToolEncryptor.ToEncryptedString(item.Administrator.Password),       // administrator password
                        item.DevicePassword.Replace("\"", "\"\""),                  // device password
                        item.WebAppBase.Replace("\"", "\"\""),                      // webapplication base
                        item.WebAppPort                                             // webapplication port
                        );
                    sw.WriteLine(str);
                }
            }//using
        }

        /// <summary>
        /// XML ファイルに書き込み
        /// </summary>
        public void ToXML(string filepath)
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();

            // The writer is set up for UTF-8, indented output and a full document, and it closes
            // the file when disposed; with CheckCharacters off, characters that are invalid in XML
            // are not checked while writing.
            xmlSettings.CheckCharacters = false;
            xmlSettings.CloseOutput = true;
            xmlSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlSettings.Encoding = System.Text.Encoding.UTF8;
            xmlSettings.Indent = true;

            using (XmlWriter xw = XmlWriter.Create(filepath,xmlSettings))
            {
                // Produces an AdminToolItems root with one Item element per entry, which is the
                // two-level shape the loaders walk.
                xw.WriteStartDocument();
                xw.WriteStartElement(XMLROOT);

                foreach (var item in ScanFrontList)
                {
                    xw.WriteStartElement(XMLNODENAME);

                    xw.WriteStartAttribute(XMLNODEATTR_NAME);
                    xw.WriteString(item.HostName);
                    xw.WriteEndAttribute();

                    // In DomainAdmin mode the Password and UserName attributes are left out, so on
                    // load GetItemFromNode sets neither for such entries.
                    if (AdminToolModeInstance.GetInstance().ToolMode != AdminToolMode.DomainAdmin)
                    {
                        xw.WriteStartAttribute(XMLNODEATTR_PASSWORD);
                        // Stored as the encryptor's Base64 text; an empty password is written
                        // unchanged because the encryptor returns empty input as is.
                        xw.WriteString(SFAdministrationToolEncryptor.ToEncryptedString(item.Administrator.Password));
                        xw.WriteEndAttribute();

                        xw.WriteStartAttribute(XMLNODEATTR_USERNAME);
                        xw.WriteString(item.Administrator.Name);
                        xw.WriteEndAttribute();
                    }

                    xw.WriteStartAttribute(XMLNODEATTR_SELECTED);
                    // bool.ToString gives True or False, both of which bool.TryParse accepts on
                    // load.
                    xw.WriteString(item.Active.ToString());
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_LASTACCESS);
                    // Written in the current culture's default date format; the loader reads it
                    // with DateTime.TryParse, which is also culture-dependent.
                    xw.WriteString(item.LastAccessTime.ToString());
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_DEVICE_PASSWORD);
                    xw.WriteString(item.DevicePassword);
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_WEBAPP_PORT);
                    xw.WriteString(item.WebAppPort);
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_WEBAPP_PORT_SSL);
                    xw.WriteString(item.WebAppPortSSL);
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_WEBAPP_BASE);
                    xw.WriteString(item.WebAppBase);
                    xw.WriteEndAttribute();

                    xw.WriteStartAttribute(XMLNODEATTR_ACCESSMODE);
                    // Stored as the enum's underlying integer rather than its name; the loader
                    // converts the number back.
                    xw.WriteString(((int)item.AccessMode).ToString());
                    xw.WriteEndAttribute();

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }//using
        }

        /// <summary>
        /// XMLファイルから編集
        /// </summary>
        protected ScanFront GetItemFromNode(XmlNode node)
        {
            // Any node not named Item yields null, which the loaders use to skip the root element,
            // the XML declaration and comments.
            if (node.Name != XMLNODENAME)
            {
                return null;
            }

            // The new entry is filled only from the attributes present, and any absent attribute
            // keeps whatever the ScanFront constructor set.
            ScanFront front = new ScanFront(string.Empty);
            XmlAttributeCollection attrCol = node.Attributes;
            // Attribute names are matched exactly against the constants; Id and any unknown
            // attribute fall through to default and are ignored.
            foreach (XmlNode item in attrCol)
            {
                switch (item.Name)
                {
                    case XMLNODEATTR_NAME:
                        front.HostName = item.Value;
                        break;

                    case XMLNODEATTR_PASSWORD:
                        // A value that is not valid Base64 makes Convert.FromBase64String throw
                        // out of the load, and entries added before that point stay in the list.
                        front.Administrator.Password = SFAdministrationToolEncryptor.ToDecryptedString(item.Value);
                        break;

                    case XMLNODEATTR_SELECTED:
                        bool active = false;
                        // bool.TryParse ignores case, so True, true and TRUE all select the entry;
                        // any other value, including an empty one, leaves it unselected.
                        if (!bool.TryParse(item.Value, out active))
                        {
                            active = false;
                        }
                        front.Active = active;
                        break;

                    case XMLNODEATTR_USERNAME:
                        front.Administrator.Name = item.Value;
                        break;

                    case XMLNODEATTR_LASTACCESS:
                        DateTime dt;
                        // An unparsable value becomes new DateTime(), which equals
                        // DateTime.MinValue.
                        if (!DateTime.TryParse(item.Value, out dt))
                        {
                            dt = new DateTime();
                        }
                        front.LastAccessTime = dt;
                        break;

                    case XMLNODEATTR_DEVICE_PASSWORD:
                        front.DevicePassword = item.Value;
                        break;
                    case XMLNODEATTR_WEBAPP_PORT:
                        front.WebAppPort = item.Value;
                        break;
                    case XMLNODEATTR_WEBAPP_PORT_SSL:
                        front.WebAppPortSSL = item.Value;
                        break;
                    case XMLNODEATTR_WEBAPP_BASE:
                        front.WebAppBase = item.Value;
                        break;
                    case XMLNODEATTR_ACCESSMODE:
                        // HTTPS is the fallback when the value is not an integer.
                        int mode = (int)SFAdministrationTool.Web.WebMenuAccessMode.HTTPS;
                        if (!int.TryParse(item.Value, out mode))
                        {
                            mode = (int)SFAdministrationTool.Web.WebMenuAccessMode.HTTPS;
                        }
                        // Enum.ToObject accepts any integer, so a number that names no
                        // WebMenuAccessMode member is still stored as that value.
                        front.AccessMode = (SFAdministrationTool.Web.WebMenuAccessMode)Enum.ToObject(typeof(SFAdministrationTool.Web.WebMenuAccessMode), mode);
                        break;

                    default:
                        break;
                }//switch
            }

            return front;
        }

        /// <summary>
        /// maxcheckで編集したであろうFromXMLを編集
        /// </summary>
        public void FromMaxCheckXML(string filepath)
        {
            // Reads the same file shape as FromXML, but stops adding entries once the list holds
            // MaxCount of them.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            // Walks the document's top-level nodes and then their direct children, so only Item
            // elements one level below a top-level node are read; the root element's name is not
            // checked.
            XmlNodeList nodes = xmlDoc.ChildNodes;
            foreach (XmlNode rootNode in nodes)
            {
                ScanFront root = GetItemFromNode(rootNode);

                XmlNodeList subnodes = rootNode.ChildNodes;
                // cancel starts true and is cleared after the first limit message, so that message
                // appears at most once for each top-level node, which for a normal file means
                // once.
                bool cancel = true;
                DialogResult result = DialogResult.OK;
                foreach (XmlNode subnode in subnodes)
                {
                    ScanFront sf = GetItemFromNode(subnode);
                    if (sf == null)
                    {
                        // a comment or other node that is no device
                        continue;
                    }
                    // For example, with 998 entries already present and a file of five items, two
                    // items are added, the third shows the message, and the last two are skipped
                    // without a message.
                    if (MaxCount <= this.ScanFrontList.Count)
                    {
                        if (!cancel)
                        {
                            continue;
                        }
                        result = NormeVik.Show(BelreLio.GetLoc().Loc("Maximum data has been registered.") + BelreLio.GetLoc().Loc("You can't register any more.") + BelreLio.GetLoc().Loc("\r\n"), string.Empty, MessageBoxButtons.OK);
                        cancel = false;
                        // Only a Cancel result ends the load; any other result continues, and the
                        // remaining items are skipped.
                        if (result != DialogResult.Cancel)
                        {
                            continue;
                        }
                        return;
                    }
                    // Entries added before the limit stay in the list even if the load ends early.
                    this.ScanFrontList.Add(sf);
                }
            }//foreach
        }

        public void FromCSV(string filepath)
        {
            // Reads the file as UTF-8 and splits it on commas; TextFieldParser treats quoted
            // fields as single values, so commas inside the quotes written by ToCSV do not split
            // them.
            using (TextFieldParser parser = new TextFieldParser(filepath, System.Text.Encoding.UTF8))
            {
                parser.SetDelimiters(new string[] { "," });

                while (!parser.EndOfData)
                {
                    string[] columns = parser.ReadFields();
                    // Rows with fewer than two fields are skipped without an error, since the host
                    // name and password are the only required columns.
                    if (columns.Length >= 2)
                    {
                        ScanFront sf = new ScanFront(string.Empty);
                        sf.HostName = columns[0];
                        // An empty password field stays empty because the encryptor returns empty
                        // input unchanged; text that is not valid Base64 throws out of FromCSV,
                        // and earlier rows stay added.
                        sf.Administrator.Password = SFAdministrationToolEncryptor.ToDecryptedString(columns[1]);
                        // The optional columns map by position: third is the device password,
                        // fourth the web application base and fifth the port, and any further
                        // columns are ignored; WebAppPortSSL and AccessMode are not part of this
                        // format.
                        if (columns.Length > 2)
                        {
                            sf.DevicePassword = columns[2];
                        }

                        if (columns.Length > 3)
                        {
                            sf.WebAppBase = columns[3];
                        }
                        if (columns.Length > 4)
                        {
                            sf.WebAppPort = columns[4];
                        }

                        // Appended with no MaxCount or duplicate check.
                        this.ScanFrontList.Add(sf);
                    }
                }
            }//using
        }

        /// <summary>
        /// XMLファイルから編集
        /// </summary>
        public void FromXML(string filepath)
        {
            // Uses the same two-level traversal as FromMaxCheckXML, but with no limit and no
            // dialog, appending every Item it finds to the current list.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            XmlNodeList nodes = xmlDoc.ChildNodes;
            foreach (XmlNode rootNode in nodes)
            {
                ScanFront root = GetItemFromNode(rootNode);

                XmlNodeList subnodes = rootNode.ChildNodes;
                foreach (XmlNode subnode in subnodes)
                {
                    ScanFront sf = GetItemFromNode(subnode);
                    if (sf != null)
                    {
                        this.ScanFrontList.Add(sf);
                    }
                }
            }
        }

        /// <summary>
        /// 上書きするかどうかを設定する
        /// </summary>
        /// <param name="bOverWrite"></param>
        public void SetOverWrite(bool bOverWrite)
        {
            // Only Active entries receive the flag; inactive ones keep their earlier OverWrite
            // value.
            foreach (ScanFront target in this.ScanFrontList)
            {
                if (target.Active)
                {
                    target.OverWrite = bOverWrite;
                }
            }
        }

        /// <summary>
        /// 指定IDのデータのHostを変更する
        /// </summary>
        public void ChangeHostName(string id)
        {
            // Passes this manager and the ID to a modal form, which is disposed when the dialog
            // closes.
            using (ChangeHostNameForm form = new ChangeHostNameForm(id, this))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 指定IDのデータのユーザー名を変更する
        /// </summary>
        public void ChangeUserName(string id)
        {
            // Same pattern as ChangeHostName, using the user-name form.
            using (ChangeUserNameForm form = new ChangeUserNameForm(id, this))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 全データの認証情報を設定する
        /// </summary>
        public void SetCredentials()
        {
            // データの変更
            SetDomainCredentialsForm form = new SetDomainCredentialsForm();
            // Shown modally before anything changes; any result other than OK leaves every entry
            // untouched.
            DialogResult result = form.ShowDialog();
            form.Dispose();
            if (result != DialogResult.OK)
            {
                return;
            }

            string password = form.password;
            string username = form.username;

            // Applies the same name and password to every entry, not only the Active ones, and
            // resets each entry's Status to DisConnect.
            foreach (var item in this.ScanFrontList)
            {
                // 変更
                item.Administrator.Password = password;
                item.Administrator.Name = username;
                item.Status = CurrentStatus.DisConnect;
            }
        }

        /// <summary>
        /// 選択中のデバイスのパスワードを変更する
        /// </summary>
        public void SetPassword()
        {
            // The two flags hold the dialog's apply-to-all choices across loop passes, and the
            // three strings hold the values reused for later devices.
            bool useAdministratorPassword = false;
            string administratorPassword = string.Empty;
            bool useDevicePassword = false;
            string devicePassword = string.Empty;
            string textboxDevicePassword = string.Empty;
            // Visits Active entries in list order and shows one dialog per device until both
            // apply-to-all choices are on.
            foreach (var item in this.ScanFrontList)
            {
                DialogResult result = DialogResult.OK;
                if (!item.Active)
                {
                    continue;
                }

                ChangePasswordForm form = null;
                if ((!useAdministratorPassword) && (!useDevicePassword))
                {
                    // Neither choice has been made yet, so a plain dialog is shown for this
                    // device, and its two check states become the choices from now on.
                    form = new ChangePasswordForm(item);
                    result = form.ShowDialog();
                    useAdministratorPassword = form._bDoThisAllCheck;
                    useDevicePassword = form._bDoThisAllDevice;
                }
                else if ((useAdministratorPassword) && (!useDevicePassword))
                {
                    // Only the administrator choice is on, so the dialog opens with that check set
                    // and the earlier administrator password prefilled.
                    form = new ChangePasswordForm(item);
                    form._bDoThisAllCheck = true;
                    form.TextBoxAdministratorPassword = administratorPassword;
                    result = form.ShowDialog();
                    useAdministratorPassword = form._bDoThisAllCheck;
                    useDevicePassword = form._bDoThisAllDevice;
                }
                else if ((!useAdministratorPassword) && (useDevicePassword))
                {
                    // Only the device choice is on, so the dialog opens with that check set and
                    // the earlier device password text prefilled.
                    form = new ChangePasswordForm(item);
                    form._bDoThisAllDevice = true;
                    form.TextBoxDevicePassword = textboxDevicePassword;
                    result = form.ShowDialog();
                    useAdministratorPassword = form._bDoThisAllCheck;
                    useDevicePassword = form._bDoThisAllDevice;
                }
                else
                {
                    // 変更
                    item.Administrator.Password = administratorPassword;
                    // Both choices are on, so no dialog is shown and the stored passwords are
                    // copied straight onto this entry.
                    item.DevicePassword = devicePassword;
                }

                //同値指定により編集抑止
                if (useAdministratorPassword)
                {
                    // The values to reuse are read back from the entry after the dialog; e.g. with
                    // three active devices, ticking both checks in the first dialog gives the
                    // second and third its passwords without a dialog.
                    administratorPassword = item.Administrator.Password;
                }
                if (useDevicePassword)
                {
                    devicePassword = item.DevicePassword;
                    if (form != null)
                    {
                        // The raw text-box value is kept apart from the entry's device password
                        // and is what later dialogs are prefilled with.
                        textboxDevicePassword = form.TextBoxDevicePassword;
                    }
                }
                if (form != null)
                {
                    form.Dispose();
                }

                // Cancel ends the whole loop: this device's Status is not reset, later devices are
                // not visited, and devices handled earlier keep their changes.
                if (result == DialogResult.Cancel)
                {
                    return;
                }

                // Every device that passed through without Cancel ends with Status DisConnect.
                item.Status = CurrentStatus.DisConnect;
            }
        }
    }
}
