/*
 * Progress page whose bar runs from 0 to 100 and is set directly from the status passed to
 * updateProgress.
 */
using System.Drawing;
using System.Windows.Forms;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public class Progress : BasePage
    {
        private Label progressTitle;
        private ProgressBar progressBar;

        public Progress(ConfiggurationWizBase parent, WizardPageType pageType)
            : base(parent, pageType)
        {
            InitPage();
        }


        public void InitPage()
        {
            InitializeComponent();
            this.BackColor = FirstPage.PanelBackCol;
        }

        public override void updateProgress(int status)
        {
            // The status must lie within 0 to 100; for example, -1 or 101 makes ProgressBar.Value
            // throw ArgumentOutOfRangeException.
            progressBar.Value = status;
        }

        private void InitializeComponent()
        {
            this.progressTitle = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressTitle
            // 
            this.progressTitle.AutoSize = true;
            this.progressTitle.BackColor = Color.Transparent;
            this.progressTitle.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.progressTitle.Location = new Point(59, 120);
            this.progressTitle.Name = "progressTitle";
            this.progressTitle.TabIndex = 1;
            this.progressTitle.Text = FTUResource.ProgressBarTittleText;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(62, 150);
            this.progressBar.Maximum = 100;
            this.progressBar.Minimum = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(340, 20);
            this.progressBar.TabIndex = 0;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressTitle);
            this.Margin = new Padding(4);
            this.MaximumSize = new Size(485, 325);
            this.Name = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
