/*
 * Drives an ORICopyUtility form through its named controls and checks the log file, log pane,
 * status strip and buttons. xUnit builds a new instance per test, so each test runs in its own
 * empty temporary folder. Pump processes queued window messages until a condition holds, and the
 * asserts follow it. The last test reads only manifest resource names.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UCR_to_IBR.Tests
{
    public class ORICopyUtilityTests
    {
        private const string LogFile = "NWPSORICopyUtility Log.txt";

        public ORICopyUtilityTests()
        {
            // The form writes its log into the working folder.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // Setting the process-wide current directory makes the relative LogFile name resolve
            // inside this test's folder.
            Directory.SetCurrentDirectory(folder);
        }

        private static void Pump(Func<bool> done)
        {
            // At most 300 rounds of 10 ms, about three seconds; a condition still false afterward
            // is left for the asserts to report.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls recursively; Single throws if the name matches zero or
            // several controls, so a renamed control fails loudly.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void LoadAppendsStartOfLogAndStatusReadsReady()
        {
            // Pre-existing content checks that the form appends to the log instead of overwriting
            // it.
            File.WriteAllText(LogFile, "earlier run" + Environment.NewLine);
            using (var form = new ORICopyUtility())
            {
                form.Show();
                var status = Find<StatusStrip>(form, "statusStrip1");
                var log = Find<RichTextBox>(form, "richTextBox1");
                Pump(() => status.Items.Count > 0 && status.Items[0].Text == "Ready" && log.Text.Contains("Start of log file"));

                string[] lines = File.ReadAllLines(LogFile);
                // Exactly two lines: the earlier line kept, plus one start-of-log line added on
                // load.
                Assert.Equal(2, lines.Length);
                Assert.Equal("earlier run", lines[0]);
                Assert.StartsWith("----------- Start of log file ", lines[1]);
                Assert.Contains(lines[1], log.Text);
                Assert.StartsWith("Welcome to the WelriRix VALVIVIA Mobile ORI Copy Utility!", log.Text);
                Assert.Equal("Ready", status.Items[0].Text);
            }
        }

        [Fact]
        public void StateAbbreviationEnablesLocalBackUpAndCopyOnlyWithAServerName()
        {
            using (var form = new ORICopyUtility())
            {
                form.Show();
                var state = Find<TextBox>(form, "StateAbbr");
                var localBackUp = Find<Button>(form, "LocalBackUp");
                var copy = Find<Button>(form, "CopyButton");

                // A one-letter abbreviation already enables local back-up, while Copy still stays
                // off with no server name entered.
                state.Text = "N";
                Pump(() => localBackUp.Enabled);
                Assert.True(localBackUp.Enabled);
                Assert.False(copy.Enabled);

                Find<TextBox>(form, "ServerA").Text = "NWPSMMSTST";
                // Copy enables once ServerA has a value and the abbreviation changes again.
                state.Text = "NJ";
                Pump(() => copy.Enabled);
                Assert.True(copy.Enabled);
            }
        }

        [Fact]
        public void LocalBackUpGoesOnWhileTheLogFileIsLocked()
        {
            using (var form = new ORICopyUtility())
            {
                form.Show();
                var localBackUp = Find<Button>(form, "LocalBackUp");
                var log = Find<RichTextBox>(form, "richTextBox1");
                Find<TextBox>(form, "StateAbbr").Text = "NJ";
                Pump(() => localBackUp.Enabled);
                // FileShare.None locks the log file exclusively during the click, so local back-up
                // must proceed while the log cannot be opened.
                using (new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    localBackUp.PerformClick();
                }
                // Waits for the button to be visible and the search message to reach the pane
                // after the lock is released.
                Pump(() => localBackUp.Visible && log.Text.Contains("Searching for ORI on"));
                Assert.Contains("Local File Copy Initiated", log.Text);
                Assert.True(localBackUp.Visible);
            }
        }

        [Fact]
        public void MobileUpdatePushKeepsItsButtonsHiddenUntilTheUpdateEnds()
        {
            using (var form = new ORICopyUtility())
            {
                form.Show();
                var push = Find<Button>(form, "MobileUpdatePush");
                push.PerformClick();
                Form prompt = null;
                Pump(() => (prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Mobile Update Push Prompt")) != null);
                Assert.False(push.Visible);

                // A production update; here the script can't be extracted to its Windows path.
                prompt.Invoke(new Action(() => prompt.DialogResult = DialogResult.Yes));
                Pump(() => push.Visible);
                Assert.True(push.Visible);
            }
        }

        [Fact]
        public void ProgramCarriesThePushFleetManagementScriptForTheScriptsFolder()
        {
            // As EmbeddedResourceWork sorts the resources and ScriptLabel names them.
            char[] split = { '_', '\\', '.' };
            // Names are split on underscore, backslash and dot; one segment must equal
            // PushFleetManagement exactly, and names containing Lib are excluded, so
            // Scripts_PushFleetManagement.ps1 would match.
            Assert.Contains(typeof(ORICopyUtility).Assembly.GetManifestResourceNames(),
                res => !res.Contains("Lib") && res.Split(split, StringSplitOptions.RemoveEmptyEntries).Contains("PushFleetManagement"));
        }
    }
}
