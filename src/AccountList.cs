/*
 * Page that lists the wizard's discovered accounts in a drop-down. On Next it rejects an empty
 * choice, or stores the chosen entry as the wizard's selectedAccount, then calls
 * handleAccountConfigInfo and NextPage.
 */
using System.Drawing;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public class AccountList : BasePage
    {
        private Label headerLabel;
        private Label listLabel;
        private ComboBox accountComboBox;
        private Label messageLabel;

        public AccountList(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }


        public void InitPage()
        {
            InitializeComponent();
            this.BackColor = FirstPage.PanelBackCol;
        }


        /// <summary>
        /// Lists the discovered accounts by name, in the order of discoveredAccounts, with none
        /// selected.
        /// </summary>
        public override void pageLoad()
        {
            // Clearing first keeps a reload from listing the names twice, and item i always names
            // discoveredAccounts[i].
            accountComboBox.Items.Clear();
            foreach (Account account in ParentWizardForm.discoveredAccounts)
            {
                accountComboBox.Items.Add(account.name);
            }
            accountComboBox.SelectedIndex = -1;
            messageLabel.Text = "";
        }

        public override bool processNext()
        {
            // A value of -1 means nothing is chosen, which is the state pageLoad leaves. Returning
            // false keeps the user on this page with the error shown.
            if (accountComboBox.SelectedIndex < 0)
            {
                messageLabel.Text = FTUResource.AccountSelectionError;
                return false;
            }

            // SelectedIndex indexes discoveredAccounts directly, so this is correct only while the
            // items were added in that list's order. With two accounts, index 1 picks the second.
            ParentWizardForm.selectedAccount = ParentWizardForm.discoveredAccounts[accountComboBox.SelectedIndex];
            ParentWizardForm.handleAccountConfigInfo();
            ParentWizardForm.NextPage();
            return true;
        }

        private void InitializeComponent()
        {
            this.headerLabel = new Label();
            this.listLabel = new Label();
            this.accountComboBox = new ComboBox();
            this.messageLabel = new Label();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.BackColor = Color.Transparent;
            this.headerLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.headerLabel.Location = new Point(57, 85);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.TabIndex = 1;
            this.headerLabel.Text = FTUResource.AccountHeader;
            // 
            // listLabel
            // 
            this.listLabel.BackColor = Color.Transparent;
            this.listLabel.Location = new Point(59, 125);
            this.listLabel.Name = "listLabel";
            this.listLabel.Size = new Size(340, 20);
            this.listLabel.TabIndex = 2;
            this.listLabel.Text = FTUResource.AccountListLabel;
            // 
            // accountComboBox
            // 
            this.accountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.accountComboBox.Location = new Point(62, 150);
            this.accountComboBox.Name = "accountComboBox";
            this.accountComboBox.Size = new Size(340, 21);
            this.accountComboBox.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = Color.Transparent;
            this.messageLabel.ForeColor = Color.Firebrick;
            this.messageLabel.Location = new Point(59, 190);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(340, 40);
            this.messageLabel.TabIndex = 3;
            // 
            // AccountList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.accountComboBox);
            this.Controls.Add(this.listLabel);
            this.Controls.Add(this.headerLabel);
            this.Margin = new Padding(4);
            this.MaximumSize = new Size(485, 325);
            this.Name = "AccountList";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
