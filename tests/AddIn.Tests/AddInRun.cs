using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddIn.Tests
{
    /// <summary>A copy of the built install (METACLEAN_ROOT) with the add-in started in its own AppDomain.</summary>
    public sealed class AddInRun : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "mcroot-" + Guid.NewGuid().ToString("N"));
        public Driver Driver { get; private set; }

        public AddInRun(Action<AddInRun> prepare = null)
        {
            string source = Environment.GetEnvironmentVariable("METACLEAN_ROOT");
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(dir.Replace(source, Root));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories).Where(f => !f.Contains("/outbox/") && !f.Contains("/logFiles/")))
                File.Copy(file, file.Replace(source, Root));
            foreach (Type type in new[] { typeof(Driver), typeof(OutlookHost.Host), typeof(FactAttribute) })
                File.Copy(type.Assembly.Location, Path.Combine(Root, "addin", Path.GetFileName(type.Assembly.Location)));
            prepare?.Invoke(this);
            // The add-in names the programs it starts with backslash paths, whose folder Mono does
            // not take as the place of their libraries (see README.md).
            Environment.SetEnvironmentVariable("MONO_PATH", Root);
            Driver = Restart();
        }

        /// <summary>Another start of the add-in on the same root, in a new AppDomain, as the next Outlook session.</summary>
        public Driver Restart()
        {
            if (Driver != null) Driver.Stop();
            var domain = AppDomain.CreateDomain(Root + "-" + Guid.NewGuid().ToString("N"), null, new AppDomainSetup { ApplicationBase = Path.Combine(Root, "addin") });
            return (Driver)domain.CreateInstanceAndUnwrap(typeof(Driver).Assembly.FullName, typeof(Driver).FullName);
        }

        public string File_(string relative) { return Path.Combine(Root, relative); }

        /// <summary>Replaces (or adds) key=value lines of a key=value file under the root.</summary>
        public void Set(string relative, params string[] pairs)
        {
            var lines = File.ReadAllLines(File_(relative)).ToList();
            foreach (string pair in pairs)
            {
                string key = pair.Split('=')[0] + "=";
                lines.RemoveAll(l => l.StartsWith(key));
                lines.Add(pair);
            }
            File.WriteAllLines(File_(relative), lines);
        }

        /// <summary>Every dialog the driver answered and every window dump, one a line.</summary>
        public string Dialogs() { return string.Join("\n", Driver.Dialogs()); }

        public string Settings() { return File.ReadAllText(File_("office_metadata.properties")); }

        /// <summary>Makes the licence corporate, registering with the given Dashboard server.</summary>
        public void Corporate(Server dashboard, params string[] more)
        {
            Set("activation/activation.key", new[] { "cliente=ACME", "dashboardUrl=" + dashboard.Url }.Concat(more).ToArray());
        }

        public string Delivered(string name) { return Directory.GetFiles(File_("outbox"), name, SearchOption.AllDirectories).Single(); }

        public void Dispose()
        {
            try { Driver.Stop(); } catch (Exception) { }
            // The domain stays loaded: unloading finalizes its forms, which Mono's Windows Forms cannot do.
            Directory.Delete(Root, true);
        }

        /// <summary>A .docx with author, title and company, and optionally a tracked insertion and a comment.</summary>
        public static string Docx(string name, string text, bool changes = false, bool comments = false)
        {
            string path = Path.Combine(Path.GetTempPath(), "mcsrc-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                var paragraph = new Paragraph(new Run(new Text(text)));
                if (changes) paragraph.Append(new InsertedRun(new Run(new Text(" inserted"))) { Id = "1", Author = "Ann" });
                if (comments)
                {
                    var part = main.AddNewPart<WordprocessingCommentsPart>();
                    part.Comments = new Comments(new Comment(new Paragraph(new Run(new Text("note")))) { Id = "0", Author = "Ann" });
                    paragraph.Append(new Run(new CommentReference { Id = "0" }));
                }
                main.Document = new Document(new Body(paragraph));
                doc.PackageProperties.Creator = "Ann Author";
                doc.PackageProperties.Title = "Secret title";
                var app = doc.AddExtendedFilePropertiesPart();
                app.Properties = new DocumentFormat.OpenXml.ExtendedProperties.Properties(new DocumentFormat.OpenXml.ExtendedProperties.Company("ACME"));
            }
            return path;
        }

        /// <summary>An .xlsx with author and title, beside the given file.</summary>
        public static string Xlsx(string besides, string name)
        {
            string path = Path.Combine(Path.GetDirectoryName(besides), name);
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                doc.AddWorkbookPart().Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new DocumentFormat.OpenXml.Spreadsheet.Sheets());
                doc.PackageProperties.Creator = "Ann Author";
                doc.PackageProperties.Title = "Budget";
            }
            return path;
        }

        public static string XlsxAuthorAndTitle(string path)
        {
            using (var doc = SpreadsheetDocument.Open(path, false)) return doc.PackageProperties.Creator + ";" + doc.PackageProperties.Title;
        }

        public static string DocumentXml(string path)
        {
            using (var doc = WordprocessingDocument.Open(path, false)) return doc.MainDocumentPart.Document.OuterXml;
        }

        public static string Properties(string path)
        {
            using (var doc = WordprocessingDocument.Open(path, false))
            {
                string company = doc.ExtendedFilePropertiesPart?.Properties?.Company?.Text;
                return "author=" + doc.PackageProperties.Creator + ";title=" + doc.PackageProperties.Title + ";company=" + company + ";text=" + doc.MainDocumentPart.Document.Body.InnerText + ";comments=" + (doc.MainDocumentPart.WordprocessingCommentsPart?.Comments.ChildElements.Count ?? 0);
            }
        }
    }
}
