/*
 * Static page of three labels whose position, size and text all come from FTUResource. It
 * overrides neither pageLoad nor processNext.
 */
using System.Drawing;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public class Installer : BasePage
    {
        private Label WellcomeDescription;
        private Label InstallerDescription;
        private Label InstalledMessage;

        public Installer(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }


        public void InitPage()
        {
            InitializeComponent();
            this.BackColor = FirstPage.PanelBackCol;
        }

        private void InitializeComponent()
        {
            this.WellcomeDescription = new Label();
            this.InstallerDescription = new Label();
            this.InstalledMessage = new Label();
            this.SuspendLayout();
            // 
            // WellcomeDescription
            // 
            this.WellcomeDescription.BackColor = Color.Transparent;
            this.WellcomeDescription.Location = FTUResource.WellcomeDescription_Location;
            this.WellcomeDescription.MaximumSize = FTUResource.WellcomeDescription_MaximumSize;
            this.WellcomeDescription.Name = "WellcomeDescription";
            this.WellcomeDescription.Size = FTUResource.WellcomeDescription_Size;
            this.WellcomeDescription.TabIndex = 1;
            this.WellcomeDescription.Text = FTUResource.WellcomeDescription_Text;
            // 
            // InstallerDescription
            // 
            this.InstallerDescription.BackColor = Color.Transparent;
            this.InstallerDescription.Location = FTUResource.InstallerDescription_Location;
            this.InstallerDescription.MaximumSize = FTUResource.InstallerDescription_MaximumSize;
            this.InstallerDescription.Name = "InstallerDescription";
            this.InstallerDescription.Size = FTUResource.InstallerDescription_Size;
            this.InstallerDescription.TabIndex = 2;
            this.InstallerDescription.Text = FTUResource.InstallerDescription_Text;
            // 
            // InstalledMessage
            // 
            this.InstalledMessage.BackColor = Color.Transparent;
            this.InstalledMessage.Location = FTUResource.InstalledMessage_Location;
            this.InstalledMessage.MaximumSize = FTUResource.InstalledMessage_MaximumSize;
            this.InstalledMessage.Name = "InstalledMessage";
            this.InstalledMessage.Size = FTUResource.InstalledMessage_Size;
            this.InstalledMessage.TabIndex = 3;
            this.InstalledMessage.Text = FTUResource.InstalledMessage_Text;
            // 
            // Installer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.InstalledMessage);
            this.Controls.Add(this.InstallerDescription);
            this.Controls.Add(this.WellcomeDescription);
            this.Margin = new Padding(4);
            this.MaximumSize = new Size(485, 325);
            this.Name = "Installer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
