// Stand-in for the vendor's core cleaning program MetaCleanMail.exe, which is not in this
// repository and not available. Written only from the add-in's calls and from what it reads back
// (ThisAddIn.LanzaMetaCleanCorrecto, Loading.m_oWorker_DoWork, ConfigMetaClean, BuyForm).
// It really cleans Office Open XML documents (DocumentFormat.OpenXml); every other format is
// reported as an error. Activation always fails (no licence server), and a trial copy refuses
// the metadata template. -updateMetaClean stands in for the update server with
// metacleanForOutlookVersion.txt (the latest version) and the folder update/ (its files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Ext = DocumentFormat.OpenXml.ExtendedProperties;
using Cust = DocumentFormat.OpenXml.CustomProperties;

static class Program
{
    const string CorpToken = "f.Rt{GTrep}-#ds.";
    static readonly string Root = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
    static readonly List<string> Log = new List<string>();

    static int Main(string[] args)
    {
        var utf8 = new UTF8Encoding(false);
        try { Console.OutputEncoding = utf8; } catch { }
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), utf8) { AutoFlush = true });
        string mode = args.Length > 0 ? args[0] : "", logFile = null, metadata = null, types = "";
        bool corp = false;
        var files = new List<string>();
        for (int i = 1; i < args.Length; i++)
        {
            string a = args[i];
            string Next() => i + 1 < args.Length && !args[i + 1].StartsWith("-") ? args[++i] : "";
            if (a == "-log" && i + 1 < args.Length) logFile = args[++i];
            else if (a == "-metadata") metadata = Next();
            else if (a == "-type") types = Next();
            else if (a == "-protectPdfSigned") Next(); // PDFs are not cleaned by this stand-in
            else if (a == CorpToken) corp = true;
            else if (mode == "-mailFiles" && !a.StartsWith("-")) files.Add(a);
        }
        int rc;
        try
        {
            if (mode == "-mailFiles" && files.Count > 0 && (metadata == "remove" || metadata == "template-mail"))
                rc = MailFiles(files, metadata, types.Split(',').Select(t => t.Trim().ToLowerInvariant()).ToList(), corp);
            else if (mode == "-MetaCleanID" && args.Length == 1) { Console.Write(MachineId()); rc = 0; }
            else if (mode == "-activate" && args.Length == 2) rc = Activate(args[1]);
            else if (mode == "-updateMetaClean" && args.Length >= 2 && !args[1].StartsWith("-")) rc = Update(args[1]);
            else
            {
                Say("Usage: MetaCleanMail -mailFiles \"B64\"... -metadata template-mail|remove -type pdf,mo,oo,mm,zip -protectPdfSigned true|false -outlookApp [-log FILE]"
                    + " | -MetaCleanID | -activate \"CODE\" | -updateMetaClean \"NAME VERSION\" [-log FILE]");
                rc = 2;
            }
        }
        catch (Exception e) { Say("Error :::: " + OneLine(e.Message)); rc = 1; }
        if (logFile != null) WriteLog(logFile, args);
        return rc;
    }

    static void Say(string line, bool newline = true)
    {
        if (newline) Console.WriteLine(line); else Console.Write(line);
        Log.Add(line);
    }

    static string OneLine(string s) => Regex.Replace(s ?? "", @"\s*[\r\n]+\s*", " ");

    static void WriteLog(string file, string[] args)
    {
        try
        {
            if (Path.DirectorySeparatorChar == '/') file = file.Replace('\\', '/');
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            string stamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            File.AppendAllLines(file, new[] { stamp + " MetaCleanMail " + string.Join(" ", args) }
                .Concat(Log.Select(l => stamp + " " + l)), new UTF8Encoding(false));
        }
        catch (Exception e) { Console.Error.WriteLine("Log not written: " + e.Message); }
    }

    // key=value lines split at the first '=', keys trimmed of spaces, '#' and '//' lines skipped:
    // the add-in's own reading rules (ConfigMetaClean.getConfigProperties).
    static List<KeyValuePair<string, string>> ReadProps(string file)
    {
        var list = new List<KeyValuePair<string, string>>();
        foreach (string line in File.ReadAllLines(file))
        {
            int eq = line.IndexOf('=');
            string key = eq < 0 ? "" : line.Substring(0, eq).Trim(' ');
            if (key.Length > 0 && !key.StartsWith("#") && !key.StartsWith("//"))
                list.Add(new KeyValuePair<string, string>(key, line.Substring(eq + 1).Trim(' ')));
        }
        return list;
    }

    static string KeyFile => Path.Combine(Root, "activation", "activation.key");

    // As the add-in decides it (ThisAddIn.MetaCleanVersion): a missing activation.key, or a line
    // holding activationCode=trial in any case, means a trial copy.
    static bool IsTrial() => !File.Exists(KeyFile)
        || File.ReadAllLines(KeyFile).Any(l => l.ToLowerInvariant().Contains("activationcode=trial"));

    // ---------------------------------------------------------------- -mailFiles
    static readonly string[] Word = { ".docx", ".docm", ".dotx", ".dotm" };
    static readonly string[] Excel = { ".xlsx", ".xlsm", ".xltx", ".xltm" };
    static readonly string[] Slides = { ".pptx", ".pptm", ".potx", ".potm", ".ppsx", ".ppsm" };
    static readonly string[] OldOffice = { ".doc", ".dot", ".xls", ".xlt", ".xlsb", ".ppt", ".pot", ".vsd", ".rtf" };

    static string TypeOf(string ext) =>
        Word.Contains(ext) || Excel.Contains(ext) || Slides.Contains(ext) || OldOffice.Contains(ext) ? "mo"
        : ext == ".pdf" ? "pdf" : ext == ".odt" || ext == ".ods" || ext == ".odp" ? "oo"
        : ext == ".zip" || ext == ".7z" ? "zip" : "mm";

    static int MailFiles(List<string> b64s, string metadata, List<string> types, bool corp)
    {
        if (metadata == "template-mail" && IsTrial())
        {
            Say("Warning -Trial version- : the metadata template is only available in the licensed version; no file was cleaned");
            return 1;
        }
        string[] dlp = { };
        if (corp && File.Exists(KeyFile))
            dlp = ReadProps(KeyFile).Where(p => p.Key.Equals("dlpTagLabels", StringComparison.OrdinalIgnoreCase))
                .SelectMany(p => p.Value.Split(',')).Select(t => t.Trim()).Where(t => t.Length > 0).ToArray();
        int rc = 0;
        foreach (string b64 in b64s)
        {
            string name = b64, result;
            try
            {
                name = OneLine(Encoding.UTF8.GetString(Convert.FromBase64String(b64)));
                result = "Successful" + CleanFile(name, metadata, types, dlp);
            }
            catch (Exception e) { result = "Error :::: " + OneLine(e.Message); rc = 1; }
            Say("Updating metadata file: " + name + " :::: " + result);
        }
        return rc;
    }

    // Cleans one file of the temp folder in place; returns the marker that follows "Successful".
    static string CleanFile(string name, string metadata, List<string> types, string[] dlp)
    {
        if (name.Length == 0 || Path.GetFileName(name) != name || name.IndexOfAny(new[] { '/', '\\' }) >= 0)
            throw new ArgumentException("not a plain file name in the temp folder");
        string ext = Path.GetExtension(name).ToLowerInvariant(), type = TypeOf(ext);
        if (!types.Contains(type))
            throw new NotSupportedException("file type '" + type + "' is not selected in -type");
        if (!Word.Contains(ext) && !Excel.Contains(ext) && !Slides.Contains(ext))
            throw new NotSupportedException("this stand-in of the core cleaning program only cleans Office Open XML documents (Word, Excel, PowerPoint), not " + ext + " files");
        var template = metadata == "template-mail" ? ReadProps(Path.Combine(Root, "office_metadata.properties")) : null;
        string path = Path.Combine(Path.GetTempPath(), name);
        var ms = new MemoryStream();
        using (var fs = File.OpenRead(path)) fs.CopyTo(ms);
        var head = ms.GetBuffer();
        if (ms.Length < 4 || head[0] != 'P' || head[1] != 'K' || head[2] != 3 || head[3] != 4)
            throw new InvalidDataException("the file is damaged: it is not a ZIP package (Office Open XML)");
        string marker;
        // Worked on in memory and written back only when all went well: a damaged file stays as it was.
        using (OpenXmlPackage pkg = Word.Contains(ext) ? WordprocessingDocument.Open(ms, true)
            : Excel.Contains(ext) ? (OpenXmlPackage)SpreadsheetDocument.Open(ms, true) : PresentationDocument.Open(ms, true))
        {
            if (TextParts(pkg).FirstOrDefault() == null)
                throw new InvalidDataException("the file is damaged: the package has no main document part");
            marker = Inspect(pkg, dlp);
            if (template == null) RemoveAll(pkg); else ApplyTemplate(pkg, template);
        }
        File.WriteAllBytes(path, ms.ToArray());
        return marker;
    }

    // Main part first (null when the package has none), then the parts holding visible text.
    static IEnumerable<OpenXmlPart> TextParts(OpenXmlPackage pkg)
    {
        if (pkg is WordprocessingDocument w && w.MainDocumentPart is MainDocumentPart m)
            return new OpenXmlPart[] { m, m.FootnotesPart, m.EndnotesPart }.Concat(m.HeaderParts).Concat(m.FooterParts);
        if (pkg is SpreadsheetDocument s && s.WorkbookPart is WorkbookPart wb)
            return new OpenXmlPart[] { wb, wb.SharedStringTablePart }.Concat(wb.WorksheetParts);
        if (pkg is PresentationDocument p && p.PresentationPart is PresentationPart pp)
            return new OpenXmlPart[] { pp }.Concat(pp.SlideParts);
        return new OpenXmlPart[0];
    }

    static readonly HashSet<string> RevisionTags = new HashSet<string> { "ins", "del", "moveFrom", "moveTo", "rPrChange",
        "pPrChange", "sectPrChange", "tblPrChange", "tblGridChange", "trPrChange", "tcPrChange", "numberingChange",
        "cellIns", "cellDel", "cellMerge", "tblPrExChange" };
    const string WordNs = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

    // Tracked changes / comments / DLP labels; the marker the add-in's Loading window looks for.
    static string Inspect(OpenXmlPackage pkg, string[] dlp)
    {
        var roots = TextParts(pkg).Where(p => p != null).Select(p => p.RootElement).Where(r => r != null).ToList();
        if (dlp.Length > 0)
        {
            // Visible text: w:t / a:t / x:t runs joined per paragraph (w:p, a:p) or string item (si, is).
            string text = string.Join("\n", roots.SelectMany(r => r.Descendants())
                .Where(e => e.LocalName == "p" || e.LocalName == "si" || e.LocalName == "is")
                .Select(p => string.Concat(p.Descendants().Where(t => t.LocalName == "t").Select(t => t.InnerText))));
            if (dlp.Any(l => text.IndexOf(l, StringComparison.OrdinalIgnoreCase) >= 0)) return "DlpWarning";
        }
        bool changes = false, comments = false;
        if (pkg is WordprocessingDocument w)
        {
            changes = roots.Any(r => r.Descendants().Any(e => e.NamespaceUri == WordNs && RevisionTags.Contains(e.LocalName)));
            comments = w.MainDocumentPart?.WordprocessingCommentsPart?.Comments?.HasChildren == true;
        }
        else if (pkg is SpreadsheetDocument s && s.WorkbookPart is WorkbookPart wb)
        {
            changes = wb.WorkbookRevisionHeaderPart?.Headers?.HasChildren == true;
            comments = wb.WorksheetParts.Any(p => p.WorksheetCommentsPart?.Comments?.CommentList?.HasChildren == true
                || p.WorksheetThreadedCommentsParts.Any());
        }
        else if (pkg is PresentationDocument p && p.PresentationPart != null)
            comments = p.PresentationPart.SlideParts.Any(sp => sp.SlideCommentsPart?.CommentList?.HasChildren == true
                || sp.GetPartsOfType<PowerPointCommentPart>().Any());
        return changes && comments ? "ControlCambiosComentariosActivo" : changes ? "ControlCambios" : comments ? "ControlComentarios" : "";
    }

    static void RemoveAll(OpenXmlPackage pkg)
    {
        var c = pkg.PackageProperties;
        c.Title = c.Subject = c.Creator = c.Keywords = c.Description = c.LastModifiedBy = c.Revision = c.Category = null;
        c.Identifier = c.ContentType = c.ContentStatus = c.Language = c.Version = null;
        c.Created = c.Modified = c.LastPrinted = null;
        // Extended (docProps/app.xml: Company, Manager, Template, TotalTime, Application...) and custom
        // (docProps/custom.xml) properties: the whole parts go.
        pkg.DeleteParts(pkg.GetPartsOfType<ExtendedFilePropertiesPart>().ToList());
        pkg.DeleteParts(pkg.GetPartsOfType<CustomFilePropertiesPart>().ToList());
    }

    // office_metadata.properties keys -> OOXML. Core properties (docProps/core.xml):
    static readonly Dictionary<string, Action<IPackageProperties, string>> CoreKeys = new Dictionary<string, Action<IPackageProperties, string>>
    {
        ["title"] = (c, v) => c.Title = v, ["subject"] = (c, v) => c.Subject = v, ["author"] = (c, v) => c.Creator = v,
        ["keywords"] = (c, v) => c.Keywords = v, ["category"] = (c, v) => c.Category = v,
        ["comments"] = (c, v) => c.Description = v, ["status"] = (c, v) => c.ContentStatus = v,
        ["lastModifiedBy"] = (c, v) => c.LastModifiedBy = v, ["contentType"] = (c, v) => c.ContentType = v,
        ["revisionNumber"] = (c, v) => c.Revision = v, ["creationDate"] = (c, v) => c.Created = Date(v),
        ["modificationDate"] = (c, v) => c.Modified = Date(v), ["lastPrintedDate"] = (c, v) => c.LastPrinted = Date(v),
    };
    // Extended properties (docProps/app.xml); editionTotalTime is in minutes, as app.xml TotalTime.
    static readonly Dictionary<string, Func<OpenXmlLeafTextElement>> ExtKeys = new Dictionary<string, Func<OpenXmlLeafTextElement>>
    {
        ["company"] = () => new Ext.Company(), ["manager"] = () => new Ext.Manager(), ["template"] = () => new Ext.Template(),
        ["application"] = () => new Ext.Application(), ["editionTotalTime"] = () => new Ext.TotalTime(),
    };
    // Ignored for OOXML (no counterpart): creator and producer (PDF Creator/Producer entries),
    // lastPrintedBy (OpenOffice only), and the settings keys below. Any other key is a custom property.
    static readonly string[] Settings = { "creator", "producer", "lastPrintedBy", "MetaCleanPower", "removeAllMetadata",
        "excluded-Domains", "keyWordsAlert", "debugMode", "metadataTemplateDashBoardSHA256" };

    static DateTime? Date(string v) => string.IsNullOrEmpty(v) ? (DateTime?)null
        : DateTime.TryParseExact(v, "dd/MM/yyyy, HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var d) ? d
        : throw new FormatException("invalid date '" + v + "' in office_metadata.properties (expected dd/MM/yyyy, HH:mm:ss)");

    // Writes the template's keys; an empty value removes the property, keys not in the file are left alone.
    static void ApplyTemplate(OpenXmlPackage pkg, List<KeyValuePair<string, string>> template)
    {
        foreach (var kv in template)
        {
            string key = kv.Key, v = kv.Value;
            if (CoreKeys.TryGetValue(key, out var setCore)) setCore(pkg.PackageProperties, v.Length == 0 ? null : v);
            else if (ExtKeys.TryGetValue(key, out var make))
            {
                var part = pkg.GetPartsOfType<ExtendedFilePropertiesPart>().FirstOrDefault();
                if (part == null && v.Length == 0) continue;
                part = part ?? pkg.AddNewPart<ExtendedFilePropertiesPart>();
                var props = part.Properties ?? (part.Properties = new Ext.Properties());
                var el = make();
                foreach (var old in props.ChildElements.Where(e => e.LocalName == el.LocalName).ToList()) old.Remove();
                if (v.Length > 0) { el.Text = v; props.AppendChild(el); }
            }
            else if (!Settings.Contains(key) && !key.StartsWith("fileType-")) SetCustom(pkg, Regex.Replace(key, @"\\(.)", "$1"), v);
        }
    }

    static void SetCustom(OpenXmlPackage pkg, string name, string v)
    {
        var part = pkg.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault();
        if (part == null && v.Length == 0) return;
        part = part ?? pkg.AddNewPart<CustomFilePropertiesPart>();
        var props = part.Properties ?? (part.Properties = new Cust.Properties());
        var all = props.Elements<Cust.CustomDocumentProperty>().ToList();
        foreach (var p in all.Where(p => p.Name?.Value == name)) p.Remove();
        if (v.Length == 0) return;
        int pid = Math.Max(1, all.Select(p => p.PropertyId?.Value ?? 0).DefaultIfEmpty(0).Max()) + 1;
        props.AppendChild(new Cust.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(v))
        { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = pid, Name = name });
    }

    // ---------------------------------------------------------------- -MetaCleanID / -activate
    static string MachineId()
    {
        string src = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
        if (src.Length == 0) src = Environment.MachineName;
        byte[] h;
        using (var sha = SHA256.Create()) h = sha.ComputeHash(Encoding.UTF8.GetBytes("MetaCleanMail|" + src));
        string hex = BitConverter.ToString(h, 0, 8).Replace("-", "");
        return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 4, 4)));
    }

    static int Activate(string code)
    {
        // Activation needs the vendor's licence server: this stand-in always refuses. The code is
        // echoed only when it cannot make the add-in read the output as a success.
        string shown = code.IndexOf("success", StringComparison.OrdinalIgnoreCase) >= 0 ? "(withheld)" : code;
        Say("Activation refused: the licence server rejected code " + shown + " for this machine (ID " + MachineId()
            + "); no licence server is reachable from this stand-in");
        return 1;
    }

    // ---------------------------------------------------------------- -updateMetaClean
    static int[] Ver(string s)
    {
        s = s.Trim();
        s = s.StartsWith("v.", StringComparison.OrdinalIgnoreCase) ? s.Substring(2) : s.StartsWith("v", StringComparison.OrdinalIgnoreCase) ? s.Substring(1) : s;
        if (!Regex.IsMatch(s, @"^\d+(\.\d+)*$")) throw new FormatException("not a version number: '" + s + "'");
        return s.Split('.').Select(int.Parse).ToArray();
    }

    static int Update(string nameVersion)
    {
        string file = Path.Combine(Root, "metacleanForOutlookVersion.txt");
        if (!File.Exists(file)) { Say("Error: the update server's version file is missing: " + file); return 1; }
        string words = nameVersion.Trim(), latestText = File.ReadAllText(file).Trim();
        int[] mine = Ver(words.Substring(words.LastIndexOf(' ') + 1)), latest = Ver(latestText);
        int cmp = 0;
        for (int i = 0; i < Math.Max(mine.Length, latest.Length) && cmp == 0; i++)
            cmp = (i < latest.Length ? latest[i] : 0).CompareTo(i < mine.Length ? mine[i] : 0);
        if (cmp <= 0) { Say("NoHayNuevaVersion", false); return 0; }
        // The update server's package: the files of the new version in <root>/update/, copied over <root>.
        string package = Path.Combine(Root, "update");
        if (Directory.Exists(package))
        {
            foreach (string from in Directory.GetFiles(package, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Root, from.Substring(package.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(from, to, true);
            }
            Say("actualizacionRealizada", false);
            return 0;
        }
        Say("Version " + latestText + " is available, but the update package cannot be fetched here (no update server in this stand-in)");
        return 1;
    }
}
