/*
 * Tests the update and buy actions of the settings window, the wait window used while their tools
 * run, and the two periodic Dashboard tasks. Tests that use the server start a Server on the run's
 * root and point the add-in at it through run.Corporate or activation/activation.key. They then
 * check the dialogs, the settings text and the files the server received.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>Update and Buy from the settings window, and the Dashboard timers against the stand-in server.</summary>
    public class LicenceAndDashboardTests
    {
        [Fact]
        public void TheUpdateLabelReportsNoNewVersionThenInstallsANewerOneAndAsksForARestart()
        {
            using (var run = new AddInRun())
            {
                run.Driver.Start(-1);
                run.Driver.Script("ConfigMetaClean", "click:labelComprar", "hide");
                run.Driver.ClickRibbon();
                // With no newer version offered, the update says so and leaves no
                // MetaCleanMailTemp.exe behind.
                Assert.Contains("MetaClean for Outlook update | You already have the latest version of MetaClean for Outlook.", run.Dialogs());
                Assert.False(File.Exists(run.File_("MetaCleanMailTemp.exe")));

                // The version file now names 3.5.0 and update/addin holds a file for it, so the
                // next update has something to install.
                File.WriteAllText(run.File_("metacleanForOutlookVersion.txt"), "v.3.5.0");
                Directory.CreateDirectory(run.File_("update/addin"));
                File.WriteAllText(run.File_("update/addin/new-3.5.0.txt"), "3.5.0");
                // Two clicks in one visit: the first installs, and the second must report the
                // update as already installed instead of installing again.
                run.Driver.Script("ConfigMetaClean", "click:labelComprar", "click:labelComprar", "hide");
                run.Driver.ClickRibbon();
                Assert.Contains("MetaClean for Outlook update | MetaClean for Outlook has been updated successfully. Restart Outlook to use the new version.\n"
                    + "MetaClean for Outlook update | The update has already been installed. Restart Outlook to complete it.", run.Dialogs());
                // The installed file is expected to have been copied from update/addin into addin.
                Assert.Equal("3.5.0", File.ReadAllText(run.File_("addin/new-3.5.0.txt")));
                Assert.False(File.Exists(run.File_("MetaCleanMailTemp.exe")));
            }
        }

        [Fact]
        public void TheWaitWindowOfUpdateAndBuyEndsWhenTheirToolIsDoneBeforeItIsShown()
        {
            // Repeated five times because the stop can land before or after the wait window
            // appears, and both orders must end the thread.
            for (int i = 0; i < 5; i++)
            {
                var worker = new MetaCleanForOutlook.Worker("Loading MetaClean ID, please wait ...");
                var thread = new System.Threading.Thread(worker.DoWork);
                // Spinning until the thread is alive makes RequestStop arrive as early as possible
                // in DoWork.
                thread.Start();
                while (!thread.IsAlive) ;
                worker.RequestStop();
                // Join returns false after 10 seconds if DoWork never ends, which fails the test.
                Assert.True(thread.Join(10000));
            }
        }

        [Fact]
        public void TheBuyFormShowsTheMachineIdRefusesShortCodesAndTheActivationAndOpensTheShop()
        {
            string record = Path.Combine(Path.GetTempPath(), "iexplore-" + Guid.NewGuid().ToString("N"));
            // The test expects the shop address to end up in the file this variable names.
            Environment.SetEnvironmentVariable("IEXPLORE_RECORD", record);
            using (var run = new AddInRun())
            using (var dashboard = new Server(run.Root))
            {
                run.Corporate(dashboard);
                run.Driver.Start(-1);
                run.Driver.Script("ConfigMetaClean", "click:labelComprar", "hide");
                // The first code, short and padded with spaces, must fail the format check. The
                // second has the right form and reaches the server, which refuses it. Then the
                // shop is opened and labelSalir closes the window.
                run.Driver.Script("BuyForm", "dump:textBoxMetaCleanID", "set:textBoxActivationCode= abcd ", "click:labelActivate",
                    "set:textBoxActivationCode=ABCDE-12345", "click:labelActivate", "click:labelComprar", "click:labelSalir");
                run.Driver.ClickRibbon();
                // MetaCleanMail.exe -MetaCleanID prints the machine ID, which is read here to
                // compare with the box.
                var id = Process.Start(new ProcessStartInfo("mono", run.File_("MetaCleanMail.exe") + " -MetaCleanID") { UseShellExecute = false, RedirectStandardOutput = true });
                Assert.Contains("textBoxMetaCleanID|", run.Dialogs());
                // The pipes on both sides match the whole Text field of the dump line, not just
                // part of it.
                Assert.Contains("|" + id.StandardOutput.ReadToEnd() + "|", run.Dialogs());
                Assert.Contains("Activation Error | Activation code error", run.Dialogs());
                Assert.Contains("The license could not be activated: Activation refused", run.Dialogs());
                Assert.DoesNotContain("activated successfully", run.Dialogs());
                // After a refused activation the licence is still a trial.
                Assert.Contains("Trial", run.Driver.Get("versionLicencia"));
                Assert.Contains("/producto/metaclean-for-outlook/", File.ReadAllText(record));
            }
            // Deleted after the using block, once the add-in and server are gone.
            File.Delete(record);
        }

        [Fact]
        public void ADownloadedTemplateLandsInTheSettingsAndAnUnchangedOneWritesNothing()
        {
            using (var run = new AddInRun())
            using (var dashboard = new Server(run.Root))
            {
                // Points the add-in at this server, which supplies the template.
                run.Set("activation/activation.key", "dashboardUrl=" + dashboard.Url);
                run.Driver.Start(-1);
                // Runs the template download once; RunPeriodicTask returns when the worker has
                // finished.
                run.Driver.RunPeriodicTask("PeriodicTaskGetMetadataTemplate");
                string settings = run.Settings();
                Assert.Contains("title=Confidential correspondence\n", settings);
                Assert.Contains("removeAllMetadata=False\n", settings);
                // The key with a space is stored escaped as Project\ Code.
                Assert.Contains("Project\\ Code=PRJ-0042\n", settings);
                // The leading \n means this only rejects a line that starts with keywords=.
                Assert.DoesNotContain("\nkeywords=", settings);
                // The template's SHA-256 is stored as 64 lowercase hex digits, and the second run
                // below expects an unchanged template to leave the file alone.
                Assert.Matches("metadataTemplateDashBoardSHA256=[0-9a-f]{64}\n", settings);
                Assert.Contains("title=Confidential correspondence", run.Driver.Get("plantillaConfiguracion"));
                // A marker appended to the file shows whether the next run rewrote it.
                File.WriteAllText(run.File_("office_metadata.properties"), settings + "#unchanged\n");
                run.Driver.RunPeriodicTask("PeriodicTaskGetMetadataTemplate");
                Assert.EndsWith("#unchanged\n", run.Settings());
            }
        }

        /// <summary>
        /// With null, the Dashboard process accepts both older.log and the current log, so none are
        /// kept and two arrive. With the fixed refusal text, both stay and none arrive.
        /// </summary>
        [Theory]
        [InlineData(null, 0, 2)]
        [InlineData("Error: log rechazado", 2, 0)]
        public void RotatedLogsAreUploadedAndDeletedOnlyWhenTheServerTakesThem(string answer, int kept, int received)
        {
            // older.log is put in the upload folder before start, so there are two files to send.
            using (var run = new AddInRun(r => File.WriteAllText(r.File_("MetaCleanSendLogFiles/older.log"), "older")))
            using (var server = new Server(run.Root, answer))
            {
                run.Set("activation/activation.key", "dashboardUrl=" + server.Url);
                run.Driver.Start(-1);
                run.Driver.RunPeriodicTask("PeriodicTaskUploadLogMetadata");
                Assert.Equal(kept, Directory.GetFiles(run.File_("MetaCleanSendLogFiles")).Length);
                // The fixed-text server writes no files, so its missing logs folder counts as
                // zero.
                string[] logs = Directory.Exists(Path.Combine(server.Data, "logs")) ? Directory.GetFiles(Path.Combine(server.Data, "logs")) : new string[0];
                Assert.Equal(received, logs.Length);
                // The uploaded current log carries the startup line "Operativo: True".
                if (received > 0) Assert.Contains("Operativo: True", File.ReadAllText(logs.Single(f => f.EndsWith("_MetaCleanForOutlook.log"))));
            }
        }
    }
}
