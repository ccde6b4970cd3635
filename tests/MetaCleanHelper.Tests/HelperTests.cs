/*
 * Runs MetaCleanHelper.exe as a separate mono process on files built with the Open XML SDK, then
 * reopens them to check the result. Word documents should come back with revisions accepted,
 * comments removed and tracking off. Workbooks only yield a count of pending changes and stay
 * byte-identical. A file that fails a check or is not a Word document is reported on its own line
 * without stopping the rest, and Dispose removes every created path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;
using S = DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

// Each test runs $METACLEAN_ROOT/resources/extra/MetaCleanHelper.exe under mono, on files it puts
// straight in the temp folder (the helper resolves its base64 names there).
public class HelperTests : IDisposable
{
    const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
    const string X = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    /// <summary>
    /// Every path from NewFile, whether or not a file was written there.
    /// </summary>
    readonly List<string> files = new List<string>();

    string NewFile(string ext)
    {
        var path = Path.Combine(Path.GetTempPath(), "mch-" + Guid.NewGuid().ToString("N") + ext);
        files.Add(path);
        return path;
    }

    public void Dispose()
    {
        // The read-only attribute is cleared first so the read-only test file can be deleted.
        foreach (var f in files.Where(File.Exists)) { File.SetAttributes(f, FileAttributes.Normal); File.Delete(f); }
    }

    static string Run(params string[] paths)
    {
        // Fails at once if the install root is not set.
        var root = Environment.GetEnvironmentVariable("METACLEAN_ROOT") ?? throw new InvalidOperationException("METACLEAN_ROOT is not set");
        // Only the file name is passed, as base64 of its UTF-8 bytes with a space before each, so
        // a.docx becomes " YS5kb2N4"; no paths give no arguments.
        var args = string.Concat(paths.Select(p => " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Path.GetFileName(p)))));
        var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(root, "resources", "extra", "MetaCleanHelper.exe")}\"{args}") { UseShellExecute = false, RedirectStandardOutput = true };
        using (var p = Process.Start(psi))
        {
            // Reading all the output before WaitForExit keeps a full pipe from blocking the
            // helper.
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Each processed file prints one line: its name, then Successful or Error with a code.
    /// </summary>
    static string Line(string path, string result) => $"Updating metadata file: {Path.GetFileName(path)} :::: {result}";

    string NewWordDocument(bool withSettings = true, bool withComments = true)
    {
        var path = NewFile(".docx");
        using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
        {
            var main = doc.AddMainDocumentPart();
            // The body holds an insertion, a deletion, a commented range, a deleted paragraph
            // mark, a formatting change and a move, and the helper must resolve each of them.
            main.Document = new Document($@"<w:document xmlns:w='{W}'><w:body>
<w:p><w:r><w:t xml:space='preserve'>Kept </w:t></w:r><w:ins w:id='1' w:author='A'><w:r><w:t>Added</w:t></w:r></w:ins><w:del w:id='2' w:author='A'><w:r><w:delText>Removed</w:delText></w:r></w:del>
<w:commentRangeStart w:id='0'/><w:r><w:t xml:space='preserve'> noted</w:t></w:r><w:commentRangeEnd w:id='0'/><w:r><w:commentReference w:id='0'/></w:r></w:p>
<w:p><w:pPr><w:rPr><w:del w:id='3' w:author='A'/></w:rPr></w:pPr><w:r><w:t>Joined</w:t></w:r></w:p>
<w:p><w:r><w:rPr><w:b/><w:rPrChange w:id='4' w:author='A'><w:rPr/></w:rPrChange></w:rPr><w:t>Next</w:t></w:r></w:p>
<w:p><w:moveFromRangeStart w:id='5' w:name='m'/><w:moveFrom w:id='6' w:author='A'><w:r><w:t>Gone</w:t></w:r></w:moveFrom><w:moveFromRangeEnd w:id='5'/>
<w:moveToRangeStart w:id='7' w:name='m'/><w:moveTo w:id='8' w:author='A'><w:r><w:t>Moved</w:t></w:r></w:moveTo><w:moveToRangeEnd w:id='7'/></w:p>
</w:body></w:document>");
            // The header gets its own insertion and deletion, since revisions there live in a
            // separate part.
            main.AddNewPart<HeaderPart>().Header = new Header($"<w:hdr xmlns:w='{W}'><w:p><w:ins w:id='9' w:author='A'><w:r><w:t>HeadIn</w:t></w:r></w:ins><w:del w:id='10' w:author='A'><w:r><w:delText>HeadOut</w:delText></w:r></w:del></w:p></w:hdr>");
            // The optional parts let the theory check that the helper copes when settings or
            // comments are absent.
            if (withSettings) main.AddNewPart<DocumentSettingsPart>().Settings = new Settings();
            if (withComments) main.AddNewPart<WordprocessingCommentsPart>().Comments = new Comments(new Comment(new Paragraph(new Run(new Text("note")))) { Id = "0", Author = "A" });
        }
        return path;
    }

    [Fact]
    public void NoArgument_PrintsBanner()
    {
        // Without arguments the helper prints only its banner.
        Assert.Equal("MetaClean Web Service Tool v.1.0.0", Run().Trim());
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, true)] // no settings part
    [InlineData(true, false)] // no comments part
    public void WordDocument_AcceptsRevisionsAndDropsComments(bool withSettings, bool withComments)
    {
        var path = NewWordDocument(withSettings, withComments);
        Assert.Equal(Line(path, "Successful"), Run(path).Trim());
        using (var doc = WordprocessingDocument.Open(path, false))
        {
            var main = doc.MainDocumentPart;
            // Accepting drops Removed and keeps Added in the first paragraph. The deleted mark
            // merges Joined and Next into one paragraph. Gone goes and Moved stays, so three
            // paragraphs remain.
            Assert.Equal(new[] { "Kept Added noted", "JoinedNext", "Moved" }, main.Document.Body.Elements<Paragraph>().Select(p => p.InnerText));
            Assert.Equal("HeadIn", main.HeaderParts.Single().Header.InnerText);
            var xml = main.Document.OuterXml + main.HeaderParts.Single().Header.OuterXml;
            // "Change" catches rPrChange and any other property-change record.
            foreach (var tag in new[] { "<w:ins", "<w:del", "<w:move", "Change" }) Assert.DoesNotContain(tag, xml);
            if (withComments) Assert.DoesNotContain("<w:comment", xml);
            if (withComments) Assert.Empty(main.WordprocessingCommentsPart.Comments.Elements<Comment>());
            // TrackRevisions must be present with Val false, so tracking stays off.
            if (withSettings) Assert.False(main.DocumentSettingsPart.Settings.GetFirstChild<TrackRevisions>().Val.Value);
        }
    }

    [Theory]
    [InlineData(false, "0")]
    [InlineData(true, "2")] // rcc 1-5, 1 and 3 reviewed, 5 in an rcft
    public void Workbook_PrintsPendingChangeCount(bool withRevisions, string expected)
    {
        var path = NewFile(".xlsx");
        using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
        {
            var wb = doc.AddWorkbookPart();
            wb.Workbook = new S.Workbook(new S.Sheets());
            if (withRevisions)
            {
                var header = wb.AddNewPart<WorkbookRevisionHeaderPart>();
                var log = header.AddNewPart<WorkbookRevisionLogPart>();
                header.Headers = new S.Headers($@"<headers xmlns='{X}' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships' guid='{{00000000-0000-0000-0000-000000000001}}'>
<header guid='{{00000000-0000-0000-0000-000000000002}}' dateTime='2024-01-01T00:00:00' maxSheetId='2' userName='A' r:id='{header.GetIdOfPart(log)}'>
<sheetIdMap count='1'><sheetId val='1'/></sheetIdMap><reviewedList count='2'><reviewed rId='1'/><reviewed rId='3'/></reviewedList></header></headers>");
                // Revisions 2 and 4 are neither reviewed nor named in the rcft, which gives the
                // count of 2; without revision parts the count is 0.
                log.Revisions = new S.Revisions($"<revisions xmlns='{X}'>{string.Concat(Enumerable.Range(1, 5).Select(i => $"<rcc rId='{i}' sId='1'/>"))}<rcft rId='5' sheetId='1'/></revisions>");
            }
        }
        var before = File.ReadAllBytes(path);
        Assert.Equal(expected, Run(path).Trim());
        // Counting must not modify the workbook at all.
        Assert.Equal(before, File.ReadAllBytes(path));
    }

    // A file held open with FileShare.None is not tested: Mono does not enforce share modes
    // across processes, so the helper opens such a file anyway.
    [Theory]
    [InlineData("missing", "ficheroNoExiste")]
    [InlineData("readonly", "PermisosEscritura")]
    [InlineData("protected", "ficheroProtegido")]
    public void FailedCheck_PrintsItsCode_AndTheNextFileIsStillDone(string kind, string code)
    {
        // missing uses a path never written, readonly uses a valid document with the attribute
        // set, and protected overwrites the path with the bytes below.
        var bad = kind == "readonly" ? NewWordDocument() : NewFile(".docx");
        if (kind == "readonly") File.SetAttributes(bad, FileAttributes.ReadOnly);
        if (kind == "protected")
        {
            // 2048 zero bytes with an eight-byte header at the start and the UTF-16 text
            // EncryptedPackage at offset 1200.
            var bytes = new byte[2048];
            new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }.CopyTo(bytes, 0);
            Encoding.Unicode.GetBytes("EncryptedPackage").CopyTo(bytes, 1200);
            File.WriteAllBytes(bad, bytes);
        }
        var good = NewWordDocument();
        // The bad file's error line must come before Successful for the good one, and trimming
        // each line also drops any \r.
        Assert.Equal(new[] { Line(bad, "Error :::: " + code), Line(good, "Successful") }, Run(bad, good).Trim().Split('\n').Select(l => l.Trim()));
    }

    [Theory]
    [InlineData(".pptx")]
    [InlineData(".docx")] // plain text
    public void NonWordFile_IsReportedAndLeftAlone(string ext)
    {
        var path = NewFile(ext);
        // The docx case is plain text rather than a zip package, and the other is a valid
        // presentation, so both must be refused.
        if (ext == ".docx") File.WriteAllText(path, "plain text, not a package");
        else using (var doc = PresentationDocument.Create(path, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
                doc.AddPresentationPart().Presentation = new P.Presentation();
        var before = File.ReadAllBytes(path);
        // Only the prefix is fixed, whatever code follows it.
        Assert.StartsWith(Line(path, "Error :::: "), Run(path));
        // A refused file must be left unchanged, byte for byte.
        Assert.Equal(before, File.ReadAllBytes(path));
    }
}
