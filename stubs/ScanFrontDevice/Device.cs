// Stand-in for the ScanFront 400 device, used to run the administration tool without the hardware.
// The pages it serves (shaped for the regexes of src/Web/Chorin4Stella/ResponsePage.cs and the
// markers of src/Web/AnalizePage_OldVer.cs) and its settings file.
using System.Text;

static class Device
{
    public static string Page(string title, string body) =>
        "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"UTF-8\">\n" +
        $"<title>ScanFront 400 - {title}</title>\n</head>\n<body>\n{body}\n</body>\n</html>\n";

    static string FieldErrors(bool error) =>
        $"<script type=\"text/javascript\">var hasFieldErrors = {(error ? "true" : "false")};</script>";

    public static string LoginPage(bool error) => Page("Login", FieldErrors(error) + "\n" +
        "<form id=\"Login\" action=\"/chorin-webapp/Login/\" method=\"post\">\n" +
        "<input type=\"password\" name=\"managerPassword\">\n<input type=\"hidden\" name=\"localeCode\" value=\"0403\">\n" +
        "<input type=\"submit\" name=\"method:managerLogin\" value=\"Login\">\n</form>");

    public static readonly string MenuPage = Page("Menu",
        "<ul>\n<li><a href=\"../UserManagement/initial\">User Management</a></li>\n" +
        "<li><a href=\"../AllBackup/initial\">Back Up All Settings</a></li>\n" +
        "<li><a href=\"../AllRestore/initial\">Restore All Settings</a></li>\n" +
        "<li><a href=\"../VersionInformation/initial\">Version Information</a></li>\n</ul>");

    public static readonly string SessionErrorPage = Page("Error",
        "<script type=\"text/javascript\">location.replace('../Error/session');</script>");

    public static string RestorePage(bool error) => Page("Restore All Settings", FieldErrors(error) + "\n" +
        "<form id=\"AllRestore\" action=\"/chorin-webapp/AllRestore/restoreByPc\" method=\"post\" enctype=\"multipart/form-data\">\n" +
        "<input type=\"file\" name=\"importFile\">\n<input type=\"submit\" value=\"Restore\">\n</form>");

    public static string UserManagementPage(IEnumerable<(string Name, string Server)> users)
    {
        var rows = new StringBuilder("<div class=\"row\"><div class=\"name_cell\">&lt;Default User&gt;</div><div class=\"server_cell\">-</div></div>\n");
        foreach (var (name, server) in users)
            rows.Append($"<div class=\"row\"><div class=\"name_cell\">{Esc(name)}</div><div class=\"server_cell\">{Esc(server)}</div></div>\n");
        return Page("User Management", "<div id=\"user_list\">\n" + rows + "</div>");
    }

    public static string VersionInformationPage(string version) => Page("Version Information",
        "<form id=\"VersionInformation\" name=\"VersionInformation\" action=\"/chorin-webapp/VersionInformation/initial\" method=\"post\">\n" +
        "<ul id=\"list\" class=\"no_top_margin\">\n" +
        "<li><span class=\"list_title\">Web application</span>\n" +
        $"<span class=\"list_value no_margin_top triangle_mark en\">{Esc(version)}</span></li>\n" +
        "</ul>\n</form>");

    // The older web menu's login page: all five markers AnalizePage_OldVer looks for.
    public const string OlderModelLoginPage =
        "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">\n<html>\n<head>\n" +
        "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">\n<title>ScanFront 300</title>\n" +
        "<script language=\"javascript\" src=\"/js/login.js\"></script>\n" +
        "<script language=\"javascript\" src=\"/js/md5.js\"></script>\n</head>\n<body>\n<form name=\"loginForm\">\n" +
        "<table class=\"loginTable loginTop\">\n" +
        "<tr><td><label for=\"langSelect\">Language :</label></td><td><select id=\"langSelect\"><option>English</option></select></td></tr>\n" +
        "<tr><td>Password</td><td><input type=\"password\" id=\"password\"></td></tr>\n</table>\n" +
        "<input class=\"btn\" type=\"button\" value=\"Login\" onclick=\"login();\">\n</form>\n</body>\n</html>\n";

    static string Esc(string s) => s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");

    // Settings file: "SF400-SETTINGS", then "version=X" and one "user=NAME<TAB>SERVER" per user.
    const string SettingsHeader = "SF400-SETTINGS";

    public static string WriteSettings(string version, IEnumerable<(string Name, string Server)> users)
    {
        var text = new StringBuilder($"{SettingsHeader}\nversion={version}\n");
        foreach (var (name, server) in users)
            text.Append($"user={name}\t{server}\n");
        return text.ToString();
    }

    public static (string Version, List<(string Name, string Server)> Users)? ReadSettings(string text)
    {
        var lines = text.TrimStart('\uFEFF').Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        if (lines[0] != SettingsHeader) return null;
        string? version = null;
        var users = new List<(string Name, string Server)>();
        foreach (var line in lines.Skip(1))
        {
            if (line.StartsWith("version=")) version = line["version=".Length..];
            else if (line.StartsWith("user=")) users.Add(SplitUser(line["user=".Length..], '\t'));
            else if (line != "") return null;
        }
        return version == null ? null : (version, users);
    }

    public static (string Name, string Server) SplitUser(string s, char separator)
    {
        int at = s.IndexOf(separator);
        return at < 0 ? (s, "") : (s[..at], s[(at + 1)..]);
    }
}
