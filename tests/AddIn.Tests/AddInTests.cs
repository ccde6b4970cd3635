/*
 * Runs the add-in end to end through an AddInRun, whose Driver starts it, answers its dialogs and
 * reads its fields by reflection. Each test sets up settings or registry state and starts the
 * add-in. It then scripts the windows it expects and checks the recorded dialogs, the console
 * output, the add-in's fields and the settings text from run.Settings(). Tests that need the
 * licence server pair the run with a Server started on the same root.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>The add-in's jobs, each started through the stand-in Outlook on its own copy of the install.</summary>
    public class AddInTests
    {
        /// <summary>
        /// The culture picks both the resource set that is loaded and the label of the ribbon
        /// group, so en-GB and es-ES each expect their own pair.
        /// </summary>
        [Theory]
        [InlineData("en-GB", "Resource_en", "Settings")]
        [InlineData("es-ES", "Resource_es", "Configuración")]
        public void StartupLoadsLanguageSettingsAndLicenceAndShowsTheRibbon(string culture, string texts, string group)
        {
            using (var run = new AddInRun())
            {
                // -1 starts from a registry with no key for the add-in, and the returned text is
                // the console output up to the end of startup.
                string output = run.Driver.Start(-1, culture);
                Assert.Contains("Ribbon: MetaClean > " + group + " > MetaClean for Outlook (enabled)", output);
                Assert.Equal("MetaCleanForOutlook.Lenguajes." + texts, run.Driver.Get("res_mananager"));
                Assert.Equal("True", run.Driver.Get("isPlugInOperativo"));
                Assert.Contains("MetaCleanPower=True", run.Driver.Get("plantillaConfiguracion"));
                Assert.Equal(run.Root, run.Driver.Get("rootPathAppCore"));
                Assert.Contains("Operativo: True", File.ReadAllText(run.File_("logFiles/MetaCleanForOutlook.log")));
                // A normal start must raise no message box at all.
                Assert.Empty(run.Driver.Dialogs());
            }
        }

        [Fact]
        public void ExpiredTrialWarnsAtStartupAndDisablesTheRibbon()
        {
            using (var run = new AddInRun())
            {
                // Forty days back puts the recorded trial start past the trial period, so startup
                // is expected to warn and leave the ribbon disabled.
                string output = run.Driver.Start(40);
                Assert.Contains("Trial period expired | Your trial license has expired.", run.Dialogs());
                Assert.Contains("MetaClean for Outlook (disabled)", output);
                // No settings template is loaded while the add-in is off, so the field stays null.
                Assert.Null(run.Driver.Get("plantillaConfiguracion"));
                run.Driver.ClickRibbon();
                Assert.Contains("is disabled", run.Driver.Output());
            }
        }

        [Fact]
        public void RibbonButtonOpensTheSettingsWindowLaidOutWithTheStoredSettings()
        {
            using (var run = new AddInRun(r => r.Set("office_metadata.properties", "excluded-Domains=partner.example")))
            {
                run.Driver.Start(-1);
                // Four dumps are queued, so Dialogs() holds them in this order: excluded domains,
                // title, tab control, then the update label.
                run.Driver.Script("ConfigMetaClean", "dump:textBoxExcludedDomains", "dump:textBoxTitle", "dump:tabControlPlantilla", "dump:labelComprar", "hide");
                run.Driver.ClickRibbon();
                string[] dump = run.Driver.Dialogs();
                Assert.StartsWith("textBoxExcludedDomains|{X=", dump[0]);
                // A dump reads Name|Location|Size|Text|Enabled, so this checks that the stored
                // domain reached the box and that the box is enabled.
                Assert.EndsWith("|partner.example|True", dump[0]);
                // The title box is expected to be disabled here, whereas the saving tests click
                // radioButtonCustom before editing it.
                Assert.EndsWith("|False", dump[1]);
                // A control still at {X=0,Y=0} would mean the window was never laid out.
                Assert.DoesNotContain("{X=0,Y=0}", string.Join("\n", dump));
                Assert.Contains("Update", dump[3]);
            }
        }

        [Fact]
        public void SavingTheSettingsWindowWritesTheSettingsFile()
        {
            using (var run = new AddInRun())
            {
                run.Driver.Start(-1);
                // Steps run in order on the window's thread, so the custom option is chosen before
                // its fields are set, and the save click comes last before hide.
                run.Driver.Script("ConfigMetaClean", "click:radioButtonCustom", "set:textBoxTitle=Quarterly report", "check:checkBoxRemoveModDate=False",
                    "set:textBoxExcludedDomains=partner.example, other.example", "check:checkBoxZIP=False", "click:labelSaveConfig", "hide");
                run.Driver.ClickRibbon();
                Assert.Contains("The configuration has been saved successfully.", run.Dialogs());
                string settings = run.Settings();
                Assert.Contains("title=Quarterly report", settings);
                Assert.Contains("removeAllMetadata=False", settings);
                // With checkBoxRemoveModDate unchecked, creationDate is expected to be empty,
                // while modificationDate gets a two-digit/two-digit/four-digit date and a time.
                Assert.Contains("creationDate=\n", settings);
                Assert.Matches(@"modificationDate=\d\d/\d\d/\d{4}, \d\d:\d\d:\d\d", settings);
                Assert.Contains("excluded-Domains=partner.example, other.example", settings);
                Assert.Contains("fileType-ZIP=False", settings);
                // The saved values must also reach the template held in memory, not only the file.
                Assert.Contains("title=Quarterly report", run.Driver.Get("plantillaConfiguracion"));
                // Restart gives a fresh Driver over the same files, which shows that the title
                // survives into a new session.
                Driver next = run.Restart();
                next.Start(-1);
                next.Script("ConfigMetaClean", "dump:textBoxTitle", "hide");
                next.ClickRibbon();
                // Single() requires exactly one dump, and the trailing True shows the title box is
                // enabled once a custom template has been saved.
                Assert.EndsWith("|Quarterly report|True", next.Dialogs().Single());
            }
        }

        /// <summary>
        /// The three cases are a domain with a scheme, a domain without a dot, and an '=' inside a
        /// value of the key=value settings file; each is refused with its own message.
        /// </summary>
        [Theory]
        [InlineData("set:textBoxExcludedDomains=http://partner.example", "The domain 'http://partner.example' is not valid")]
        [InlineData("set:textBoxExcludedDomains=partner", "The domain 'partner' is not valid")]
        [InlineData("set:textBoxCompany=A=B", "The field Company contains the character '='")]
        public void SavingRefusesBadDomainsAndEqualSigns(string step, string refusal)
        {
            using (var run = new AddInRun())
            {
                // The file text is taken before anything runs, because a refused save must leave
                // it exactly equal.
                string before = run.Settings();
                run.Driver.Start(-1);
                run.Driver.Script("ConfigMetaClean", "click:radioButtonCustom", step, "click:labelSaveConfig", "hide");
                run.Driver.ClickRibbon();
                Assert.Contains(refusal, run.Dialogs());
                Assert.Equal(before, run.Settings());
            }
        }

        [Fact]
        public void CorporateClientIsRefusedByTheLicenceServerAndCannotSaveWithoutTemplateRights()
        {
            using (var run = new AddInRun())
            using (var dashboard = new Server(run.Root))
            {
                // The second argument withholds template rights from the corporate licence, and
                // the later save refusal depends on that.
                run.Corporate(dashboard, "canModifyTemplate=False");
                string before = run.Settings();
                run.Driver.Start(-1);
                // The licence server refuses the registration at startup, yet isLicenciaCorp is
                // still expected to be True.
                Assert.Contains("The number of licenses purchased has been exceeded.", run.Dialogs());
                Assert.Equal("True", run.Driver.Get("isLicenciaCorp"));
                run.Driver.Script("ConfigMetaClean", "set:textBoxTitle=Mine", "click:labelSaveConfig", "hide");
                run.Driver.ClickRibbon();
                Assert.Contains("Administrator privileges are needed", run.Dialogs());
                Assert.Equal(before, run.Settings());
                // Reading Log stops the dashboard process, so it comes last.
                Assert.Contains("licence registration refused", dashboard.Log);
            }
        }

        [Fact]
        public void SettingsFileRoundTripsThroughSetAndGetCustomProperties()
        {
            using (var run = new AddInRun())
            {
                run.Driver.Start(-1);
                // Each pair must come back in the same order and unchanged: a value holding '='
                // keeps it, because only the first '=' splits key from value, and the escaped
                // space in the key Project\ Code survives writing and reading.
                Assert.Equal("title=Q3\nkeyWordsAlert=a=b\nProject\\ Code=X 1\nMetaCleanPower=True", run.Driver.RoundTrip("title=Q3", "keyWordsAlert=a=b", "Project\\ Code=X 1", "MetaCleanPower=True"));
            }
        }
    }
}
