/*
 * Sets up the wizard's last page. When the page loads, it picks the message, icon and button
 * labels from the parent form's updater-error, reboot-required and started-by flags. Cancel only
 * notifies clients. Next notifies clients, writes a per-user RunOnce entry built from a
 * machine-wide launcher path, asks the parent to close, and then starts an immediate restart. In
 * the error and no-reboot cases, pageLoad hides Next, so the Cancel button, relabelled Finish, is
 * how the wizard ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigurationWizard.Resource;
using System.Diagnostics;
using Microsoft.Win32;

namespace ConfigurationWizard
{
    public class FinishPage : BasePage
    {
        private IContainer components;
        private CheckBox checkBox1;
        private Label FinishMessage;
        private Label FinishImage;
        private Label warningDes;

        public FinishPage(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }


        public void InitPage()
        {
            InitializeComponent();
            // Takes FirstPage's panel colour so this page matches it.
            this.BackColor = FirstPage.PanelBackCol;
        }


        /// <summary>
        /// The updater error is checked first and returns early, so its alert icon and warning text
        /// win over a pending reboot.
        /// </summary>
        public override void pageLoad()
        {
            if (ParentWizardForm.m_isUpdaterError)
            {
                ParentWizardForm.HideNextButton();
                FinishImage.Image = Properties.Resources._001_Alert_h32bit_48;
                ParentWizardForm.ChangeCancelButtonName(FTUResource.Finish);
                ParentWizardForm.focusFinish();
                if (ParentWizardForm.startedBySSP)
                {
                    FinishMessage.Text = FTUResource.FinishWarningMainForAddAccount;
                }
                else
                {
                    FinishMessage.Text = FTUResource.FinishWarningMain;
                }
                warningDes.Text = FTUResource.FinishWarningdes;
                return;
            }
            // Next becomes Restart and Cancel becomes Postpone, so postponing runs processCancel
            // and no reboot is started.
            if (ParentWizardForm.isRebootRequired)
            {
                ParentWizardForm.ChangeNextButtonName(FTUResource.RestartButtonText);
                ParentWizardForm.ChangeCancelButtonName(FTUResource.PostponeButtonText);
                ParentWizardForm.focusNextButton();
                if (ParentWizardForm.startedBySSP)
                {
                    FinishMessage.Text = FTUResource.FinisMessageForAddAccount;
                }
                else
                {
                    FinishMessage.Text = FTUResource.FinishMessage;
                }
                warningDes.Text = FTUResource.RestartRequiredText;
            }
            else
            {
                ParentWizardForm.HideNextButton();
                ParentWizardForm.ChangeCancelButtonName(FTUResource.Finish);
                if (ParentWizardForm.startedBySSP)
                {
                    FinishMessage.Text = FTUResource.FinisMessageForAddAccount;
                }
                else
                {
                    FinishMessage.Text = FTUResource.FinishMessage;
                }
                ParentWizardForm.focusFinish();
            }
        }

        public override bool processCancel()
        {
            //Send notification to client to refresh
            Receiver.SendNotificationToClients();
            return true;
        }


        public override bool processNext()
        {
            //Send notification to clients to refresh
            Receiver.SendNotificationToClients();
            // Add ssp as RunOnce for current user
            AddSSPToRunOnce();
            // The RunOnce entry is written before the restart so Windows runs it at the user's
            // next logon.
            ParentWizardForm.handleClose();
            RebootSystem();
            return true;
        }

        //Add selfservice.exe as part of run on one reg entry.
        public void AddSSPToRunOnce()
        {
            try
            {
                string subKeyBase = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
                string keyDaz = @"Software\Obrotro\Dazzle";

                using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(subKeyBase))
                using (RegistryKey rkDaz = Registry.LocalMachine.OpenSubKey(keyDaz))
                {
                    // If Launcher holds C:\x\launcher.exe, the stored value is "C:\x\launcher.exe
                    // -showAppPicker". A missing key gives a null rkDaz, and the call throws into
                    // the catch below. A missing value leaves only " -showAppPicker".
                    string value = (string)rkDaz.GetValue("Launcher");
                    value += @" -showAppPicker";
                    registryKey.SetValue("SelfService.exe", value);
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced, so processNext still goes on to close and restart
                // without the entry.
                Trace.WriteLine(ex, "Configruration Wizard Finish Page AddSSPToRunOnce");
            }
        }

        public void RebootSystem()
        {
            // Restarts Windows with a zero-second delay.
            Process.Start("shutdown.exe", "-r -t 00");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// FinishImage starts as the tick image, which pageLoad swaps only on updater error. A
        /// zero-height MaximumSize lets the AutoSize labels wrap at 325 and 300 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new CheckBox();
            this.FinishMessage = new Label();
            this.FinishImage = new Label();
            this.warningDes = new Label();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(36, 37);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(60, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Check!";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // FinishMessage
            // 
            this.FinishMessage.AutoSize = true;
            this.FinishMessage.BackColor = Color.Transparent;
            this.FinishMessage.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FinishMessage.ImageAlign = ContentAlignment.TopLeft;
            this.FinishMessage.Location = new Point(117, 131);
            this.FinishMessage.MaximumSize = new Size(325, 0);
            this.FinishMessage.Name = "FinishMessage";
            this.FinishMessage.Size = new Size(0, 21);
            this.FinishMessage.TabIndex = 1;
            // 
            // FinishImage
            // 
            this.FinishImage.BackColor = Color.Transparent;
            this.FinishImage.Image = Properties.Resources._000_SymphonyTickComplete_h32bit_48;
            this.FinishImage.Location = new Point(56, 115);
            this.FinishImage.Name = "FinishImage";
            this.FinishImage.Size = new Size(48, 48);
            this.FinishImage.TabIndex = 22;
            // 
            // warningDes
            // 
            this.warningDes.AutoSize = true;
            this.warningDes.BackColor = Color.Transparent;
            this.warningDes.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.warningDes.Location = new Point(117, 171);
            this.warningDes.MaximumSize = new Size(300, 0);
            this.warningDes.Name = "warningDes";
            this.warningDes.Size = new Size(0, 19);
            this.warningDes.TabIndex = 23;
            // 
            // FinishPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.warningDes);
            this.Controls.Add(this.FinishImage);
            this.Controls.Add(this.FinishMessage);
            this.Margin = new Padding(4);
            this.MaximumSize = new Size(485, 325);
            this.Name = "FinishPage";
            this.Controls.SetChildIndex(this.FinishMessage, 0);
            this.Controls.SetChildIndex(this.FinishImage, 0);
            this.Controls.SetChildIndex(this.warningDes, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
