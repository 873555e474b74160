// Stand-in for the ScanFront 400 device, used to run the administration tool without the hardware.
// Checks an uploaded module as the device would: a plain tar holding sfum_controller.sh beside
// the file it installs (a PFX with its password, a certificate, or a version-up .bin). The device runs
// the controller, so it must start with #!, and reads its NAME=VALUE lines as sh does.
using System.Formats.Tar;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

static class ModuleCheck
{
    // Returns whether the module is accepted, a line for the log, and the version a .bin declares.
    public static (bool Ok, string Message, string? Version) Check(byte[] tar)
    {
        var files = new Dictionary<string, byte[]>();
        try
        {
            using var reader = new TarReader(new MemoryStream(tar));
            for (TarEntry? entry; (entry = reader.GetNextEntry(copyData: true)) != null;)
            {
                if (entry.EntryType is not (TarEntryType.RegularFile or TarEntryType.V7RegularFile)) continue;
                using var data = new MemoryStream();
                entry.DataStream?.CopyTo(data);
                files[FileName(entry.Name)] = data.ToArray();
            }
        }
        catch (Exception e) { return (false, $"not a tar: {e.Message}", null); }

        if (!files.TryGetValue("sfum_controller.sh", out var controller)) return (false, "no sfum_controller.sh", null);
        if (controller.Length < 2 || controller[0] != '#' || controller[1] != '!') return (false, "sfum_controller.sh does not start with #!", null);
        var lines = Lines(Encoding.UTF8.GetString(controller));
        string? Setting(string key) => lines.FirstOrDefault(l => l.StartsWith(key)) is string line ? ShellWord(line[key.Length..]) : null;

        if (Setting("PFX=") is string pfxName)
        {
            if (!files.TryGetValue(FileName(pfxName), out var pfx)) return (false, $"PFX file {pfxName} missing", null);
            try
            {
                using var cert = X509CertificateLoader.LoadPkcs12(pfx, Setting("PASS=") ?? "");
                return (true, $"applied server certificate {cert.Subject}", null);
            }
            catch (CryptographicException e) { return (false, $"PFX does not open with PASS: {e.Message}", null); }
        }
        if (Setting("CERT_FILE=") is string certName)
        {
            if (!files.TryGetValue(FileName(certName), out var data)) return (false, $"certificate file {certName} missing", null);
            try
            {
                using var cert = X509CertificateLoader.LoadCertificate(data);
                return (true, $"applied web application certificate {cert.Subject}", null);
            }
            catch (CryptographicException e) { return (false, $"certificate does not load: {e.Message}", null); }
        }
        var bins = files.Where(f => f.Key.EndsWith(".bin", StringComparison.OrdinalIgnoreCase)).ToList();
        if (bins.Count == 0) return (false, "no .bin in the version-up module", null);
        string? version = bins.Select(b => Lines(Encoding.Latin1.GetString(b.Value))
            .FirstOrDefault(l => l.StartsWith("VERSION="))?["VERSION=".Length..].Trim()).FirstOrDefault(v => !string.IsNullOrEmpty(v));
        return version == null ? (false, "the .bin declares no VERSION=", null) : (true, $"applied version {version}", version);
    }

    static string FileName(string path) => path[(path.LastIndexOfAny(['/', '\\']) + 1)..];

    static List<string> Lines(string text) => text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();

    // The first word of the text as sh reads it: up to unquoted blank, without its quotes and backslashes.
    static string ShellWord(string text)
    {
        var word = new StringBuilder();
        for (int i = 0; i < text.Length && !char.IsWhiteSpace(text[i]); i++)
        {
            if (text[i] == '\'')
            {
                int end = text.IndexOf('\'', i + 1);
                if (end < 0) end = text.Length;
                word.Append(text, i + 1, end - i - 1);
                i = end;
            }
            else if (text[i] == '"')
                for (i++; i < text.Length && text[i] != '"'; i++)
                    word.Append(text[i] == '\\' && i + 1 < text.Length && "$`\"\\".Contains(text[i + 1]) ? text[++i] : text[i]);
            else
                word.Append(text[i] == '\\' && i + 1 < text.Length ? text[++i] : text[i]);
        }
        return word.ToString();
    }
}
