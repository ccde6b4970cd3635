/*
 * Command-line tool that takes a web service address followed by file names, plain or
 * base64-encoded UTF-8, and resolves each one against the temp directory. Each resolved path is
 * checked in turn: it must exist, lack the read-only attribute, open exclusively, and not look
 * encrypted. Files that pass are then cleaned. Names whose extension starts with ".xl" get a count
 * of unresolved revision-log cell changes printed. Every other file goes through the Word path:
 * tracked revisions are accepted, comments are removed and tracking is turned off. Upload posts a
 * file to urlWebService and overwrites it with the response, while the presentation helper strips
 * comments per author.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using OpenXmlPowerTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Permissions;
using System.Text;
using System.Threading.Tasks;

namespace SendFileWebService
{
    /// <summary>
    /// Every member is static, and the only shared state is urlWebService, which Main assigns
    /// before any per-file work.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Assigned from args[0] in Main and read only by Upload, so Upload must not run before
        /// Main sets it.
        /// </summary>
        static string urlWebService = "";

        /// <summary>
        /// Looks only at the read-only attribute. Main calls it after File.Exists has passed, so
        /// the path is known to exist.
        /// </summary>
        private static bool IsFileReadOnly(string FileName)
        {
            FileInfo f = new FileInfo(FileName);
            if (f.IsReadOnly)
                return true;
            return false;
        }
        /// <summary>
        /// Heuristic test for a protected Office file based on its leading bytes, returning true
        /// only for compound-file headers that match one of the checks below.
        /// </summary>
        public static bool IsPassworded(string file)
        {
            // The whole file is loaded into memory even though at most the first 2000 bytes are
            // examined.
            byte[] bytes = File.ReadAllBytes(file);
            // Windows-1252 maps each byte to one character, so the zip signature 0x50 0x4B reads
            // as "PK" and the compound-file signature 0xD0 0xCF reads as "ÐÏ".
            string header = Encoding.GetEncoding(1252).GetString(bytes.Take(2).ToArray());
            if (header == "PK")
            {
                // Zip-based OOXML packages are treated as unprotected without further checks.
                return false;
            }
            else if (header == "ÐÏ")
            {
                // Offsets 524, 532 and 523 are tested in that order. A file of 524 bytes or fewer
                // makes the [0] index throw, and Main's per-file catch reports that exception.
                if (bytes.Skip(512 + 12).Take(1).ToArray()[0] == 0x2F)
                {
                    return true;
                }
                if (bytes.Skip(512 + 20).Take(1).ToArray()[0] == 0x2F)
                {
                    return true;
                }
                if (bytes.Skip(512 + 11).Take(1).ToArray()[0] == 0x13)
                {
                    return true;
                }
                // Files between 525 and 1999 bytes that matched none of the byte checks are
                // reported as unprotected without running the text search.
                if (bytes.Length < 2000)
                {
                    return false;
                }
                // Don't think 2000 is critical
                if (Encoding.GetEncoding(1252).GetString(bytes.Take(2000).ToArray()).Replace("\0", " ").Contains("E n c r y p t e d P a c k a g e"))
                {
                    // The searched name is stored as UTF-16, so each letter is followed by a zero
                    // byte. Replacing "\0" with a space turns bytes like 'E',0,'n',0 into "E n ",
                    // which matches the spaced literal.
                    return true;
                }
                return false;
            }
            else
            {
                // Any header other than zip or compound file counts as unprotected.
                return false;
            }
        }
        /// <summary>
        /// Returns true when the file cannot be opened for exclusive read/write. Only IOException
        /// is caught, so an UnauthorizedAccessException passes through to the caller.
        /// </summary>
        public static bool IsFileLocked(string fileName)
        {
            FileStream stream = null;

            FileInfo file = new FileInfo(fileName);
            try
            {
                // FileShare.None fails if any other handle is open on the file, which is what
                // marks it as locked.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                // The file is unavailable because it is:
                // Still being written to or being processed by another thread, or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The probe handle is closed in every case, so the later processing steps can
                // reopen the file.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Cheap rejections run first. For example, "report.docx" has length 11, which is not a
        /// multiple of 4, so it is rejected.
        /// </summary>
        public static bool IsBase64(string base64String)
        {
            if (string.IsNullOrEmpty(base64String) || 0 != base64String.Length % 4
                || base64String.Contains(" ")
                || base64String.Contains("\t")
                || base64String.Contains("\r")
                || base64String.Contains("\n"))
                return false;

            try
            {
                // The decode only validates the input and its result is discarded. A name like
                // "test.pdf" has length 8 but contains '.', so the decode throws and the method
                // returns false.
                Convert.FromBase64String(base64String);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// The decoded bytes are read as UTF-8, so callers must encode file names as UTF-8 before
        /// applying base64.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
        /// <summary>
        /// Returns "correcto" on success, the status code text on an HTTP error, or "Upload failed"
        /// with the exception message. On an HTTP error the file is left untouched.
        /// </summary>
        public static async Task<string> Upload(string fileIn)
        {
            try
            {
                using (var fileContent = new StreamContent(File.Open(fileIn, FileMode.Open, FileAccess.Read)))
                using (var client = new HttpClient())
                using (var formData = new MultipartFormDataContent())
                {
                    // These fixed form fields accompany every upload, whatever the file type.
                    formData.Add(new StringContent("Corporate"), "licenseType");
                    formData.Add(new StringContent("force"), "forcePdfProcess");
                    formData.Add(new StringContent("force"), "forceWordProcess");
                    formData.Add(new StringContent("MetaCleanForOutlook v.3.0.0 (from Windows Desktop)"), "appName");
                    formData.Add(new StringContent("mo,oo,pdf,mm,zip"), "enabledFileTypes");
                    // The multipart file part carries only the file name, not the temp directory
                    // path.
                    formData.Add(fileContent, "file", Path.GetFileName(fileIn));

                    // Blocks on .Result instead of awaiting, so the method waits synchronously for
                    // the response headers.
                    var response = client.PostAsync(urlWebService, formData).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        return $"Response Error Code: {response.StatusCode}";
                    }
                    // The response body overwrites the uploaded file in place, using
                    // FileMode.Create, so the original is replaced only after a success status.
                    // The upload's read stream is closed first, or the file cannot be opened.
                    fileContent.Dispose();
                    using (Stream contentStream = await response.Content.ReadAsStreamAsync(), // get the actual content stream
                            stream = new FileStream(fileIn, FileMode.Create, FileAccess.Write, FileShare.None)) // creating a file stream 
                    {
                        await contentStream.CopyToAsync(stream); // copy the contentstream to the file stream
                        // This is the same success token that DeleteCommentsWordDocuments returns
                        // and that Main compares against.
                        return "correcto";
                    }
                }

            }
            catch (Exception ex)
            {
                return $"Upload failed {ex.Message}";
            }
        }
        /// <summary>
        /// Opens the document for editing, disables revision tracking and removes comments together
        /// with their anchors in the body. An empty author removes every comment. Returns
        /// "correcto" on success or the exception message on failure.
        /// </summary>
        public static string DeleteCommentsWordDocuments(string fileName, string author = "")
        {


            try
            {
                using (WordprocessingDocument doc = WordprocessingDocument.Open(fileName, true))
                {
                    TrackRevisions trackRevisions = new TrackRevisions { Val = false };
                    // The null check covers DocumentSettingsPart too, so a document without a
                    // settings part skips this step instead of failing.
                    if (doc.MainDocumentPart.DocumentSettingsPart?.Settings != null)
                    {
                        doc.MainDocumentPart!.DocumentSettingsPart!.Settings.Append(trackRevisions);
                    }
                    // The ! operator only silences the compiler, so a document without comments
                    // still reaches the null check below.
                    WordprocessingCommentsPart commentPart = doc.MainDocumentPart!.WordprocessingCommentsPart!;
                    if (commentPart == null)
                    {
                        doc.MainDocumentPart.Document.Save();
                        // A document with no comments part still counts as a success.
                        return "correcto"; //el fichero no tiene comentarios
                    }

                    // ToList takes a snapshot so the removals below do not change the sequence
                    // being enumerated.
                    IEnumerable<DocumentFormat.OpenXml.Wordprocessing.Comment> comments = commentPart.Comments.Elements<DocumentFormat.OpenXml.Wordprocessing.Comment>().ToList();

                    if (!string.IsNullOrEmpty(author))
                    {
                        // Only comments whose Author exactly equals the argument are kept.
                        comments = comments.Where(e => (string)e.Author == author).ToList();
                    }

                    // The Ids are captured before removal so the range markers and references in
                    // the body can be matched afterwards.
                    var commentIds = comments.Select(r => r.Id!.Value!).ToList();

                    // Remove all selected comments from the comments part.
                    foreach (var c in comments)
                    {
                        c.Remove();
                    }
                    commentPart.Comments.Save();
                    var wordDocument = doc.MainDocumentPart.Document;

                    // Range starts, range ends and references are each matched by Id, collected
                    // with ToList, and then removed. Markers belonging to comments by other
                    // authors stay in place.
                    var crs = wordDocument.Descendants<CommentRangeStart>().Where(c => commentIds.Contains(c.Id!.Value!)).ToList();
                    // Remove all comment ranges
                    foreach (var c in crs)
                    {
                        c.Remove();
                    }

                    var cre = wordDocument.Descendants<CommentRangeEnd>().Where(c => commentIds.Contains(c.Id!.Value!)).ToList();
                    foreach (var c in cre)
                    {
                        c.Remove();
                    }

                    var crf = wordDocument.Descendants<CommentReference>().Where(c => commentIds.Contains(c.Id!.Value!)).ToList();
                    // Remove all comment references
                    foreach (var c in crf)
                    {
                        c.Remove();
                    }

                    wordDocument.Save();
                }
                return "correcto";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Counts cell-change revisions (rcc) in the workbook revision logs, excluding ids listed
        /// as reviewed or also used by rcft entries, and returns that count as a string. It returns
        /// "0" when there is no revision header part, or the exception message on failure.
        /// </summary>
        public static string HayCambiosPendientesAceptarEnExcel(string fileName)
        {
            try
            {
                var rccIds = new List<string>();
                // The document is opened read-only, so this method never modifies the workbook.
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, false))
                {
                    if (document.WorkbookPart.WorkbookRevisionHeaderPart != null)
                    {
                        var reviewedIds = new List<string>();
                        document.WorkbookPart.WorkbookRevisionHeaderPart.Headers.Descendants()
                        .Where(el => el.LocalName == "reviewed")
                        .ToList()
                        .ForEach(el => reviewedIds.Add(el.GetAttribute("rId", "").Value));

                        var rpart = document.WorkbookPart.WorkbookRevisionHeaderPart.WorkbookRevisionLogParts;

                        var rcftIds = new List<string>();
                        foreach (var item in rpart)
                        {
                            item.Revisions.Descendants()
                            .Where(el => el.LocalName == "rcc")
                            .ToList()
                            .ForEach(el => rccIds.Add(el.GetAttribute("rId", "").Value));

                            item.Revisions.Descendants()
                                .Where(el => el.LocalName == "rcft")
                                .ToList()
                                .ForEach(el => rcftIds.Add(el.GetAttribute("rId", "").Value));
                        }

                        // List.Remove drops only the first occurrence of an id. For example, rcc
                        // [1,2,3,3] with reviewed [3] and rcft [2] leaves [1,3], giving "2".
                        reviewedIds.ForEach(id => rccIds.Remove(id));
                        rcftIds.ForEach(id => rccIds.Remove(id));
                    }
                }
                return $"{rccIds.Count}";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Removes each matching author's comments from every slide, deletes slide comment parts
        /// left empty, and removes the author entry itself. There is no try block, so a
        /// presentation without a comment authors part throws to the caller.
        /// </summary>
        public static void DeleteCommentsByAuthorInPresentation(string fileName, string author)
        {

            using (var document = PresentationDocument.Open(fileName, true))
            {
                // ToList takes a snapshot so removing authors from the list later does not disturb
                // this loop.
                IEnumerable<CommentAuthor> authors = document!.PresentationPart!.CommentAuthorsPart!.CommentAuthorList!.Elements<CommentAuthor>().ToList();

                if (!string.IsNullOrEmpty(author))
                {
                    // Author names are matched with Equals, which is exact and case-sensitive.
                    authors = authors.Where(e => e.Name.Value.Equals(author)).ToList();
                }
                foreach (var presentationCommentAuthor in authors)
                {
                    var authorId = presentationCommentAuthor.Id;

                    foreach (var slidePart in document.PresentationPart.SlideParts)
                    {
                        if (slidePart.SlideCommentsPart is SlideCommentsPart slideComments &&
                            slidePart.SlideCommentsPart.CommentList is not null)
                        {
                            IEnumerable<DocumentFormat.OpenXml.Presentation.Comment> commentsForRemove = slideComments.CommentList!.Elements<DocumentFormat.OpenXml.Presentation.Comment>()
                                    .Where(e => e.AuthorId! == authorId.Value);

                            // The matches are materialized before removal because RemoveChild
                            // changes the list being queried.
                            foreach (var comment in commentsForRemove.ToList())
                            {
                                slideComments.CommentList.RemoveChild(comment);
                            }

                            // A slide whose comment list becomes empty loses its comments part
                            // entirely.
                            if (slideComments.CommentList.ChildElements.Count == 0)
                            {
                                slidePart.DeletePart(slideComments);
                            }
                        }
                    }

                    // The author is removed only after every slide has been processed, and the
                    // document is saved once for each removed author.
                    document.PresentationPart.CommentAuthorsPart.CommentAuthorList.RemoveChild(presentationCommentAuthor);
                    document.Save();
                }
            }
        }
        /// <summary>
        /// Prints one result line per file and continues after per-file failures.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // With no arguments, or a first argument shorter than 8 characters, only the
                // banner is printed and the process exits with code 0.
                if (args.Length < 1 || args[0].Length < 8)
                {
                    System.Console.WriteLine("MetaClean Web Service Tool v.1.0.0");
                    Environment.Exit(0);
                }

                List<string> argsValidated = new List<string>();

                urlWebService = args[0];

                var resultado = "";
                // Path.Combine returns the second argument unchanged when it is rooted, so
                // absolute paths bypass the temp directory. For example, "a.docx" becomes
                // "<temp>/a.docx".
                for (int i = 0; i < args.Length; i++)
                {
                    if (IsBase64(args[i]))
                    {
                        argsValidated.Add(Path.Combine(Path.GetTempPath(), Base64Decode(args[i])));
                    }
                    else
                    {
                        argsValidated.Add(Path.Combine(Path.GetTempPath(), args[i]));
                    }
                }

                // Each entry, including the first, which also served as urlWebService, goes
                // through the same checks in order, and only the first failing check is recorded
                // for that file. A file that fails a check has its code printed after the checks,
                // in the same form as the other error line.
                for (int i = 0; i < argsValidated.Count; i++)
                {
                    // The result is reset on each pass so a code from the previous file is not
                    // printed again at the final check.
                    resultado = "";
                    var ext = Path.GetExtension(argsValidated[i]).ToLower();
                    try
                    {
                        // The branch order matters: the read-only and lock probes assume the file
                        // exists, and the encryption check assumes it is readable.
                        if (!File.Exists(argsValidated[i]))
                        {
                            resultado = "ficheroNoExiste";
                        }
                        else if (IsFileReadOnly(argsValidated[i]))
                        {
                            resultado = "PermisosEscritura";
                        }
                        else if (IsFileLocked(argsValidated[i]))
                        {
                            resultado = "ficheroAbierto";
                        }
                        else if (IsPassworded(argsValidated[i]))
                        {
                            resultado = "ficheroProtegido";
                        }
                        else
                        {
                            // Any extension starting with ".xl" goes to the revision counter,
                            // whose raw count or error text is printed without the "Updating
                            // metadata file" prefix.
                            if (ext.StartsWith(".xl"))
                            {
                                resultado = Program.HayCambiosPendientesAceptarEnExcel(argsValidated[i]);
                                Console.WriteLine(resultado);
                            }
                            else
                            {
                                // Revisions are accepted and saved over the same path first, so
                                // DeleteCommentsWordDocuments reopens the already accepted
                                // document.
                                WmlDocument mydoc = new WmlDocument(argsValidated[i]);
                                OpenXmlPowerToolsDocument acceptedRevs = RevisionAccepter.AcceptRevisions(mydoc);
                                acceptedRevs.SaveAs(argsValidated[i]);

                                resultado = Program.DeleteCommentsWordDocuments(argsValidated[i]);
                                if (resultado.Equals("correcto"))
                                {
                                    Console.WriteLine($"Updating metadata file: {Path.GetFileName(argsValidated[i])} :::: Successful");
                                }
                                else
                                {
                                    Console.WriteLine($"Updating metadata file: {Path.GetFileName(argsValidated[i])} :::: Error :::: {resultado}");
                                }

                            }


                        }
                        // Only the four check codes are printed here, because the Excel and Word
                        // branches have already written their own line.
                        if (resultado is "ficheroNoExiste" or "PermisosEscritura" or "ficheroAbierto" or "ficheroProtegido") Console.WriteLine($"Updating metadata file: {Path.GetFileName(argsValidated[i])} :::: Error :::: {resultado}");
                    }
                    catch (Exception ex)
                    {
                        // Any exception raised by the checks or the Word path, for example from
                        // IsPassworded on a short file, is reported for that file only, and the
                        // loop moves on to the next one.
                        Console.WriteLine($"Updating metadata file: {Path.GetFileName(argsValidated[i])} :::: Error :::: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the per-file loop, such as those raised while mapping
                // arguments, end the run with a single "Error:" line.
                Console.WriteLine("Error: " + ex.Message);
            }
        }
    }
}
