using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ConfigurationWizard.Tests
{
    /// <summary>
    /// Opens the wizard as Program.Main does and drives it as a user and the Receiver client would,
    /// through the stand-ins of stubs/ (the plug-in answers from stores.txt).
    /// </summary>
    internal static class Wizard
    {
        internal const string ReceiverKey = @"Software\Obrotro\Receiver";

        static Wizard()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            Environment.SetEnvironmentVariable("RECEIVER_STORES", Path.Combine(here, "stores.txt"));
            Environment.SetEnvironmentVariable("PATH", here + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Receiver's own install creates this key; the wizard only opens it.
            Registry.CurrentUser.CreateSubKey(ReceiverKey).Close();
        }

        internal static ConfiggurationWizBase Open(string argument = null)
        {
            ConfiggurationWizBase wizard = new ConfiggurationWizBase();
            if (argument == "StartedBySSP")
            {
                wizard.setSSPTitle();
            }
            if (argument == "StartedByReceiver")
            {
                wizard.SetFirstTime();
            }
            if (argument == "HideCheckbox")
            {
                wizard.HideCheckBox();
            }
            // A wizard disposed without closing leaves the plug-in nothing to answer.
            wizard.Disposed += (sender, e) => Receiver.UnRegister();
            wizard.Show();
            PumpUntil(() => wizard.PageChain.Count == 5);
            return wizard;
        }

        internal static bool PumpUntil(Func<bool> done, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Types the text on the first page and presses Add.</summary>
        internal static void Add(ConfiggurationWizBase wizard, string text)
        {
            Find<TextBox>(wizard, "inputTextBox").Text = text;
            Find<Button>(wizard, "NextButton").PerformClick();
        }

        internal static void Post(ConfiggurationWizBase wizard, int message, int lParam)
        {
            NativeMethods.PostMessage(wizard.Handle, message, IntPtr.Zero, new IntPtr(lParam));
        }

        internal static WizardPageType CurrentPage(ConfiggurationWizBase wizard)
        {
            return wizard.PageChain.GetCurrentPage().pageType;
        }

        internal static object ReceiverValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ReceiverKey))
            {
                return key.GetValue(name);
            }
        }

        internal static void SetReceiverValue(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ReceiverKey, true))
            {
                if (value == null)
                {
                    key.DeleteValue(name, false);
                }
                else
                {
                    key.SetValue(name, value);
                }
            }
        }
    }
}
