/*
 * Static layer over AppReceiverDLL: each method forwards its arguments to one call and hands back
 * that call's result. The only additions are converting configType to uint and assigning the
 * returned plug-in list to a ref argument.
 */
using System;
using System.Text;

namespace ConfigurationWizard
{
    /// <summary>
    /// The wizard's calls into the Receiver plug-in, one to one onto AppReceiverDLL.
    /// </summary>
    static class Receiver
    {
        internal static bool Register(IntPtr handle)
        {
            return AppReceiverDLL.RegisterAppMonitor(handle);
        }

        internal static void UnRegister()
        {
            AppReceiverDLL.UnRegisterAppMonitor();
        }

        internal static bool ConfigureCR(string text, configType option)
        {
            // The enum crosses as its underlying number, so configType values must keep the
            // numbering the plug-in uses.
            return AppReceiverDLL.ConfigureCR(text, (uint)option);
        }

        internal static void CancelConfigureCR()
        {
            AppReceiverDLL.CancelConfigureCR();
        }

        internal static void GetPluginsForAccount(string accountId, ref string plugins)
        {
            // The value of plugins on entry is ignored and overwritten with the returned list.
            plugins = AppReceiverDLL.GetPluginsForAccount(accountId);
        }

        internal static int GetUpdaterServiceTypeForAccount(string accountId)
        {
            return AppReceiverDLL.GetUpdaterServiceTypeForAccount(accountId);
        }

        internal static int GetUpdaterServiceTypeForPrimaryAccount()
        {
            return AppReceiverDLL.GetUpdaterServiceTypeForPrimaryAccount();
        }

        internal static void GetPrimaryStore(StringBuilder name, int size)
        {
            // The store name is written into the caller's StringBuilder. Size is passed on
            // unchanged, so the caller controls both the buffer and the limit.
            AppReceiverDLL.GetPrimaryStore(name, size);
        }

        internal static void GetPrimaryAccount(StringBuilder accountId, int size)
        {
            // Same pattern as GetPrimaryStore: the account id is filled into the caller's builder.
            AppReceiverDLL.GetPrimaryAccountId(accountId, size);
        }

        internal static bool TrustAccount(string accountId, bool option)
        {
            return AppReceiverDLL.TrustAccount(accountId, option);
        }

        internal static bool SendNotificationToClients()
        {
            return AppReceiverDLL.SendNotificationToClients();
        }
    }
}
