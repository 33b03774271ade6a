/*
 * xUnit tests that drive the wizard from its first page through the Wizard helper. They enter
 * input, pump messages until a page or state is reached, then check the chosen account, labels,
 * buttons, standard error and the EnableFTU receiver value. They cover email discovery with one or
 * several accounts, adding a store URL, local input checks, client failures, the http warning,
 * error-code messages and the wait time-out.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConfigurationWizard.Resource;
using Xunit;

namespace ConfigurationWizard.Tests
{
    public class AccountTests
    {
        [Fact]
        public void EmailWithOneAccountTrustsItAndFinishes()
        {
            // Set to 1 first, so the 0 read at the end proves that finishing cleared it.
            Wizard.SetReceiverValue("EnableFTU", 1);
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                // Captured before the flow starts; on the last page the same button is relabelled
                // Finish and is clicked to close.
                Button done = Wizard.Find<Button>(wizard, "Cancelbutton");
                Wizard.Add(wizard, "someone@example.com");
                // A single discovered account reaches Finish with no account choice and becomes
                // selectedAccount.
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                Assert.Equal("acc-one", wizard.selectedAccount.id);
                Assert.False(wizard.IsDisposed);
                Assert.Equal(FTUResource.FinishMessage, Wizard.Find<Label>(wizard, "FinishMessage").Text);
                Assert.Equal(FTUResource.Finish, done.Text);
                Assert.False(Wizard.Find<Button>(wizard, "NextButton").Visible);

                // The click must write exactly the clients-notified line to standard error and
                // dispose the form.
                Assert.Equal(Wizard.ClientsNotified, Wizard.StandardError(done.PerformClick));
                Assert.True(wizard.IsDisposed);
                Assert.Equal(0, Wizard.ReceiverValue("EnableFTU"));
            }
        }

        [Fact]
        public void OnlyWholeAccountEntriesAreDiscovered()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Wizard.Add(wizard, "someone@partial.example");
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
                // Per the test's name, entries that are not whole id:name:description entries must
                // be dropped, which leaves only part-one.
                Assert.Equal(new[] { "part-one" }, wizard.discoveredAccounts.Select(account => account.id));
            }
        }

        [Fact]
        public void SeveralAccountsAreListedAndTheChosenOneFinishes()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Button next = Wizard.Find<Button>(wizard, "NextButton");
                Wizard.Add(wizard, "someone@example.org");
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.AccountInfo));
                ComboBox accounts = Wizard.Find<ComboBox>(wizard, "accountComboBox");
                // Names appear in discovery order, which AccountList relies on when it maps the
                // selected index back to an account.
                Assert.Equal(new object[] { "Sales Store", "Developer Store" }, accounts.Items.Cast<object>());

                // Pressing Next with nothing chosen must show the selection error and stay on
                // AccountInfo.
                next.PerformClick();
                Assert.Equal(FTUResource.AccountSelectionError, Wizard.Find<Label>(wizard.PageChain.GetCurrentPage(), "messageLabel").Text);
                Assert.Equal(WizardPageType.AccountInfo, Wizard.CurrentPage(wizard));

                // Index 1 is the second entry, Developer Store, whose id is org-dev.
                accounts.SelectedIndex = 1;
                next.PerformClick();
                Assert.Equal(WizardPageType.Finish, Wizard.CurrentPage(wizard));
                Assert.Equal("org-dev", wizard.selectedAccount.id);
            }
        }

        [Fact]
        public void StoreUrlIsAddedAndTheWizardCloses()
        {
            Wizard.SetReceiverValue("EnableFTU", 1);
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                string errors = Wizard.StandardError(() =>
                {
                    Wizard.Add(wizard, "https://store.example.net/Obrotro/Stores/Main");
                    // Adding a store URL closes the wizard without showing Finish, so the page is
                    // still Start afterwards.
                    Assert.True(Wizard.PumpUntil(() => wizard.IsDisposed));
                });
                Assert.Equal(Wizard.ClientsNotified, errors);
                Assert.Equal(WizardPageType.Start, Wizard.CurrentPage(wizard));
                Assert.Equal(0, Wizard.ReceiverValue("EnableFTU"));
            }
        }

        /// <summary>
        /// Each case fails a different local check: text that is blank after trimming, an email
        /// domain without a dot, and a scheme other than http or https.
        /// </summary>
        [Theory]
        [InlineData("  ", "InValidInput")]
        [InlineData("someone@example", "InvalidEmail")]
        [InlineData("ftp://store.example.net/Obrotro/Stores/Main", "InValidInputUrl")]
        public void InputIsCheckedBeforeTheClientIsAsked(string input, string message)
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Wizard.Add(wizard, input);
                // Messages are looked up by resource name so that InlineData can pass them. Next
                // stays enabled because the wait starts only after the checks pass.
                Assert.Equal(FTUResource.ResourceManager.GetString(message), Wizard.Find<Label>(wizard, "messageLabel").Text);
                Assert.True(Wizard.Find<Button>(wizard, "NextButton").Enabled);
            }
        }

        [Theory]
        [InlineData("someone@unknown.example", "EmaildiscoveryFailure")]
        [InlineData("https://unknown.example/Obrotro/Stores", "UnreachableURL")]
        public void ClientFailureIsShownAndAddWorksAgain(string input, string message)
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                Button next = Wizard.Find<Button>(wizard, "NextButton");
                Wizard.Add(wizard, input);
                // Next is disabled while the client's answer is awaited, and enabled again once
                // the failure arrives.
                Assert.False(next.Enabled);
                Assert.True(Wizard.PumpUntil(() => next.Enabled));
                Assert.Equal(FTUResource.ResourceManager.GetString(message), Wizard.Find<Label>(wizard, "messageLabel").Text);

                // The same wizard must still accept a good input after a failure.
                Wizard.Add(wizard, "someone@example.com");
                Assert.True(Wizard.PumpUntil(() => Wizard.CurrentPage(wizard) == WizardPageType.Finish));
            }
        }

        [Fact]
        public void OnlyPlainHttpShowsTheWarning()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                TextBox input = Wizard.Find<TextBox>(wizard, "inputTextBox");
                Label warning = Wizard.Find<Label>(wizard, "warningLabel");
                // Setting Text raises TextChanged, so visibility can be checked without typing.
                input.Text = "http://store.example.net/Obrotro/Stores/Main";
                Assert.True(warning.Visible);
                Assert.Equal(FTUResource.FirstPage_Warning_Text, warning.Text);
                input.Text = "https://store.example.net/Obrotro/Stores/Main";
                Assert.False(warning.Visible);
            }
        }

        [Fact]
        public void ErrorCodesShowTheirMessages()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                BasePage first = wizard.PageChain.GetCurrentPage();
                Label message = Wizard.Find<Label>(first, "messageLabel");
                first.updateProgress((int)ErrorStatus.STOREALREADYEXISTS);
                Assert.Equal(FTUResource.StoreExists, message.Text);
                // A raw integer rather than an enum member exercises the cast in updateProgress;
                // 29 is expected to map to AUTHSERVERERROR.
                first.updateProgress(29);
                Assert.Equal(FTUResource.AuthServerError, message.Text);
                first.updateProgress((int)ErrorStatus.MISSINGSERVERCERTIFICATE);
                Assert.Equal(FTUResource.MissingServerCertificate, message.Text);
                // A status with no message of its own falls back to UnknownError.
                first.updateProgress((int)ErrorStatus.AUTHCANCELLEDBYUSER);
                Assert.Equal(FTUResource.UnknownError, message.Text);
            }
        }

        [Fact]
        public void WaitTimesOutWithAFailure()
        {
            using (ConfiggurationWizBase wizard = Wizard.Open())
            {
                // Reads the private waittimer by reflection and shortens its interval to 100 ms,
                // so the wait times out while pumping.
                Timer waittimer = (Timer)typeof(ConfiggurationWizBase).GetField("waittimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
                waittimer.Interval = 100;
                wizard.Enablewait(true);
                Assert.True(Wizard.PumpUntil(() => Wizard.Find<Button>(wizard, "NextButton").Enabled));
                // A time-out is reported to the page as a failure with no known code, which shows
                // UnknownError.
                Assert.Equal(FTUResource.UnknownError, Wizard.Find<Label>(wizard, "messageLabel").Text);
            }
        }
    }
}
