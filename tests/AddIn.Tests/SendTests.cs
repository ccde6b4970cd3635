/*
 * Sends mail through OutlookHost with the add-in cleaning on send, then checks what arrived via
 * run.Delivered and the numbered outbox folders, the console text and the dialogs. Documents are
 * built with AddInRun helpers and read back by AddInRun.Properties as author, title, company, text
 * and comment count. Queued answers decide each prompt, and a No or Cancel answer is expected to
 * stop the mail.
 */
using System;
using System.IO;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>Mail sent through the stand-in Outlook with the add-in cleaning it on ItemSend.</summary>
    public class SendTests
    {
        /// <summary>
        /// A random eight-hex-digit part keeps names from clashing with other files in the shared
        /// temp folder.
        /// </summary>
        private static string Name(string extension) { return "doc-" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension; }

        [Fact]
        public void AttachmentsArriveCleanedAndAFileTheCoreCannotCleanIsReported()
        {
            using (var run = new AddInRun())
            {
                string docx = AddInRun.Docx(Name(".docx"), "Quarterly figures");
                string png = Path.Combine(Path.GetDirectoryName(docx), Name(".png"));
                // These few bytes make a file that cannot be cleaned, so it is expected to arrive
                // unchanged and be reported.
                File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
                string xlsx = AddInRun.Xlsx(docx, Name(".xlsx"));
                string copy = AddInRun.Docx("old-" + Path.GetFileName(docx), "Last year"); // its name ends with the other's
                run.Driver.Start(-1);
                // Answers the first message box of this send with Yes.
                run.Driver.Answer("Yes");
                run.Driver.Send("someone@other.example", "see attached", copy, docx, xlsx, png);
                // The workbook's author and title both come back empty, joined as ";".
                Assert.Equal(";", AddInRun.XlsxAuthorAndTitle(run.Delivered(Path.GetFileName(xlsx))));
                Assert.Contains("Delivered to", run.Driver.Output());
                // Empty author, title and company and a comment count of 0 show the document was
                // cleaned while its text stayed.
                Assert.Equal("author=;title=;company=;text=Quarterly figures;comments=0", AddInRun.Properties(run.Delivered(Path.GetFileName(docx))));
                // The copy keeps its own text, so it was not confused with the other document
                // despite the shared ending of their names.
                Assert.Equal("author=;title=;company=;text=Last year;comments=0", AddInRun.Properties(run.Delivered(Path.GetFileName(copy))));
                Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(run.Delivered(Path.GetFileName(png))));
                // The file that could not be cleaned is named in a dialog followed by the Error
                // marker.
                Assert.Contains(Path.GetFileName(png) + " :::: Error ::::", run.Dialogs());
                // No copy of the document is left in the temp folder after sending.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), Path.GetFileName(docx))));
            }
        }

        [Fact]
        public void TrackedChangesAndCommentsAreAcceptedByTheHelperOnYesAndCancelStopsTheMail()
        {
            using (var run = new AddInRun())
            {
                string docx = AddInRun.Docx(Name(".docx"), "Draft", changes: true, comments: true);
                run.Driver.Start(-1);
                // Cancel at the tracked-changes prompt must stop the whole mail.
                run.Driver.Answer("Cancel");
                run.Driver.Send("someone@other.example", "draft", docx);
                Assert.Contains("The add-in stopped the mail to someone@other.example", run.Driver.Output());
                Assert.Contains("Track Changes is on and there are comments in this document.", run.Dialogs());
                run.Driver.Answer("Yes");
                // With Yes, the changes are accepted, so the inserted word stays as plain text and
                // no w:ins element is left.
                run.Driver.Send("someone@other.example", "draft", docx);
                string delivered = run.Delivered(Path.GetFileName(docx));
                Assert.Equal("author=;title=;company=;text=Draft inserted;comments=0", AddInRun.Properties(delivered));
                Assert.DoesNotContain("w:ins ", AddInRun.DocumentXml(delivered));
            }
        }

        [Fact]
        public void TrustedRecipientsAndManualModeLeaveAttachmentsUntouched()
        {
            // Created outside both runs, so the same file goes out under each configuration.
            string docx = AddInRun.Docx(Name(".docx"), "Plan");
            using (var run = new AddInRun(r => r.Set("office_metadata.properties", "excluded-Domains=trusted.example, partner.example")))
            {
                run.Driver.Start(-1);
                // Recipients are split at ';' and domains matched regardless of case, so
                // PARTNER.example is trusted and this mail goes out untouched.
                run.Driver.Send("a@trusted.example; b@PARTNER.example", "plan", docx);
                // One untrusted recipient is enough for the attachment to be cleaned.
                run.Driver.Send("a@trusted.example; c@other.example", "plan", docx);
                // Each send lands in its own numbered outbox folder, 1 and then 2.
                Assert.Equal("author=Ann Author;title=Secret title;company=ACME;text=Plan;comments=0", AddInRun.Properties(Path.Combine(run.File_("outbox/1"), Path.GetFileName(docx))));
                Assert.StartsWith("author=;", AddInRun.Properties(Path.Combine(run.File_("outbox/2"), Path.GetFileName(docx))));
            }
            // With MetaCleanPower=False the add-in is off and the attachment keeps its metadata.
            using (var run = new AddInRun(r => r.Set("office_metadata.properties", "MetaCleanPower=False")))
            {
                run.Driver.Start(-1);
                run.Driver.Send("c@other.example", "plan", docx);
                Assert.StartsWith("author=Ann Author;", AddInRun.Properties(run.Delivered(Path.GetFileName(docx))));
            }
        }

        [Fact]
        public void AnAlertKeywordWithoutAttachmentAsksFirstUnlessItFollowsAForwardedHeader()
        {
            using (var run = new AddInRun())
            {
                run.Driver.Start(-1);
                // Answering No to the missing-attachment prompt stops the mail.
                run.Driver.Answer("No");
                // The keyword matches regardless of case, as in "Attached".
                run.Driver.Send("c@other.example", "Hello,\nplease find the report Attached.");
                Assert.Contains("no file is attached", run.Dialogs());
                Assert.Contains("The add-in stopped the mail", run.Driver.Output());
                // Here the keyword follows a From/To/Subject/Sent block, so it is treated as
                // quoted text and no second prompt appears.
                run.Driver.Send("c@other.example", "FYI\nFrom: x@a.example\nTo: y@b.example\nSubject: report\nSent: Monday\nthe attached report");
                // Only the one dialog from the first send is still expected.
                Assert.Single(run.Driver.Dialogs());
                Assert.Contains("Delivered to", run.Driver.Output());
            }
        }

        [Fact]
        public void TheCoresTrialWarningTurnsTheAddInOff()
        {
            string docx = AddInRun.Docx(Name(".docx"), "Offer");
            // A template that sets author instead of removing all metadata is expected to raise
            // the trial warning on sending.
            using (var run = new AddInRun(r => r.Set("office_metadata.properties", "removeAllMetadata=False", "author=Legal")))
            {
                run.Driver.Start(-1);
                run.Driver.Send("c@other.example", "offer", docx);
                Assert.Contains("Warning -Trial version-", run.Dialogs());
                Assert.Contains("The add-in stopped the mail", run.Driver.Output());
                // The warning switches the add-in off both in the file and in memory.
                Assert.Contains("MetaCleanPower=False", run.Settings());
                Assert.Equal("False", run.Driver.Get("isPlugInOperativo"));
                // The next send passes the file through untouched.
                run.Driver.Send("c@other.example", "offer", docx);
                Assert.StartsWith("author=Ann Author;", AddInRun.Properties(run.Delivered(Path.GetFileName(docx))));
            }
        }

        [Fact]
        public void ARefusedCorporateTrialExpiresAtTheFirstSend()
        {
            string docx = AddInRun.Docx(Name(".docx"), "Offer");
            using (var run = new AddInRun())
            using (var dashboard = new Server(run.Root))
            {
                // The registration is refused, so the first send treats the trial as expired.
                run.Corporate(dashboard);
                run.Driver.Start(-1);
                run.Driver.Send("c@other.example", "offer", docx);
                Assert.Contains("The 31-day trial period of MetaClean for Outlook has expired.", run.Dialogs());
                Assert.Contains("The add-in stopped the mail", run.Driver.Output());
                // The expiry also turns the add-in off in the settings.
                Assert.Contains("MetaCleanPower=False", run.Settings());
            }
        }
    }
}
