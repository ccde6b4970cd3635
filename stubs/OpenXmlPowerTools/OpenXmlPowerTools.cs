// Stand-in for OpenXmlPowerTools (WmlDocument, OpenXmlPowerToolsDocument, RevisionAccepter), which is
// not served by the package source: only what MetaCleanHelper calls, written on DocumentFormat.OpenXml.
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlPowerTools
{
    public class OpenXmlPowerToolsDocument
    {
        public byte[] DocumentByteArray { get; protected set; }
        public OpenXmlPowerToolsDocument(byte[] bytes) { DocumentByteArray = bytes; }
        public void SaveAs(string fileName) => File.WriteAllBytes(fileName, DocumentByteArray);
    }

    public class WmlDocument : OpenXmlPowerToolsDocument
    {
        // Opening checks that the file is a word-processing package, as the real class does.
        public WmlDocument(string fileName) : this(File.ReadAllBytes(fileName)) { }
        public WmlDocument(byte[] bytes) : base(bytes)
        {
            using (var doc = WordprocessingDocument.Open(new MemoryStream(bytes), false))
                if (doc.MainDocumentPart?.Document == null) throw new InvalidDataException("Not a Word document");
        }
    }

    public static class RevisionAccepter
    {
        public static WmlDocument AcceptRevisions(WmlDocument document)
        {
            var ms = new MemoryStream();
            ms.Write(document.DocumentByteArray, 0, document.DocumentByteArray.Length);
            ms.Position = 0;
            using (var doc = WordprocessingDocument.Open(ms, true))
            {
                var main = doc.MainDocumentPart;
                var roots = new OpenXmlPartRootElement[] { main.Document, main.FootnotesPart?.Footnotes, main.EndnotesPart?.Endnotes }
                    .Concat(main.HeaderParts.Select(p => p.Header)).Concat(main.FooterParts.Select(p => p.Footer));
                foreach (var root in roots.Where(r => r != null))
                {
                    Accept(root);
                    root.Save();
                }
            }
            return new WmlDocument(ms.ToArray());
        }

        static void Accept(OpenXmlElement root)
        {
            // A deleted paragraph mark joins the paragraph's content to the next paragraph when that
            // one is a sibling; otherwise only the mark's flag goes. Deleted rows go with their flag.
            foreach (var mark in root.Descendants<ParagraphMarkRunProperties>().SelectMany(r => r.Elements().Where(e => e is Deleted || e is MoveFrom)).ToList())
            {
                var p = mark.Ancestors<Paragraph>().First();
                mark.Remove();
                if (!(p.NextSibling() is Paragraph next)) continue;
                foreach (var e in p.ChildElements.Where(e => !(e is ParagraphProperties)).Reverse().ToList())
                {
                    e.Remove();
                    if (next.ParagraphProperties == null) next.PrependChild(e); else next.InsertAfter(e, next.ParagraphProperties);
                }
                p.Remove();
            }
            foreach (var row in root.Descendants<TableRowProperties>().Where(t => t.Elements<Deleted>().Any()).Select(t => t.Parent).ToList())
                row.Remove();
            // Content that goes with the revision.
            foreach (var e in root.Descendants().Where(e => e is DeletedRun || e is MoveFromRun || e is Deleted || e is MoveFrom
                || e is RunPropertiesChange || e is ParagraphPropertiesChange || e is SectionPropertiesChange || e is TablePropertiesChange
                || e is TableRowPropertiesChange || e is TableCellPropertiesChange || e is TableGridChange || e is NumberingChange
                || e is MoveFromRangeStart || e is MoveFromRangeEnd || e is MoveToRangeStart || e is MoveToRangeEnd).ToList())
                e.Remove();
            // Content that stays, without its wrapper.
            foreach (var e in root.Descendants().Where(e => e is InsertedRun || e is MoveToRun || e is Inserted || e is MoveTo).ToList())
            {
                foreach (var c in e.ChildElements.ToList()) { c.Remove(); e.InsertBeforeSelf(c); }
                e.Remove();
            }
        }
    }
}
