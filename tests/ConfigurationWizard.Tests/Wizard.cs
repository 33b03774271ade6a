using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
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
        internal const string ClientsNotified = "ConfigurationWizardPlugin stand-in: clients notified\n";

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

        /// <summary>
        /// Runs the action with standard error (where the stand-ins, and the programs that the wizard
        /// starts, write) going to a file, waits for the text awaited where one is given, and returns
        /// what was written.
        /// </summary>
        internal static string StandardError(Action action, string awaited = null)
        {
            const int O_WRONLY = 0x1, O_CREAT = 0x40, O_TRUNC = 0x200;
            string path = Path.GetTempFileName();
            int saved = dup(2);
            int file = open(path, O_WRONLY | O_CREAT | O_TRUNC, 0x180);
            dup2(file, 2);
            close(file);
            try
            {
                action();
                if (awaited != null)
                {
                    PumpUntil(() => File.ReadAllText(path).Contains(awaited));
                }
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
            }
            string written = File.ReadAllText(path);
            File.Delete(path);
            return written;
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int target);

        [DllImport("libc")]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        private static extern int close(int fd);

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
