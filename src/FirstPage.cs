/*
 * First wizard page, where the user enters an email address or a store URL. processNext checks the
 * text locally, passes it to the Receiver plug-in with the matching configType and starts the
 * wizard's wait. A later failure code comes back through updateProgress and is turned into a
 * resource message. A TextChanged handler shows a warning while the text starts with plain http.
 * The static PanelBackCol is the background that AccountList, Installer, Progress and this page
 * copy in InitPage.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public class FirstPage : BasePage
    {
        /// <summary>
        /// It is read only when a page is built. Color is a struct, so changing this later does not
        /// recolour pages that already exist.
        /// </summary>
        public static Color PanelBackCol = Color.White;

        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        private Label descriptionLabel;
        private TextBox inputTextBox;
        private Label hintLabel;
        private Label messageLabel;
        private Label warningLabel;

        public FirstPage(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }


        public void InitPage()
        {
            InitializeComponent();
            this.BackColor = PanelBackCol;
        }


        public override void pageLoad()
        {
            // Clears the previous error whenever the page is shown again, and puts the caret in
            // the text box.
            messageLabel.Text = "";
            inputTextBox.Focus();
        }

        /// <summary>
        /// Text with '@' is taken for an email address and discovered; any other text must be a
        /// store URL. The answer comes later as window messages to the wizard.
        /// </summary>
        public override bool processNext()
        {
            // Whitespace-only input becomes empty here, and the plug-in receives the trimmed text.
            string input = inputTextBox.Text.Trim();
            // The default covers the URL branch; only the '@' branch changes it.
            configType type = configType.StoreURL;
            if (input.Length == 0)
            {
                messageLabel.Text = FTUResource.InValidInput;
                return false;
            }
            // Any '@' decides the kind of input, so a URL containing '@' is judged as an email and
            // must pass EmailPattern.
            if (input.Contains("@"))
            {
                if (!EmailPattern.IsMatch(input))
                {
                    messageLabel.Text = FTUResource.InvalidEmail;
                    return false;
                }
                type = configType.EmailDiscovery;
            }
            else if (!IsStoreUrl(input))
            {
                messageLabel.Text = FTUResource.InValidInputUrl;
                return false;
            }

            messageLabel.Text = "";
            // Reached only after every local check passes, so rejected input never reaches the
            // plug-in and never starts the wait.
            Receiver.ConfigureCR(input, type);
            ParentWizardForm.Enablewait(true);
            return true;
        }

        /// <summary>
        /// Shows the message for the plug-in's ErrorStatus code; 0, from the wait's time-out, and
        /// any code without a message of its own show UnknownError.
        /// </summary>
        public override void updateProgress(int status)
        {
            // The int is cast without a range check, so any value, named in ErrorStatus or not,
            // reaches the switch.
            messageLabel.Text = ErrorMessage((ErrorStatus)status);
        }

        private static string ErrorMessage(ErrorStatus status)
        {
            switch (status)
            {
                case ErrorStatus.INVALIDSCHEMA: return FTUResource.InvalidSchema;
                case ErrorStatus.ACCOUNTEXISTS: return FTUResource.AccountExists;
                case ErrorStatus.EMAILDISCOVERYFAILURE: return FTUResource.EmaildiscoveryFailure;
                case ErrorStatus.NOACCOUNTAVAILABLE: return FTUResource.NoAccountAvailable;
                case ErrorStatus.REQUESTEDACCOUNTNOTAVAILABLE: return FTUResource.RequestedAccountNotExists;
                case ErrorStatus.CERTIFICATIONFAILURE: return FTUResource.CertificateFailureMsg;
                case ErrorStatus.URLISNOTREACHABLE: return FTUResource.UnreachableURL;
                case ErrorStatus.STOREALREADYEXISTS: return FTUResource.StoreExists;
                case ErrorStatus.REQUESTEDACCOUNTALREADYEXISTS: return FTUResource.RequestedAccountAlreadyAdded;
                case ErrorStatus.URLINVALID: return FTUResource.UrlInvalid;
                case ErrorStatus.SHOWCERTWARNING: return FTUResource.CertValidationWarning;
                case ErrorStatus.PROTOCOLERROR: return FTUResource.ProtocolError;
                case ErrorStatus.UNEXPECTEDERROR: return FTUResource.UnexpectedError;
                case ErrorStatus.NOTIMPLEMENTED: return FTUResource.NotImplemented;
                case ErrorStatus.UNSUPPORTEDCALLSEQUENCE: return FTUResource.UnsupportedCallSequence;
                case ErrorStatus.GATEWAYNOTSUPPORTED: return FTUResource.GatewayNotSupported;
                case ErrorStatus.CERTIFICATEFREEFAILED: return FTUResource.CertificateFreeFailed;
                case ErrorStatus.ALREADYPROCESSING: return FTUResource.AlreadyProcessing;
                case ErrorStatus.SYSTEMERROR: return FTUResource.SystemError;
                case ErrorStatus.NETWORKERROR: return FTUResource.NetworkError;
                case ErrorStatus.CERTIFICATEERROR: return FTUResource.CertificateError;
                case ErrorStatus.INTERACTIONNOTALLOWED: return FTUResource.InteractionNotAllowed;
                case ErrorStatus.LOGONNOTALLOWED: return FTUResource.LogonNotAllowed;
                case ErrorStatus.NOSUITABLELOGONPROTOCOL: return FTUResource.NoSuitableLogonProtocol;
                case ErrorStatus.DISALLOWEDBYSECURITYPOLICY: return FTUResource.DisallowedbySecurityPolicy;
                case ErrorStatus.AUTHSERVERERROR: return FTUResource.AuthServerError;
                case ErrorStatus.REPORTEDRESPONSEUNRECOGNIZED: return FTUResource.ReportedResponseUnrecognized;
                case ErrorStatus.VPNNOTPOSSIBLE: return FTUResource.VpnNotPossible;
                case ErrorStatus.OUTOFLICENSES: return FTUResource.OutofLicenses;
                case ErrorStatus.SECUREBROWSENOTSUPPORTED: return FTUResource.SecureBrowsenotSupported;
                case ErrorStatus.INVALIDPNATOKENCOUNT: return FTUResource.InvalidPnaTokenCount;
                case ErrorStatus.SERVERCERTIFICATENOTTRUSTED: return FTUResource.ServerCertificatenotTrusted;
                case ErrorStatus.GETUSERPASSFROMSSON: return FTUResource.GetUserpasssson;
                case ErrorStatus.HTTPREQUESTFAILED: return FTUResource.HttpRequestFailed;
                case ErrorStatus.HTTPCANNOTCONNECT: return FTUResource.HttpCannotConnect;
                case ErrorStatus.HTTPNAMENOTRESOLVED: return FTUResource.HttpNamenotResolved;
                case ErrorStatus.MISSINGSERVERCERTIFICATE: return FTUResource.MissingServerCertificate;
                default: return FTUResource.UnknownError;
            }
        }

        private static bool IsStoreUrl(string input)
        {
            Uri uri;
            return (input.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || input.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                && Uri.TryCreate(input, UriKind.Absolute, out uri);
        }

        private void inputTextBox_TextChanged(object sender, EventArgs e)
        {
            warningLabel.Visible = inputTextBox.Text.Trim().StartsWith("http://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The hint reuses the empty-input error text. The warning label takes its place, size and
        /// text from resources rather than fixed pixels, and starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.descriptionLabel = new Label();
            this.inputTextBox = new TextBox();
            this.hintLabel = new Label();
            this.messageLabel = new Label();
            this.warningLabel = new Label();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.BackColor = Color.Transparent;
            this.descriptionLabel.Location = new Point(59, 75);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(340, 40);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = FTUResource.AddAccount;
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new Point(62, 172);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new Size(340, 23);
            this.inputTextBox.TabIndex = 0;
            this.inputTextBox.TextChanged += new EventHandler(this.inputTextBox_TextChanged);
            // 
            // hintLabel
            // 
            this.hintLabel.BackColor = Color.Transparent;
            this.hintLabel.ForeColor = SystemColors.GrayText;
            this.hintLabel.Location = new Point(59, 202);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new Size(340, 40);
            this.hintLabel.TabIndex = 2;
            this.hintLabel.Text = FTUResource.InValidInput;
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = Color.Transparent;
            this.messageLabel.ForeColor = Color.Firebrick;
            this.messageLabel.Location = new Point(59, 245);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(340, 40);
            this.messageLabel.TabIndex = 3;
            // 
            // warningLabel
            // 
            this.warningLabel.BackColor = Color.Transparent;
            this.warningLabel.Location = FTUResource.FirstPage_Warning_Location;
            this.warningLabel.MaximumSize = FTUResource.FirstPage_Warning_MaximumSize;
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = FTUResource.FirstPage_Warning_Size;
            this.warningLabel.TabIndex = 4;
            this.warningLabel.Text = FTUResource.FirstPage_Warning_Text;
            this.warningLabel.Visible = false;
            // 
            // FirstPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Margin = new Padding(4);
            this.MaximumSize = new Size(485, 325);
            this.Name = "FirstPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
