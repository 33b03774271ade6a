/*
 * Checks how the configuration wizard starts: its title, first page, buttons and check box under
 * each start argument; whether a storefront policy in the registry ends the start before any
 * window opens; how the "do not show" choice is kept in the Receiver key; and the single click
 * that brings the wizard to the front. Tests that write policy keys remove the whole policy tree
 * in a finally block, so a failed assertion leaves no policy behind for the next test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfigurationWizard.Resource;
using Microsoft.Win32;
using Xunit;

namespace ConfigurationWizard.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The entry class is looked up by name so that its non-public static methods, Main and
        /// IsStorefrontPolicyAvailable, can be called through reflection.
        /// </summary>
        private static readonly Type Program = typeof(ConfiggurationWizBase).Assembly.GetType("ConfigurationWizard.Program");

        [Fact]
        public void OpensOnTheFirstPage()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Assert.Equal(FTUResource.tittle, wizard.Text);
                Assert.IsType<FirstPage>(wizard.PageChain.GetCurrentPage());
                Assert.True(wizard.PageChain.GetCurrentPage().Visible);
                Assert.Equal(FTUResource.AddButtonText, Wizard.Find<Button>(wizard, "NextButton").Text);
                Assert.Equal(FTUResource.CancelButtonText, Wizard.Find<Button>(wizard, "Cancelbutton").Text);
                Assert.True(Wizard.Find<CheckBox>(wizard, "donotShowCheckbox").Visible);
            }
        }

        [Fact]
        public void StartedBySspUsesTheAddAccountTexts()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open("StartedBySSP"))
            {
                Label finishMessage = Wizard.Find<Label>(wizard, "FinishMessage");
                Assert.Equal(FTUResource.Add_Account, wizard.Text);
                Wizard.Add(wizard, "someone@example.com");
                // Pressing Add moves the page chain on asynchronously, so the message loop is
                // pumped until Finish is current before its text is read.
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                Assert.Equal(FTUResource.FinisMessageForAddAccount, finishMessage.Text);
            }
        }

        [Fact]
        public void HideCheckboxHidesTheBox()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open("HideCheckbox"))
            {
                Assert.False(Wizard.Find<CheckBox>(wizard, "donotShowCheckbox").Visible);
            }
        }

        [Fact]
        public void StorefrontPolicyEndsTheStartWithoutAWindow()
        {
            // The policy path holds this process's session id, so it is the key the program reads
            // for the current session.
            string policy = string.Format(@"SOFTWARE\Policies\Obrotro\{0}\User\Receiver", SessionId());
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(policy))
            {
                key.SetValue("Storefronts", "https://store.example.net/Obrotro/Stores/Main");
            }
            try
            {
                MethodInfo main = Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                // Main runs on its own thread with no arguments, so a hang fails the ten-second
                // Join instead of stalling the test run.
                Thread start = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
                start.Start();
                Assert.True(start.Join(10000));
                Assert.Empty(Application.OpenForms);
                Assert.Contains("ShowAddAccWindow returns false", ReadLog());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Policies\Obrotro");
            }
        }

        [Fact]
        public void OnlyNonEmptyPolicyValuesCount()
        {
            MethodInfo policyAvailable = Program.GetMethod("IsStorefrontPolicyAvailable", BindingFlags.NonPublic | BindingFlags.Static);
            string policy = string.Format(@"SOFTWARE\Policies\Obrotro\{0}\User\Receiver", SessionId());
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(policy))
                {
                    // An empty string counts as no policy, so the check below must return false.
                    key.SetValue("Storefronts", "");
                }
                Assert.False((bool)policyAvailable.Invoke(null, null));

                // "Software" and "SOFTWARE" name the same key because registry names ignore case,
                // so the finally block removes this key too.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Policies\Obrotro\Receiver\Sites"))
                {
                    key.SetValue("store9", "https://store.example.net/Obrotro/Stores/Main");
                }
                Assert.True((bool)policyAvailable.Invoke(null, null));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Policies\Obrotro");
            }
        }

        [Fact]
        public void DoNotShowAgainIsStoredAndHidesTheBoxAtTheNextStart()
        {
            // Deleting the value first keeps an earlier run that left it set from affecting this
            // test.
            Wizard.SetReceiverValue("HideAddAccountOnRestart", null);
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                CheckBox box = Wizard.Find<CheckBox>(wizard, "donotShowCheckbox");
                box.Checked = true;
                Assert.Equal(1, Wizard.ReceiverValue("HideAddAccountOnRestart"));
                using (ConfiggurationWizBase next = Wizard.Open())
                {
                    Assert.False(Wizard.Find<CheckBox>(next, "donotShowCheckbox").Visible);
                }
                box.Checked = false;
                Assert.Null(Wizard.ReceiverValue("HideAddAccountOnRestart"));
            }
        }

        [Fact]
        public void FrontClicksTheCentreOfTheWizardOnce()
        {
            ClickCounter clicks = new ClickCounter();
            Application.AddMessageFilter(clicks);
            try
            {
                using (ConfiggurationWizBase wizard = Wizard.Open())
                {
                    Assert.True(Wizard.PumpUntil(() => clicks.Count > 0));
                    // The result is ignored. This wait only gives a second click one second to
                    // arrive, and the count check after it proves that none did.
                    Wizard.PumpUntil(() => clicks.Count > 1, 1000);
                    Assert.Equal(1, clicks.Count);
                    // The centre is the location plus half the size. For example, a wizard at
                    // (100, 50) sized 400 by 300 gives (300, 200).
                    Assert.Equal(new Point(wizard.Location.X + wizard.Width / 2, wizard.Location.Y + wizard.Height / 2), Cursor.Position);
                }
            }
            finally
            {
                Application.RemoveMessageFilter(clicks);
            }
        }

        private class ClickCounter : IMessageFilter
        {
            private const int WM_LBUTTONDOWN = 0x0201;
            public int Count;

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_LBUTTONDOWN)
                {
                    Count++;
                }
                // Returning false lets the click be dispatched as usual, so the filter only
                // counts.
                return false;
            }
        }

        /// <summary>The session of this process, as the Windows API stand-in reports it.</summary>
        private static string SessionId()
        {
            string stat = File.ReadAllText("/proc/self/stat");
            // Parsing starts after the last ')' because the process name in parentheses may
            // contain spaces. The fourth field from there (state, parent, group, session) is the
            // session id.
            return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[3];
        }

        private static string ReadLog()
        {
            // The log is named after the running program, with ".exe" replaced by ".txt". For
            // example, "runner.exe" becomes "runner.txt" in the temp folder.
            string log = Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName).Replace(".exe", ".txt");
            // ReadWrite sharing allows the log to be read while the program still holds it open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
