/*
 * Keeps the ordered list of wizard pages, a skip flag for each page and the index of the page on
 * screen, and switches visibility between pages. Add appends to both lists together, so a page and
 * its flag share an index. PageTobeskiped sets a flag by the integer value of a WizardPageType.
 * GoNext passes over flagged pages, calls pageLoad on the target, swaps which page is visible and
 * hides the form's checkbox once the Start page is left.
 */
using System.Collections.Generic;
using System.Windows.Forms;



namespace ConfigurationWizard
{
    public class WizardPageChain
    {
        private ConfiggurationWizBase m_parent;
        public int Count
        {
            get
            {
                return m_pageChain.Count;
            }
        }

        public List<BasePage> PageChain
        {
            get
            {
                return m_pageChain;
            }
        }

        private List<BasePage> m_pageChain = new List<BasePage>();
        /// <summary>
        /// Kept parallel to m_pageChain: index i flags page i.
        /// </summary>
        private List<bool> skipPage = new List<bool>();
        private ConfiggurationWizBase ConfigurationWizBase
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Starts at 0, which is the first added page.
        /// </summary>
        private int currentpageIndex;


        public WizardPageChain(ConfiggurationWizBase parent)
        {
            m_parent = parent;
            m_pageChain.Clear();
        }

        public BasePage GetCurrentPage()
        {
            if (Count > 0)
            {
                return m_pageChain[currentpageIndex];
            }
            // An empty chain throws instead of returning null.
            throw new WizardFormException("No pages in page chain list.");
        }

        /// <summary>
        /// Needs at least two pages; with fewer it throws.
        /// </summary>
        public BasePage GoFirst()
        {
            if (Count > 1)
            {
                GetCurrentPage().Visible = false;
                currentpageIndex = 0;
            }
            else
            {
                throw new WizardFormException("No pages in page chain list.");
            }

            BasePage currentPage = GetCurrentPage();
            currentPage.Visible = true;
            return currentPage;
        }

        /// <summary>
        /// Moves back exactly one index without checking skip flags, and calls pageLoad before
        /// showing the page.
        /// </summary>
        public BasePage GoBack()
        {
            if (Count > 1)
            {
                GetCurrentPage().Visible = false;
                currentpageIndex--;
            }
            else
            {
                throw new WizardFormException("No pages in page chain list.");
            }

            BasePage currentPage = GetCurrentPage();
            currentPage.pageLoad();
            currentPage.Visible = true;
            return currentPage;
        }
      

        public bool GoNext()
        {
            // Returns false on an empty chain or on the last index, which NextPage turns into
            // closing the form.
            if(Count < 1 || Count - 1 ==currentpageIndex)
            {
                return false;
            }

           BasePage lastPage = m_pageChain[currentpageIndex];
            currentpageIndex++;

            // For example, with flags [f,f,t,t,f] and index 1, the index goes to 2 and then this
            // loop moves it on to 4.
            while (skipPage[currentpageIndex] == true)
            { 
            currentpageIndex++;
            }
            BasePage currentPage = GetCurrentPage();
            currentPage.pageLoad();

            lastPage.Visible = false;
            currentPage.Visible = true;
            if (currentPage is AccountList)
            {
                currentPage.Focus();
            }
            if (!(currentPage is FirstPage))
            {
                // The "do not show" checkbox stays only on the FirstPage.
                ConfigurationWizBase.HideCheckBox();
            }
            return true;
        }

        public void Add(BasePage page)
        {
            m_pageChain.Add(page);
            skipPage.Add(false);
        }

        internal void PageTobeskiped(WizardPageType PageIndex)
        {
            // The enum value is used as the list index, so WizardPageType values must match the
            // order in which pages were added.
            skipPage[(int)PageIndex] = true;
        }

        internal bool isPreviosPageSkiped()
        {
            // The first page counts as having a skipped predecessor.
            if (currentpageIndex == 0)
                return true;
            if (skipPage[currentpageIndex - 1] == true)
                return true;
            return false;
        }
    }
   
}
