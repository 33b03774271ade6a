/*
 * xUnit tests for how the wizard closes and how it reacts to messages from the Receiver client.
 * They cover Cancel, closing the window, close messages, texts passed by pointer, progress and
 * updater-error messages, and a pending restart. Most tests post a message and pump until a state
 * is reached; one calls the window procedure directly. A small form acts as the client's message
 * window to count cancel requests, and the restart test writes registry values and deletes them
 * afterwards.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ConfigurationWizard.Resource;
using Microsoft.Win32;
using Xunit;

namespace ConfigurationWizard.Tests
{
    public class CloseTests
    {
        /// <summary>
        /// Message numbers the tests send to the wizard's window; they must equal the numbers its
        /// window procedure handles.
        /// </summary>
        private const int CONFIGWIZ_CLOSE = 1224;
        private const int CONFIGWIZ_UNREGISTER = 1226;
        private const int CONFIGWIZ_PROGRESS = 1228;
        private const int CONFIGWIZ_RESPONSE = 1229;
        private const int CONFIGWIZ_REBOOT_REQUIRED = 1230;
        private const int CONFIGWIZ_COMPANY_NAME = 1231;
        private const int CONFIGWIZ_UPDATER_ERROR = 1232;
        private const int CONFIGWIZ_EV_COMMON_NAME = 1233;

        [Fact]
        public void CancelClosesAndTurnsFirstUseOff()
        {
            // Starts at 1 so the later 0 shows that Cancel cleared it, even during the wait
            // started by Add.
            Wizard.SetReceiverValue("EnableFTU", 1);
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Wizard.Add(wizard, "someone@example.com");
                Wizard.Find<Button>(wizard, "Cancelbutton").PerformClick();
                Assert.True(wizard.IsDisposed);
                Assert.Equal(0, Wizard.ReceiverValue("EnableFTU"));
            }
        }

        [Fact]
        public void ClosingTheWindowAsksReceiverToCancelItsAuthDialog()
        {
            Wizard.SetReceiverValue("EnableFTU", 1);
            using (ReceiverWindow receiver = new ReceiverWindow())
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                // The window must exist before Close so the wizard can find it.
                receiver.Show();
                wizard.Close();
                // The request can arrive after Close returns, so the count is polled. Exactly one
                // is expected, so a close must not send it twice.
                Assert.True(Wizard.PumpUntil(() => receiver.CancelRequests > 0));
                Assert.Equal(1, receiver.CancelRequests);
                Assert.Equal(0, Wizard.ReceiverValue("EnableFTU"));
            }
        }

        [Theory]
        [InlineData(CONFIGWIZ_CLOSE)]
        [InlineData(CONFIGWIZ_UNREGISTER)]
        public void ReceiverClosesTheWizard(int message)
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Wizard.Post(wizard, message, 0);
                // Either message alone must close and dispose the wizard.
                Assert.True(Wizard.PumpUntil(() => wizard.IsDisposed));
            }
        }

        /// <summary>
        /// The client's texts lie wherever its heap is: in a 64-bit process, above 4 GiB. The stand-in's
        /// posts cross X in 32 bits, so these go straight to the window procedure.
        /// </summary>
        [Fact]
        public void ReceiverTextsAreReadAtAnyAddress()
        {
            // Control.WndProc is protected, so it is reached by reflection to deliver each message
            // synchronously with a full 64-bit lParam.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                foreach (var posted in new[] { Tuple.Create(CONFIGWIZ_RESPONSE, "one:One Store:The only store"),
                    Tuple.Create(CONFIGWIZ_COMPANY_NAME, "Example Company"), Tuple.Create(CONFIGWIZ_EV_COMMON_NAME, "store.example.com") })
                {
                    // Unicode text in unmanaged memory, the form in which the wizard reads it from
                    // lParam.
                    IntPtr text = Marshal.StringToHGlobalUni(posted.Item2);
                    // Ensures the pointer really lies above 4 GiB; otherwise the test would pass
                    // without exercising a high address.
                    Assert.True(text.ToInt64() > uint.MaxValue);
                    wndProc.Invoke(wizard, new object[] { Message.Create(wizard.Handle, posted.Item1, IntPtr.Zero, text) });
                    // Freed right after the call, so the wizard must copy each text while it
                    // handles the message.
                    Marshal.FreeHGlobal(text);
                }
                // The response text, in id:name:description form, yields an account whose id is
                // "one".
                Assert.Equal("one", wizard.selectedAccount.id);
                Assert.Equal("Example Company", wizard.GalretiaCompanyName);
                Assert.Equal("store.example.com", wizard.CertCommonName);
            }
        }

        [Fact]
        public void ProgressMovesTheBarAndCompletesThePage()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                // Skipping AccountInfo makes Progress the next page, so the progress messages
                // reach the bar.
                wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
                wizard.NextPage();
                ProgressBar bar = Wizard.Find<ProgressBar>(wizard, "progressBar");
                // A value of 40 moves the bar but keeps the page; only 100 completes it.
                Wizard.Post(wizard, CONFIGWIZ_PROGRESS, 40);
                Assert.True(Wizard.PumpUntil(() => bar.Value == 40));
                Assert.Equal(WizardPageType.Progress, Wizard.CurrentPage(wizard));

                Wizard.Post(wizard, CONFIGWIZ_PROGRESS, 100);
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                Assert.Equal(100, bar.Value);

                // Next on the last page has no page to show, so the wizard closes.
                wizard.NextPage();
                Assert.True(wizard.IsDisposed);
            }
        }

        [Fact]
        public void UpdaterErrorOnProgressFinishesWithTheWarning()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Label finishMessage = Wizard.Find<Label>(wizard, "FinishMessage");
                wizard.PageChain.PageTobeskiped(WizardPageType.AccountInfo);
                wizard.NextPage();
                // An updater error during Progress also ends at Finish, but shows the warning text
                // instead of the normal message.
                Wizard.Post(wizard, CONFIGWIZ_UPDATER_ERROR, 1);
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                Assert.Equal(FTUResource.FinishWarningMain, finishMessage.Text);
            }
        }

        [Theory]
        [InlineData("NextButton", true)]
        [InlineData("Cancelbutton", false)]
        public void PendingRestartIsOfferedAndRestartOrPostponeCloses(string button, bool restarts)
        {
            const string runOnce = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
            const string restartAsked = "shutdown.exe stand-in: restart asked for (-r -t 00), not done\n";
            // The wizard reads this launcher path when a restart is chosen; the key is removed in
            // finally.
            using (RegistryKey dazzle = Registry.LocalMachine.CreateSubKey(@"Software\Obrotro\Dazzle"))
            {
                dazzle.SetValue("Launcher", @"C:\Program Files\Obrotro\SelfService.exe");
            }
            try
            {
                using (ConfiggurationWizBase wizard = Wizard.Open("StartedByReceiver"))
                {
                    Button next = Wizard.Find<Button>(wizard, "NextButton");
                    Button cancel = Wizard.Find<Button>(wizard, "Cancelbutton");
                    // The reboot flag must be set before the store is added, so that Finish offers
                    // Restart and Postpone.
                    Wizard.Post(wizard, CONFIGWIZ_REBOOT_REQUIRED, 1);
                    Assert.True(Wizard.PumpUntil(() => wizard.isRebootRequired));
                    Wizard.Add(wizard, "https://store.example.net/Obrotro/Stores/Main");
                    Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                    Assert.Equal(FTUResource.RestartButtonText, next.Text);
                    Assert.Equal(FTUResource.PostponeButtonText, cancel.Text);
                    Assert.Equal(FTUResource.RestartRequiredText, Wizard.Find<Label>(wizard, "warningDes").Text);

                    // Only Restart adds the restart-request line to standard error after the
                    // clients-notified line.
                    string errors = Wizard.StandardError(Wizard.Find<Button>(wizard, button).PerformClick, restarts ? restartAsked : null);
                    Assert.True(wizard.IsDisposed);
                    Assert.Equal(Wizard.ClientsNotified + (restarts ? restartAsked : ""), errors);
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(runOnce))
                    {
                        // Restart registers the launcher with -showAppPicker under RunOnce, which
                        // Windows runs at the next logon; Postpone leaves no value. The key is
                        // null if RunOnce does not exist.
                        Assert.Equal(restarts ? @"C:\Program Files\Obrotro\SelfService.exe -showAppPicker" : null, key?.GetValue("SelfService.exe"));
                    }
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Obrotro\Dazzle");
                // Passing false stops the delete from throwing when the key is absent, as it may
                // be after Postpone.
                Registry.CurrentUser.DeleteSubKeyTree(runOnce, false);
            }
        }

        /// <summary>The Receiver client's message window, as the wizard looks it up by name.</summary>
        private class ReceiverWindow : Form
        {
            /// <summary>
            /// RegisterWindowMessage returns the same number for the same name throughout the
            /// session, so this matches the id the wizard obtains for that name.
            /// </summary>
            private static readonly int CancelAuthDialogMsg = (int)NativeMethods.RegisterWindowMessage("CancelAuthDialogMsg");
            public int CancelRequests;

            public ReceiverWindow()
            {
                Text = "ReceiverMessageWindow";
            }

            /// <summary>
            /// Counts cancel requests and still passes every message to the base form, so the
            /// window behaves normally.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == CancelAuthDialogMsg)
                {
                    CancelRequests++;
                }
                base.WndProc(ref m);
            }
        }
    }
}
