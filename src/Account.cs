namespace ConfigurationWizard
{
    /// <summary>
    /// One account as the plug-in reports it: "id:name:description".
    /// </summary>
    public class Account
    {
        public string id;
        public string name;
        public string description;
    }
}
