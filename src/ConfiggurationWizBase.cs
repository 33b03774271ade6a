/*
 * Builds the wizard form, which shows a fixed sequence of pages through a WizardPageChain and
 * reacts to window messages from the receiver. The constructor registers the window handle with
 * Receiver, so that messages can arrive even before the form is shown. Wizard_Load then adds the
 * five pages and calls GoNext to show the first one. DefWndProc sends each private message to a
 * handler. Most handlers only act when the current page has a certain WizardPageType, and they
 * update shared fields such as discoveredAccounts, selectedAccount and the reboot and updater
 * flags before moving on with NextPage. The form closes in one of two ways. handleClose cancels,
 * unregisters, writes EnableFTU as 0 and sets closedByApp. A user close instead goes through
 * OnFormClosing, where the current page's processCancel decides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Win32;
using System.Threading;



using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public partial class ConfiggurationWizBase : Form
    {

        /// <summary>
        /// Flags for use with <see cref="mouse_event"/>
        /// </summary>
        [Flags]
        public enum MouseEventFlags
        {
            /// <summary>
            /// The left button is pressed.
            /// </summary>
            LEFTDOWN = 0x00000002,
            /// <summary>
            /// The left button is released.
            /// </summary>
            LEFTUP = 0x00000004
        }
        /// <summary>
        /// Sends a synthetic mouse event. DoMouseClick passes zero for dx and dy with no move flag,
        /// so the press and release happen wherever Cursor.Position was just placed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void mouse_event(Int32 dwFlags, Int32 dx, Int32 dy, Int32 dwData, Int32 dwExtraInfo);
        
        
        #region Properties
        /// <summary>
        /// Counts the pages registered through PageCreated, which each page calls from its
        /// constructor. This can differ from PageChain.Count, which counts only the pages added to
        /// the chain.
        /// </summary>
        public int PageCount
        {
            get { return m_pageCount; }
        }
        public WizardPageChain PageChain
        {
            get { return m_pageChain; }
        }
        /// <summary>
        /// Set only by a REBOOT_REQUIRED message whose LParam is 1, and reset to false by
        /// handleAccountConfigInfo.
        /// </summary>
        public bool isRebootRequired
        {
            get
            {
                return m_isRebootRequired;
            }
        }
        #endregion

        private WizardPageChain m_pageChain;
        private int m_pageCount;
        /// <summary>
        /// Set by SetFirstTime. It decides whether a CONFIG message with LParam 11 shows the finish
        /// page or closes the wizard.
        /// </summary>
        private bool startedByReceiver = false;
        public bool startedBySSP = false;
        /// <summary>
        /// Holds the wait-cursor state while the pointer is over Cancel, so that
        /// CancelButton_MouseLeave can restore it.
        /// </summary>
        private bool iswaitCursor = false;
        public bool m_isRebootRequired = false;
        public bool m_isUpdaterError = false;
        public String m_accountsInfo = "";
        public Account selectedAccount = null;

        public string GalretiaCompanyName = "";
        public string CertCommonName = "";

        
        /// <summary>
        /// Marks closes started by handleClose, so that OnFormClosing neither asks the page again
        /// nor repeats the cleanup.
        /// </summary>
        private bool closedByApp = false;

        /// <summary>
        /// Filled by parseAccountInfo. Each response message appends to it, and this class never
        /// clears it.
        /// </summary>
        public List<Account> discoveredAccounts = new List<Account>();

        private string[] CurrentPlugins = null;
        /// <summary>
        /// Both fields are filled from the selected account in handleAccountConfigInfo.
        /// </summary>
        private GalretiaAccountUpdaterType updaterType = GalretiaAccountUpdaterType.none;
                
        #region constructor
        /// <summary>
        /// Order matters here. Controls must exist before they are relabelled, and the chain must
        /// exist before Wizard_Load adds pages. Reading Handle for Receiver.Register creates the
        /// native window, so the receiver has a target for its messages.
        /// </summary>
        public ConfiggurationWizBase()
        {
            InitializeComponent();

            //create PageChain
            m_pageChain = new WizardPageChain(this);
             
            //Add the next and cancel button text here
            NextButton.Text = Resource.FTUResource.AddButtonText;
            Cancelbutton.Text = Resource.FTUResource.CancelButtonText;
            BackButton.Text = Resource.FTUResource.BackButtonText;

            // Overrides the CenterParent position set by the designer.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resource.FTUResource.tittle;

            //registre for receiving the receiver notifications
            Receiver.Register(this.Handle);

            //disable maximize and minimize buttons
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            bottompanel.Dock = DockStyle.Bottom;
            //hide the Back Buttton
            BackButton.Visible = false;
            // The front timer fires once after 500 ms; front_Tick stops it after bringing the
            // window forward.
            front.Start();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            donotShowCheckbox.Text = Resource.FTUResource.DoNotShowText;
            // If HideAddAccountOnRestart is 1, the checkbox is hidden. The value is cast straight
            // to Int32, so it is expected to be a DWORD. It is written by
            // donotShowCheckbox_CheckedChanged.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Receiver"))
            {
                if (key != null)
                {
                    object HiddenValue = key.GetValue("HideAddAccountOnRestart");
                    if (HiddenValue != null && (Int32)HiddenValue == 1)
                    {
                        donotShowCheckbox.Visible = false;
                    }
                    key.Close();
                }
            }
        }
        #endregion


        #region Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region create pages
        /// <summary>
        /// Called from BasePage.Init while a page is being constructed. It only puts the hidden
        /// page into pagePanel; Wizard_Load adds it to the chain separately.
        /// </summary>
        public void PageCreated(BasePage page)
        {
            this.pagePanel.Controls.Add(page);
            m_pageCount++;
        }

        #endregion

        #region Next button Logic
        /// <summary>
        /// GoNext returns false on the last page or on an empty chain. The wizard then closes, and
        /// because closedByApp is false, OnFormClosing asks the current page's processCancel.
        /// </summary>
        public void NextPage()
        {
            if (!PageChain.GoNext())
                Close();
        }

        #endregion


        #region onFailure On Sucess
        /// <summary>
        /// The marquee bar sits at the same place and size as the bottom separator, so the two are
        /// swapped. Starting waittimer means that if wait mode is not turned off before its
        /// interval ends, waittimer_Tick reports failure code 0.
        /// </summary>
        public void Enablewait(bool enable)
        {
            UseWaitCursor = enable;
            waitBar.Enabled = enable;
            waitBar.Visible = enable;
            bottomSeprator.Visible = !enable;
            NextButton.Enabled = !enable;
            if (enable == true)
            {
                waittimer.Start();
            }
            else
            {
                waittimer.Stop();
            }
        }
        /// <summary>
        /// Every failure ends wait mode, but only the Start page receives the error code, through
        /// its updateProgress.
        /// </summary>
        private void handleConfigFailure(int error)
        {
            Enablewait(false);
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                PageChain.GetCurrentPage().updateProgress(error);
            }
        }
        #endregion

        #region handle Sucess
        /// <summary>
        /// A success report is ignored unless the Start page is showing.
        /// </summary>
        private void handleConfigSuccess()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                System.Diagnostics.Trace.WriteLine("Got account information from auth manager");
                Enablewait(false);

                handleAccountConfigInfo();

                NextPage();
            }
        
        }

        /// <summary>
        /// handleAccountConfigInfo
        /// Reads the plugins and updater type of the selected account,
        /// trusts the account and skips the progress page.
        /// </summary>
        public void handleAccountConfigInfo()
        {
            if (selectedAccount != null)
            {
                Trace.WriteLine(" Selected account is " + selectedAccount + " id is " + selectedAccount.id);
                String pluginstr = "";
                // The plugins come back as a single string, which is split on semicolons below.
                Receiver.GetPluginsForAccount(selectedAccount.id, ref pluginstr);
                updaterType = (GalretiaAccountUpdaterType)Receiver.GetUpdaterServiceTypeForAccount(selectedAccount.id);
                CurrentPlugins = pluginstr.Split(';');

                // The primary store name is read both before and after TrustAccount. A
                // case-insensitive difference means trusting the account changed the primary
                // store. For example, "StoreA" then "storea" compare equal, so
                // isPrimaryAccountAdded stays false.
                StringBuilder name = new StringBuilder(256);
                Receiver.GetPrimaryStore(name, 256);
                bool isPrimaryAccountAdded = false;

                //Selected account added Trust needs to be check
                Receiver.TrustAccount(selectedAccount.id, true);
                StringBuilder CurrentAccountName = new StringBuilder(256);
                Receiver.GetPrimaryStore(CurrentAccountName, 256);
                isPrimaryAccountAdded = String.Compare(CurrentAccountName.ToString(), name.ToString(), true) != 0;

                Trace.WriteLine("Primary account added is " + isPrimaryAccountAdded.ToString());


                // When the primary store did not change, the primary account ID and its updater
                // type are read and written only to the trace.
                if (!isPrimaryAccountAdded)
                {
                    StringBuilder primaryAccountID = new StringBuilder(256);
                    Receiver.GetPrimaryAccount(primaryAccountID, 256);
                    Trace.WriteLine("Primary account id is " + primaryAccountID);
                    GalretiaAccountUpdaterType updateType = GalretiaAccountUpdaterType.none;
                    if (!String.IsNullOrEmpty(primaryAccountID.ToString()))
                    {
                        updateType = (GalretiaAccountUpdaterType)Receiver.GetUpdaterServiceTypeForPrimaryAccount();
                    }
                    Trace.WriteLine("Primary account updater type is " + updateType);
                    
                }
                // Skipping Progress makes the next GoNext from Start pass over it. The reboot and
                // updater flags are reset and Back is hidden.
                PageChain.PageTobeskiped(WizardPageType.Progress);
                m_isRebootRequired = false;
                m_isUpdaterError = false;
                enableBackButton(false);
            }
        }

        #endregion
        /// <summary>
        /// Reads the EnableFTU registry value; false when it is 0 or cannot be read.
        /// </summary>
        private bool CheckEnableFTU()
        {
            // A missing key or value throws inside the try, and the catch turns any failure into
            // false.
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Receiver");
                RegistryValueKind kind = key.GetValueKind("EnableFTU");
                Int32 val = (Int32)key.GetValue("EnableFTU");
                key.Close();
                return (val != 0);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "CheckEnableFTU throws exception");
                return false;
            }
        }
        
        #region Wizard Load
        /// <summary>
        /// Pages are added as Installer, Start, AccountInfo, Progress and Finish, at indexes 0 to
        /// 4. PageTobeskiped indexes the skip flags by the WizardPageType value, so this order must
        /// match those values.
        /// </summary>
        private void Wizard_Load(object sender, EventArgs e)
        {
            BasePage page = null;

               
            //Install Page
            page = new Installer(this, WizardPageType.Installer);
            PageChain.Add(page);

            //Start Page
            page = new FirstPage(this, WizardPageType.Start);
            PageChain.Add(page);

            //Account Info Page
            page = new AccountList(this, WizardPageType.AccountInfo);
            PageChain.Add(page);

            //progress Page
            page = new Progress(this, WizardPageType.Progress);
            PageChain.Add(page);

            //Finish Page
            page = new FinishPage(this, WizardPageType.Finish);
            PageChain.Add(page);

            // The chain index starts at 0, so this first GoNext moves to index 1 and shows the
            // Start page unless it is marked skipped.
            PageChain.GoNext();
            Trace.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss:fff") + ": AddAccount_Render");
           
        }

        #endregion

        #region handle window messages

        /// <summary>
        /// Private message numbers that the receiver posts to this window; DefWndProc compares each
        /// incoming message against them.
        /// </summary>
        private const int CONFIGWIZ_CLOSE = 1224;
        private const int CONFIGWIZ_REGISTER = 1225;
        private const int CONFIGWIZ_UNREGISTER = 1226;
        private const int CONFIGWIZ_CONFIG = 1227;
        private const int CONFIGWIZ_PROGRESS = 1228;
        private const int CONFIGWIZ_RESPONSE = 1229;
        private const int CONFIGWIZ_REBOOT_REQUIRED = 1230;
        private const int CONFIGWIZ_COMPANY_NAME = 1231;
        private const int CONFIGWIZ_UPDATER_ERROR = 1232;
        private const int CONFIGWIZ_EV_COMMON_NAME = 1233;
        
        protected override void DefWndProc(ref Message m)
        {

            // An exception from any handler is traced and swallowed. Every message, handled or
            // not, still reaches base.DefWndProc afterwards.
            try
            {

                 if (m.Msg == CONFIGWIZ_CLOSE)
                {
                    handleClose();
                }
                else if (m.Msg == CONFIGWIZ_REGISTER)
                {
                    Receiver.Register(Handle); 
                }
                else if (m.Msg == CONFIGWIZ_UNREGISTER)
                {
                    handleClose();
                }

                else if (m.Msg == CONFIGWIZ_CONFIG)
                {
                    // LParam 0 means success and 11 takes the finish-or-close path. Any other
                    // value is passed on as a failure code.
                    switch (m.LParam.ToInt32())
                    {
                        case 0:
                            handleConfigSuccess();
                            break;
                        case 11:
                            if (startedByReceiver)
                            {
                                showFinishDialog();
                            }
                            else
                            {
                                Receiver.SendNotificationToClients();
                                handleClose();
                            }
                            break;
                        default:
                            handleConfigFailure(m.LParam.ToInt32());
                            break;

                    }
                }

                else if (m.Msg == CONFIGWIZ_RESPONSE)
                {
                    // LParam points to a UTF-16 string in this process, which holds the account
                    // list in the format parseAccountInfo reads.
                    string str = Marshal.PtrToStringUni(m.LParam);
                    handleAccountInfo(str);
                }

                else if (m.Msg == CONFIGWIZ_COMPANY_NAME)
                {
                    GalretiaCompanyName = Marshal.PtrToStringUni(m.LParam);
                }
                else if (m.Msg == CONFIGWIZ_EV_COMMON_NAME)
                {
                    CertCommonName = Marshal.PtrToStringUni(m.LParam);
                }
                else if (m.Msg == CONFIGWIZ_PROGRESS)
                { 
                    // Values 1 to 99 update the current page and 100 completes the Progress page.
                    // Zero, negative values and values above 100 are ignored.
                    int progressvalue = m.LParam.ToInt32();
                    if (progressvalue > 0 && progressvalue < 100)
                    {
                        updateProgress(progressvalue);
                    }
                    if (progressvalue == 100)
                    {
                        updateProgressOnComplete();
                    }
                }
                else if (m.Msg == CONFIGWIZ_UPDATER_ERROR)
                {
                    
                    // Only LParam 1 has an effect; other values are ignored.
                    if (m.LParam.ToInt32() == 1)
                    {
                        showUpdaterError();
                    }
                }
                else if (m.Msg == CONFIGWIZ_REBOOT_REQUIRED)
                {
                    // Only LParam 1 sets the flag; this message never clears it.
                    if (m.LParam.ToInt32() == 1)
                    {
                         m_isRebootRequired = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "Configruration Wizard DefWndProc");
            }
            base.DefWndProc(ref m);

        }

        /// <summary>
        /// Acts only on the Progress page. It sets m_isUpdaterError before moving on, so the next
        /// page can read it.
        /// </summary>
        private void showUpdaterError()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Progress)
            {
                m_isUpdaterError = true;
                NextPage();
            }

        }

        /// <summary>
        /// Acts only on the Progress page. It reports 100 to the page and then advances.
        /// </summary>
        private void updateProgressOnComplete()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Progress)
            {
                updateProgress(100);
                NextPage();
            }

        }

        /// <summary>
        /// Acts only from the Start page. AccountInfo and Progress are both marked skipped, so
        /// NextPage goes straight to Finish.
        /// </summary>
        private void showFinishDialog()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                PageChain.PageTobeskiped(WizardPageType.AccountInfo);
                PageChain.PageTobeskiped(WizardPageType.Progress);
                Enablewait(false);
                NextPage();
            }                        
        }

        /// <summary>
        /// With exactly one account, that account is selected and AccountInfo is skipped. With zero
        /// or several, selectedAccount is left unchanged and the AccountInfo page is not skipped.
        /// </summary>
        private void handleAccountInfo(string param)
        {
            parseAccountInfo(param);
            if (discoveredAccounts.Count == 1)
            {
                selectedAccount = discoveredAccounts[0];
                PageChain.PageTobeskiped(WizardPageType.AccountInfo);
            }
        }


        /// <summary>
        /// Entries are separated by ';' and each one is "id:name:description". Extra fields are
        /// dropped. For example, "a1:Work:Main;bad;b2:Home:Sub:x" adds a1 and b2 and skips "bad".
        /// </summary>
        private void parseAccountInfo(string param)
        {
            string[] str = param.Split(';');
            foreach (string s in str)
            {
                string[] account = s.Split(':');
                if (account.Length < 3)
                {
                    continue;
                }
                Account acc = new Account();
                acc.id = account[0];
                acc.name = account[1];
                acc.description = account[2];
                discoveredAccounts.Add(acc);
            }
        }

        /// <summary>
        /// Forwards to whichever page is current. BasePage's version does nothing.
        /// </summary>
        private void updateProgress(int status)
        {
            PageChain.GetCurrentPage().updateProgress(status);
        }
      
        /// <summary>
        /// Disables FTU in the registry.
        /// </summary>
        private void DisableFTU()
        {
            // If the key is missing, the exception is caught and traced and nothing is written.
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Receiver", true);
                key.SetValue("EnableFTU", 0);
                key.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "while disabling FTU");
            }
        }      
        
        /// <summary>
        /// handle close
        ///     CancelProvisioning
        ///     Unregister
        ///     DisableFTU
        ///     this.close()
        /// </summary>
        public void handleClose()
        {
            // closedByApp is set before Close, so OnFormClosing returns early and does not ask the
            // page.
            Receiver.CancelConfigureCR();
            Receiver.UnRegister();
            DisableFTU();
            closedByApp = true;
            Close();
        }
        #endregion

        #region Timer
        /// <summary>
        /// Runs only if Enablewait(true) was not ended in time. handleConfigFailure calls
        /// Enablewait(false), which stops this timer.
        /// </summary>
        private void waittimer_Tick(object sender, EventArgs e)
        {
            handleConfigFailure(0);
        }

        #endregion


        #region user input processing
        private void NextButton_Click(object sender, EventArgs e)
        {
            // The button text identifies the first Add step, which is timed in the trace.
            if( NextButton.Text ==  Resource.FTUResource.AddButtonText)
            {
                Trace.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss:fff") + ": AddAccount_Start");
            }
            // The result of processNext is ignored; the page itself drives navigation through the
            // form's methods.
            PageChain.GetCurrentPage().processNext();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // A page can veto the cancel by returning false from processCancel.
            if (PageChain.GetCurrentPage().processCancel())
            {
                handleClose();
            }
        }


        /// <summary>
        /// Removes the wait cursor while the pointer is over Cancel, so Cancel looks clickable
        /// during a wait. The previous state is saved first.
        /// </summary>
        private void CancelButton_MouseEnter(object sender, EventArgs e)
        {
            if (iswaitCursor != UseWaitCursor)
            {
                iswaitCursor = UseWaitCursor;
            }

            UseWaitCursor = false;

        }


        private void CancelButton_MouseLeave(object sender, EventArgs e)
        {

            UseWaitCursor = iswaitCursor;
        }
        #endregion

        #region Button state change
        internal void ChangeTitleName(String name)
        {
            Text = name;
        }

        internal void ChangeNextButtonName(String name)
        {
            NextButton.Visible = true;
            NextButton.Text = name;
        }
        internal void HideNextButton()
        {
            NextButton.Visible = false;
        }

        internal void EnableNextButton(bool enable)
        {
            NextButton.Enabled = enable;
        }
        internal void focusNextButton()
        {
            NextButton.Focus();
        }

        internal void focusFinish()
        {
            Cancelbutton.Focus();
        }
        internal void ChangeCancelButtonName(String name)
        {
            Cancelbutton.Visible = true;
            Cancelbutton.Text = name;
        }
        #endregion

        internal void enableBackButton(bool enable)
        {
            BackButton.Visible = enable;

        }
        private void BackButton_Click(object sender, EventArgs e)
        {
            PageChain.GoBack();
        }

        internal void SetFirstTime()
        {
            startedByReceiver = true;
        }

        internal void HideCheckBox()
        {
            donotShowCheckbox.Visible = false;
        }
        /// <summary>
        /// The form height becomes the page height plus the bottom panel height. For example, 300
        /// plus a 48-pixel panel gives a form 348 high, and pagePanel becomes 300 high.
        /// </summary>
        public void refreshDialogHieght(int height)
        {
            this.Size = new Size(this.Width, height + bottompanel.Height);
            this.pagePanel.Size = new Size(this.pagePanel.Width, height);
            this.pagePanel.Refresh();
        }
        public bool isPreviosPageSkiped()
        {
            return PageChain.isPreviosPageSkiped();
        }

        /// <summary>
        /// Runs once. The window becomes TopMost around a synthetic click at its centre, which
        /// brings it to the front, and then TopMost is cleared again.
        /// </summary>
        private void front_Tick(object sender, EventArgs e)
        {
            this.TopMost = true;
            DoMouseClick();
            this.TopMost = false;
            front.Stop();
        }

        public void setSSPTitle()
        {
            startedBySSP = true;
            Text = Resource.FTUResource.Add_Account;
        }


        /// <summary>
        /// Shutdown closes and closes started by handleClose skip the page query. Otherwise
        /// processCancel decides. When it returns true, a registered cancel message is posted to
        /// the receiver's message window if one is found, and then the form unregisters and
        /// disables FTU. When it returns false, the close is cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                return;
            }
            if (closedByApp == true)
            {
                return;
            }
            try
            {
                if (PageChain.GetCurrentPage().processCancel())
                {
                    int regMessage = (int)NativeMethods.RegisterWindowMessage("CancelAuthDialogMsg");

                    IntPtr Handle = NativeMethods.FindWindow("ReceiverMessageClass", "ReceiverMessageWindow");
                    if (Handle != System.IntPtr.Zero)
                    {
                        NativeMethods.PostMessage(Handle, regMessage, System.IntPtr.Zero, System.IntPtr.Zero);
                    }
                    Receiver.UnRegister();
                    DisableFTU();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "Configruration Wizard threw exception while closing");
                // If anything above throws, the code falls back to the full handleClose cleanup.
                handleClose();
            }
        }
        public void DoMouseClick()
        {
            //Click the centre of the wizard window
            int X = this.Location.X + (this.Width / 2);
            // Location is in screen coordinates for this top-level form, so X and Y point at the
            // window's centre on screen.
            int Y = this.Location.Y + (this.Height / 2);
            Cursor.Position = new Point(X, Y);
            mouse_event((int)(MouseEventFlags.LEFTDOWN), 0, 0, 0, 0);
            mouse_event((int)(MouseEventFlags.LEFTUP), 0, 0, 0, 0);

        }

        /// <summary>
        /// A check writes the DWORD 1 that the constructor reads on the next start. An uncheck
        /// deletes the value, and the false argument avoids an error if it is already gone.
        /// </summary>
        private void donotShowCheckbox_CheckedChanged(object sender, EventArgs e)
        { 
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Obrotro\\Receiver", true))
            {
                if (key != null)
                {
                    if (donotShowCheckbox.Checked)
                    {
                        key.SetValue("HideAddAccountOnRestart", 1);
                    }
                    else
                    {
                        key.DeleteValue("HideAddAccountOnRestart", false);
                    }
                    key.Close();
                }
            }
        }

    }  
}
