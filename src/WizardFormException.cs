using System;

namespace ConfigurationWizard
{
    /// <summary>
    /// Thrown by the page chain when it has no page to show.
    /// </summary>
    public class WizardFormException : Exception
    {
        public WizardFormException(string message)
            : base(message)
        {
        }
    }
}
