/*
 * Reads HTML pages returned by the scanner to find which menu page they show, their error text and
 * their version table entries. Pages that contain both SCANFRONTWEBPAGENAME and
 * SCANFRONTWEBVERSION are parsed here, and others go to the AnalizePage_OldVer base methods. A
 * keyword's value is the text between the first and last colon on the line that contains it, a
 * rule shared by GetKeyWord and FindErrorString. Parsing is line-based, so each value must sit on
 * its keyword's line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using SFAdministrationTool;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.Web
{
    public class AnalizePage : AnalizePage_OldVer
    {
        #region 定数

        protected const string SCANFRONTWEBPAGENAME = "SCANFRONTWEBPAGENAME"; // 画面名を調べるキーワード
        protected const string SCANFRONTWEBVERSION = "SCANFRONTWEBVERSION"; // 画面のバージョンを調べるキーワード
        /// <summary>
        /// FindErrorString looks these up on error pages, and their values are read between the
        /// first and last colon like the page keywords.
        /// </summary>
        protected const string SCANFRONTERRORCODE = "ERRORCODE";
        protected const string SCANFRONTERRORMESSAGE = "ERRORMESSAGE"; 

        #endregion


        #region Public

        /// <summary>
        /// htmlが古い機種であるかどうかを判定する
        /// </summary>
        /// <param name="htmlpage"></param>
        /// <returns>true)古いままである false)古い機種ではないのでキーワードがみつかる</returns>
        public bool IsOldVersionPage(string htmlpage)
        {
            // Both keywords may appear anywhere in the page; if either is missing, the page counts
            // as the old format.
            if (!htmlpage.Contains(SCANFRONTWEBPAGENAME))
            {
                return true;
            }
            if (!htmlpage.Contains(SCANFRONTWEBVERSION))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 現在のスキャナのバージョン情報を取る
        /// </summary>
        /// <param name="htmlpage"></param>
        /// <param name="versions"></param>
        public void GetVersionInfo(string htmlpage, List<SFVersion> versions)
        {
            // The first loop skips lines up to and including the one containing "Version
            // Information"; temp serves only as a found flag.
            string temp = string.Empty;
            using (StringReader sr = new StringReader(htmlpage))
            {
                // ここの解析負荷を挙げるならsrを一度StringArrayにしておく、というのも手がある
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();

                    if (line.Contains("Version Information"))
                    {
                        temp = line;
                    }
                    if (temp != string.Empty)
                    {
                        break;
                    }
                }

                temp = string.Empty;
                // Each <th> line gives a header, and the very next line holds its <td> value; rows
                // are added to versions until a line contains </tbody>.
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();

                    string header = string.Empty;
                    string value = string.Empty;
                    if (line.Contains("<th>"))
                    {
                        // For example, "<th>Firmware</th>" becomes "<Firmware>", and the text
                        // between the first '<' and the last '>' is "Firmware".
                        line = line.Replace("<th>", "<");
                        line = line.Replace("</th>", ">");
                        line = line.Substring(line.IndexOf('<') + 1, line.LastIndexOf('>') - line.IndexOf('<') - 1);
                        header = line;

                        line = sr.ReadLine();
                        // For example, "<td>1, 2, 3<br></td>" becomes "<1, 2, 3>" and then
                        // "<1.2.3>", which yields "1.2.3".
                        line = line.Replace("<td>", "<");
                        line = line.Replace("<br>", ">");
                        line = line.Replace("</td>", string.Empty);
                        line = line.Replace(", ", ".");  // DBのexeversionが整数で間にピリオドが入る、ということにしているので、これは仕方ない
                        line = line.Substring(line.IndexOf('<') + 1, line.LastIndexOf('>') - line.IndexOf('<') - 1);
                        value = line;
                    }

                    // header and value are set only on <th> rows, so other lines add nothing.
                    if (header != null && header != string.Empty && value != null && value != string.Empty)
                    {
                        SFVersion sv = new SFVersion(header, value);
                        versions.Add(sv);
                    }

                    // もうテーブルが閉まったので終了する
                    if (line.Contains("</tbody>"))
                    {
                        break;
                    }
                }


                // --- Add-in Module Version Information --- //
                temp = string.Empty;
                // If no add-in heading follows, the method returns with only the main table's
                // entries added.
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();

                    if (line.Contains("Add-in Module Version Information"))
                    {
                        temp = line;
                    }
                    if (temp != string.Empty)
                    {
                        break;
                    }
                }
                if (temp == string.Empty)
                {
                    return;
                }
                temp = string.Empty;

                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();

                    string header = string.Empty;
                    string value = string.Empty;
                    if (line.Contains("<th>"))
                    {
                        line = line.Replace("<th>", "<");
                        line = line.Replace("</th>", ">");
                        line = line.Substring(line.IndexOf('<') + 1, line.LastIndexOf('>') - line.IndexOf('<') - 1);
                        header = line;

                        line = sr.ReadLine();
                        line = line.Replace("<td>", "<");
                        // Here <br> becomes a line break and </td> becomes the closing '>', so a
                        // multi-entry cell keeps one entry per line: "<td>A, 1<br>B, 2</td>"
                        // yields "A.1\r\nB.2".
                        line = line.Replace("<br>", "\r\n");
                        line = line.Replace("</td>", ">"); // これは良く分かんないがこうしている
                        line = line.Replace(", ", ".");
                        line = line.Substring(line.IndexOf('<') + 1, line.LastIndexOf('>') - line.IndexOf('<') - 1);
                        value = line;
                    }

                    if (header != null && header != string.Empty && value != null && value != string.Empty)
                    {
                        SFVersion sv = new SFVersion(header, value);
                        versions.Add(sv);
                    }

                    // もうテーブルが閉まったので終了する
                    if (line.Contains("</tbody>"))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 処理分岐に必要となるキーワードを取得
        /// </summary>
        /// <param name="htmlpage"></param>
        /// <param name="pagename"></param>
        /// <param name="version"></param>
        protected void GetKeyWord(string htmlpage, ref string pagename, ref string version)
        {
            // Stops as soon as both lines are found; a line holding both keywords is stored only
            // as the page-name line because of the else-if.
            string pagenameline = string.Empty;
            string versionline = string.Empty;

            // 必要なレコードを取得
            using (StringReader sr = new StringReader(htmlpage))
            {
                // ここの解析負荷を挙げるならsrを一度StringArrayにしておく、というのも手がある
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();
                    if (line.Contains(SCANFRONTWEBPAGENAME))
                    {
                        pagenameline = line;
                    }
                    else if (line.Contains(SCANFRONTWEBVERSION))
                    {
                        versionline = line;
                    }
                    if (pagenameline != string.Empty && versionline != string.Empty)
                    {
                        break;
                    }
                }
            }

            // キーワード値を取得
            pagename = pagenameline.Substring(pagenameline.IndexOf(':') + 1, pagenameline.LastIndexOf(':') - pagenameline.IndexOf(':') - 1);
            // Each value is the text between the first and last ':' on its line; for example,
            // "SCANFRONTWEBVERSION:2.0:" gives "2.0". Each line needs at least two colons, and
            // callers reach this only after IsOldVersionPage found both keywords.
            version = versionline.Substring(versionline.IndexOf(':') + 1, versionline.LastIndexOf(':') - versionline.IndexOf(':') - 1);
        }

        /// <summary>
        /// HTMLページのあるタグのエラー文字を探して返す。
        /// </summary>
        /// <param name="tag">対象のキーワード</param>
        /// <param name="htmlpage">HTML文字列</param>
        /// <returns></returns>
        protected string FindErrorString(string tag, string htmlpage)
        {
            // Uses the first line containing tag; if no line contains it, returns an empty string.
            string line = string.Empty;
            bool erfind = false;
            using (StringReader sr = new StringReader(htmlpage))
            {
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    if (line.Contains(tag))
                    {
                        erfind = true;
                        break;
                    }
                }
            }
            if (!erfind)
            {
                return string.Empty;
            }
            string errorstr = line.Substring(line.IndexOf(':') + 1, line.LastIndexOf(':') - line.IndexOf(':') - 1);
            return errorstr;
        }

        #endregion 

        #region core function

        /// <summary>
        /// Matches the page name case-insensitively against WebMenuPage names, so "errorpage" maps
        /// to WebMenuPage.ERRORPAGE. A blank keyword or no match gives unknown.
        /// </summary>
        protected WebMenuPage AnalizeCore(string htmlpage)
        {
            TraceLog.GetTrace().Trace(string.Format("AnalizeCore start"));
            string pagename = string.Empty;
            string version = string.Empty;

            this.GetKeyWord(htmlpage, ref pagename, ref version);
            // version must be non-empty but is otherwise used only in the trace.
            if (pagename == string.Empty || version == string.Empty)
            {
                return WebMenuPage.unknown;
            }

            TraceLog.GetTrace().Trace(string.Format("PageName : {0} Version : {1}", pagename, version));

            foreach (WebMenuPage page in Enum.GetValues(typeof(WebMenuPage)))
            {
                if (pagename.ToUpper() == page.ToString().ToUpper())
                {
                    return page;
                }
            }

            return WebMenuPage.unknown;
        }

        #endregion 

        #region override function

        /// <summary>
        /// スキャナのHTMLを解析して現在のページ（メニュー）を判定する。
        /// </summary>
        /// <param name="htmlpage">変換前のHTML</param>
        /// <returns>ページ</returns>
        public override WebMenuPage Analize(string htmlpage)
        {
            // 古いタイプだったらそっちのメソッドへ。
            if (IsOldVersionPage(htmlpage))
            {
                // The old format is parsed by the base class.
                return base.Analize(htmlpage);
            }
            return this.AnalizeCore(htmlpage);
        }

        /// <summary>
        /// スキャナのHTMLを解析してエラー文言を取得する
        /// </summary>
        /// <param name="htmlpage">スキャナから返ってきたHTML文字列</param>
        /// <returns>スキャナからのエラー文</returns>
        public override string GetError(string htmlpage)
        {
            // 古いタイプだったらそっちのメソッドへ。
            if (IsOldVersionPage(htmlpage))
            {
                return base.GetError(htmlpage);
            }

            string pagename = string.Empty;
            string version = string.Empty;
            string enstr = string.Empty;
            string str = string.Empty;

            this.GetKeyWord(htmlpage, ref pagename, ref version);
            // This comparison is exact and case-sensitive, unlike AnalizeCore; any page other than
            // ERRORPAGE yields the ERROR_SUCCESS text.
            if (pagename != WebMenuPage.ERRORPAGE.ToString())
            {
                return AdminToolException.ErrorNo2String(AdminToolException.ERROR_SUCCESS);
            }

            string errstr = string.Empty;
            string messagestr = string.Empty;
            BelreLio cl = BelreLio.GetLoc();
            errstr = this.FindErrorString(AnalizePage.SCANFRONTERRORCODE, htmlpage);
            messagestr = this.FindErrorString(AnalizePage.SCANFRONTERRORMESSAGE, htmlpage);
            // A page with no ERRORMESSAGE line gets a fixed fallback message passed through
            // cl.Loc.
            if (messagestr == string.Empty)
            {
                messagestr = "Error from ScanFront. Check the ScanFront.";
                str = cl.Loc(messagestr);
            }
            else if (messagestr.Contains("  User name : "))
            {
                // Example: "Login failed.  User name : user1" gives enstr ": user1" (from the last
                // colon to the end) and messagestr "Login failed.", so only the fixed parts go
                // through cl.Loc.
                int colonIndex = messagestr.LastIndexOf(':');
                int length = (messagestr.Length - messagestr.LastIndexOf(':'));
                enstr = messagestr.Substring(colonIndex, length);
                messagestr = messagestr.Substring(0, messagestr.LastIndexOf("  User name : "));
                str = cl.Loc(messagestr) + " " + cl.Loc("User name") + " " + enstr;
            }
            else
            {
                str = cl.Loc(messagestr);
            }

            // The result has the form "code:text"; with no ERRORCODE line it starts with ":".
            return errstr + ":" + str;
        }

        #endregion 
    }
}
