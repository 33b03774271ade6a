namespace ConfigurationWizard
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using Microsoft.Win32;
    /// <summary>
    /// Program entry point class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// initalizes the trace.
        /// </summary>
        private static void initalizeTrace()
        {
            // Removes the default listener so trace output goes only to the file listener added
            // below.
            Trace.Listeners.Clear();
            string logFile = Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName);
            // For example, ConfigurationWizard.exe in the temp folder becomes
            // ConfigurationWizard.txt.
            logFile = logFile.Replace(".exe", ".txt");
            Trace.WriteLine("logFile = " + logFile);

            TextWriterTraceListener fileTracer = new TextWriterTraceListener(logFile);
            fileTracer.Name = "Logger";
            fileTracer.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.ThreadId;
            Trace.Listeners.Add(fileTracer);
            // Flushes after every write so the log survives an abrupt exit.
            Trace.AutoFlush = true;
        }

        /// <summary>
        /// Check whether installation completed or not.
        /// </summary>
        /// <returns>true, if installation completed otherwise false.</returns>
        private static bool IsInstallationFinished()
        {
            // Any exception, including a missing key or value that leaves key or the read value
            // null, makes this return true.
            bool isFinished = false;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Installer");
                if (((string)key.GetValue("IsFinished")).Equals("true"))
                {
                    isFinished = true;
                }

                key.Close();
            }
            catch (Exception exp)
            {
                Trace.WriteLine(exp, "IsInstallationFinished throws exception");
                isFinished = true;
            }

            return isFinished;
        }

        /// <summary>
        /// Decides whther add account config window should be shown or not.
        /// </summary>
        /// <returns>true, if it should be shown otherwise false.</returns>
        private static bool ShowAddAccWindow()
        {
            bool result = true;
            if (IsStorefrontPolicyAvailable())
            {
                result = false;
                Trace.WriteLine("ShowAddAccWindow: IsStorefrontPolicyAvailable() is true");
            }

            return result;
        }

        /// <summary>
        /// Returns true if the user has storefront policy present.
        /// </summary>
        /// <returns>returns true if the user has storefront policy present.</returns>
        private static bool IsStorefrontPolicyAvailable()
        {
            /*SessionId for Admin Session 0 session id ranges from 1 to 65535, so intialize with the max value 0xFFFFFFFF(uint32) to see whether we got properly or not*/
            uint sessionId = uint.MaxValue;

            // If either call fails, sessionId can keep uint.MaxValue, and the policy path below is
            // then built from 4294967295 instead of a real session number.
            if (NativeMethods.ProcessIdToSessionId(NativeMethods.GetProcessId(NativeMethods.GetCurrentProcess()), out sessionId) && (sessionId < uint.MaxValue))
            {
                Trace.WriteLine(string.Format("Current SessionId: {0}", sessionId.ToString()));
            }
            else
            {
                Trace.WriteLine("Failed to return session id!!!");
            }

            // For session 2 this gives SOFTWARE\Policies\Obrotro\2\User\Receiver under HKCU.
            string policySubKey = string.Format(@"SOFTWARE\Policies\Obrotro\{0}\User\Receiver", sessionId);
 
            using (RegistryKey storeFrontPolicyKey = Registry.CurrentUser.OpenSubKey(policySubKey))
            {
                if (storeFrontPolicyKey != null)
                {
                    /*As a part of refreshing user policies, we we will be getting keys with empty values, so we also should check for valid 'Store' string */
                    object storeInfo = storeFrontPolicyKey.GetValue("Storefronts");
                    // A key that exists but whose Storefronts value is missing or empty does not
                    // count as policy.
                    if ((storeInfo != null) && (!string.IsNullOrEmpty((string)storeInfo)))
                    {
                        Trace.WriteLine(@"IsStorefrontPolicyAvailable is set to true. Location SOFTWARE\Policies\Obrotro\{0}\User\Receiver");
                        return true;
                    }
                }
            }

            /*Looking for olders policies in case of in place upgrade scenario, we can manage without this as well, Only upgrade scenario is affected here.*/
            using (RegistryKey storeFrontPolicyKey = Registry.CurrentUser.OpenSubKey(@"Software\Policies\Obrotro\Receiver\Sites"))
            {
                if (storeFrontPolicyKey != null)
                {
                    // Only store0 through store9 are checked; the first non-empty one is enough.
                    for (int index = 0; index < 10; index++)
                    {
                        string storeValue = string.Format("store{0}", index);
                        if (!string.IsNullOrEmpty((string)storeFrontPolicyKey.GetValue(storeValue)))
                        {
                            Trace.WriteLine(@"IsStorefrontPolicyAvailable is set to true. Location HKCU\Software\Policies\Obrotro\Receiver\Sites ");
                            return true;
                        }
                    }
                }
            }

            Trace.WriteLine("IsStorefrontPolicyAvailable is set to false");
            return false;
        }

        /// <summary>
        /// Reads HKLM and returns true only when ConfigId is a string longer than 2 characters and
        /// at least one of store0 to store9 is a non-empty string value.
        /// </summary>
        private static bool IsInstallTimeStoreConfigured()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Obrotro\Dazzle\Sites"))
            {
                if (key != null)
                {
                    object configIdValue = key.GetValue("ConfigId");
                    // check for the ConfigId value.
                    if ((configIdValue != null) && (key.GetValueKind("ConfigId") == RegistryValueKind.String) && (configIdValue.ToString().Length > 2))
                    {
                        for (int index = 0; index < 10; index++)
                        {
                            object storeValue = key.GetValue(string.Format("store{0}", index));
                            // Values of any kind other than a string are skipped even when
                            // non-empty.
                            if ((storeValue != null) && (key.GetValueKind(string.Format("store{0}", index)) == RegistryValueKind.String) && (storeValue.ToString().Length > 0))
                            {
                                Trace.WriteLine("IsInstallTimeStoreConfigured is set to true");
                                return true;
                            }
                        }
                    }
                }
            }

            Trace.WriteLine("IsInstallTimeStoreConfigured is set to false");
            return false;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args">Command-line arguments; the first one selects the start mode.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            initalizeTrace();
            bool run = false;

            // Finds the mutex with the given name if its exists return a reference to it else create
            // a new mutex and assigns the reference.
            Mutex appMutex = new Mutex(true, "Local\\FTUSingleInstMutex", out run);

            // The following AppUserModelID call is used to set for the correct
            // Taskbar launch location  
            try 
            { 
                // Any failure to set the taskbar ID is ignored so the wizard still opens.
                NativeMethods.SetCurrentProcessExplicitAppUserModelID("Obrotro.Workspace.App"); 
            } 
            catch(Exception){}
            
            // run is false when another process in this session already owns the mutex; this copy
            // then exits without showing anything.
            if (run)
            {
                // this UICulture used to check the locals and if its zh-HK(3076) then force change the UICulture to zh-TW(this it to resolve font rendering issue)
                if (Thread.CurrentThread.CurrentUICulture.LCID == 3076)
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
                }

                // Only the policy check decides visibility here; the mutex is released before
                // returning.
                if (!ShowAddAccWindow())
                {
                    Trace.WriteLine("ShowAddAccWindow returns false,so not launching the Add Account Dialog");
                    appMutex.Close();
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                ConfiggurationWizBase cwBase = new ConfiggurationWizBase();

                // Only args[0] is read, so one launch can select at most one of these three modes.
                if ((args.Length > 0) && (args[0] == "StartedBySSP"))
                {
                    cwBase.setSSPTitle();
                }

                if ((args.Length > 0) && (args[0] == "StartedByReceiver"))
                {
                    cwBase.SetFirstTime();
                }

                if ((args.Length > 0) && (args[0] == "HideCheckbox"))
                {
                    cwBase.HideCheckBox();
                }

                cwBase.Focus();
                Application.Run(cwBase);    
            }

            // Keeps the mutex reachable until Application.Run returns; if it were collected
            // earlier, a second copy could start while the wizard is open.
            GC.KeepAlive(appMutex);
        }

        /// <summary>Contains methods used to call native unmanaged methods.</summary>
        private static class NativeMethods
        {
            [DllImport("shell32.dll")]
            public static extern void SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string AppID);

            [DllImport("Kernel32.dll")]
            public static extern IntPtr GetCurrentProcess();

            [DllImport("Kernel32.dll")]
            public static extern uint GetProcessId(IntPtr Process);

            [DllImport("Kernel32.dll")]
            public static extern bool ProcessIdToSessionId(
                uint dwProcessId,
                out uint pSessionId);
        
        }
    }
}
