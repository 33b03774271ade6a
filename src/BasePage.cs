using System.Windows.Forms;

namespace ConfigurationWizard
{
    /// <summary>
    /// Base class for wizard step control.
    /// </summary>
    public partial class BasePage : UserControl
    {
        private ConfiggurationWizBase m_parentWizardForm;
        public WizardPageType pageType;
      
        public ConfiggurationWizBase ParentWizardForm
        {
            get
            {
                return m_parentWizardForm;
            }
        }

        public BasePage()
        {
            InitializeComponent();
        }

        public BasePage(ConfiggurationWizBase parent, WizardPageType pageType)
        {
            Init(parent, pageType);
        }


        /// <summary>
        /// pageLoad is called by the chain each time the page becomes current, both forward and
        /// back.
        /// </summary>
        public virtual void pageLoad()
        { }

        public virtual bool processNext()
        {
            return false;
        }

        /// <summary>
        /// Returning false stops the Cancel button and the window close from closing the wizard.
        /// </summary>
        public virtual bool processCancel()
        {
           return true;
        }

        public virtual void updateProgress(int status)
        {           
        }

        /// <summary>
        /// The page registers with the form only after its parent and type are set, and it stays
        /// hidden until the chain shows it.
        /// </summary>
        private void Init(ConfiggurationWizBase parent, WizardPageType pagetype)
        {
            InitializeComponent();
            m_parentWizardForm = parent;
            // set to false, we will switch to it when all items in page chain is initialized.
            Visible = false;
            // cover the whole page of wizard form
            Dock = DockStyle.Fill;
            pageType = pagetype;
            // add this page in to page chain
            m_parentWizardForm.PageCreated(this);
        }
        public Label getLabelWidget()
        {
            return label1; 
        }
    }
}
