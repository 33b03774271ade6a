using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ConfigurationWizard
{
	static class AppReceiverDLL
	{
		/// <summary>
		/// Most imports here return bool as UnmanagedType.I1, a one-byte value. Without it the
		/// marshaller expects a four-byte Win32 BOOL.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool Noop();
		[DllImport("ConfigurationWizardPlugin.dll")]
		internal static extern int RJH_GetStatus();
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool AppReceiverInstalled();
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool RegisterAppMonitor(IntPtr handle);
		[DllImport("ConfigurationWizardPlugin.dll")]
		internal static extern void UnRegisterAppMonitor();
		[DllImport("ConfigurationWizardPlugin.dll")]
		internal static extern void RegisterMenu(int which);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool StartPulseIcon([MarshalAs(UnmanagedType.LPWStr)] string msg);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool UpdatePulseIcon([MarshalAs(UnmanagedType.LPWStr)] string msg);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool StopPulseIcon();
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool ConfigureCR([MarshalAs(UnmanagedType.LPWStr)] string email, uint option);
		/// <summary>
		/// The plugin writes through location, so the caller's variable is overwritten on return.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool GetConfigStatus(int configType, ref int location);
		[DllImport("ConfigurationWizardPlugin.dll")]
		internal static extern void CancelConfigureCR();
		/// <summary>
		/// The bool parameter has no MarshalAs, so it is passed as a four-byte Win32 BOOL, unlike
		/// the one-byte bool returns.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool TrustAccount([MarshalAs(UnmanagedType.LPWStr), In] string accountId, bool option);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool SetUpdaterProgress(int status);
		/// <summary>
		/// The result is a BSTR. The marshaller copies it into a managed string and frees the
		/// native one with SysFreeString.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.BStr)]
		internal static extern string GetPluginsForAccount([MarshalAs(UnmanagedType.LPWStr), In] string accountId);
		/// <summary>
		/// U4 keeps the four-byte width of the native return, and the value is read into a signed
		/// int.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.U4)]
		internal static extern int GetUpdaterServiceTypeForAccount([MarshalAs(UnmanagedType.LPWStr), In] string accountId);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.I1)]
		internal static extern bool SendNotificationToClients();

		/// <summary>
		/// The StringBuilder's capacity must be at least size. With CharSet.Unicode, size counts
		/// UTF-16 characters, not bytes.
		/// </summary>
		[DllImport("ConfigurationWizardPlugin.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern void GetPrimaryStore([MarshalAs(UnmanagedType.LPWStr)]StringBuilder StoreID, int size);

		[DllImport("ConfigurationWizardPlugin.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern void GetPrimaryAccountId([MarshalAs(UnmanagedType.LPWStr)]StringBuilder accountID, int size);
		[DllImport("ConfigurationWizardPlugin.dll")]
		[return: MarshalAs(UnmanagedType.U4)]
		internal static extern int GetUpdaterServiceTypeForPrimaryAccount();

	}

	/// <summary>
	/// Values after SUCCESS are implicit and sequential, so each name's number comes only from its
	/// position. For example, INVALIDSCHEMA is 1, CERTIFICATIONFAILURE is 8 and
	/// MISSINGSERVERCERTIFICATE is 40. Inserting or reordering members changes the codes every
	/// comparison sees.
	/// </summary>
	internal enum ErrorStatus
	{
		SUCCESS = 0,            /* Request to the subsystem succeeded.                               */
		INVALIDSCHEMA,          /* Invalid schema of data in the XML.                                */
		ACCOUNTEXISTS,          /* The given account already exists.                                 */
		AUTHCANCELLEDBYUSER,    /* Authentication was cancelled by the user.                         */
		EMAILDISCOVERYFAILURE,  /* Email based discovery failed because of other known reasons.      */
		NOACCOUNTAVAILABLE,     /* No account is available to configure.                             */
		REQUESTEDACCOUNTNOTAVAILABLE, /* Requested account (dev/prod/test) is not available to config*/
		UNKNOWNERROR,           /* Request processing ended due to an unknown error.                 */
		CERTIFICATIONFAILURE,   /* There was certification failure.                                  */
		URLISNOTREACHABLE,      /* The store URL is not reachable.						             */
		STOREALREADYEXISTS,     /* Attempted new account creation when it already exists.            */
		STOREURLSUCCESS,        /* Successfully created an account from store URL.                   */
		REQUESTEDACCOUNTALREADYEXISTS, /* Requested account identifier based account already exists  */
		URLINVALID,             /* Incorrect or invalid URL                                          */
		SHOWCERTWARNING,        /* Show a modal dialog for accepting the certificate is OK or not    */
		PROTOCOLERROR,          /* There is an error while communicating with the store when parse a response       */
		UNEXPECTEDERROR,        /* This call sequence leads to unexpected error                      */
		NOTIMPLEMENTED,         /* Provider is not implemented for current workflow                  */
		UNSUPPORTEDCALLSEQUENCE, /* It is an unsupported call sequence                               */
		GATEWAYNOTSUPPORTED,     /* Account not found, NetScaler Gateway not supported by receiver   */
		CERTIFICATEFREEFAILED,   /* Request failed because the store was not certificate free        */
		ALREADYPROCESSING,      /* Already processing, cannot continue with this request             */
		SYSTEMERROR,            /* A system operation has failed.                                    */
		NETWORKERROR,           /* The network operation failed.                                     */
		CERTIFICATEERROR,       /* The certificate operation failed.                                 */
		INTERACTIONNOTALLOWED,  /* Interaction is not permitted.                                     */
		LOGONNOTALLOWED,        /* Policy setting does not allow user logon.                         */
		NOSUITABLELOGONPROTOCOL, /* Policy setting requires a different logon                        */
		DISALLOWEDBYSECURITYPOLICY,  /* Policy setting does not allow connection.                    */
		AUTHSERVERERROR,            /* Authentication server error                                   */
		REPORTEDRESPONSEUNRECOGNIZED, /* Unable to parse Resources List after several attempts       */
		VPNNOTPOSSIBLE,           /* creation of PNA data connection not possible                    */
		OUTOFLICENSES,            /* license allocation for the vpn session is not possible          */
		SECUREBROWSENOTSUPPORTED, /* Secure browse gateway type is not supported by Receiver         */
		INVALIDPNATOKENCOUNT,      /* Token count is not appropriate to form a valid store URL       */
		SERVERCERTIFICATENOTTRUSTED, /* server certificate is not trusted by the user              */
		GETUSERPASSFROMSSON,      /* need to get user or password from SSON                        */
		HTTPREQUESTFAILED,        /* HTTP request failed. */
		HTTPCANNOTCONNECT,        /* Cannot connect to the server. */
		HTTPNAMENOTRESOLVED,      /* Cannot not resolve the address. */
		MISSINGSERVERCERTIFICATE  /* Server did not provide the required certificate. */
	}

	/// <summary>
	/// Members are positional from 0: none is 0 and merchandisingServer is 3.
	/// </summary>
	enum GalretiaAccountUpdaterType
	{
		none,
		obrotro,
		obrotroInstallOnly,
		merchandisingServer
	};

	public enum SelectedTextBox
	{
		None,
		First,
		Second
	}

	public enum WizardPageType
	{
		Installer,
		Start,
		AccountInfo,
		Progress,
		Finish
	}

	public enum WizardStepType
	{
		None = 0,
		Previous,
		Next,
		Finished
	}

	/// <summary>
	/// Values combine bitwise: Enabled | Visible is 3. A state of 0 means neither enabled nor
	/// visible, and no member has that name.
	/// </summary>
	[Flags]
	public enum WizardButtonState
	{
		Enabled = 0x01,
		Visible = 0x02
	}

	public enum WizardImagePosition
	{
		Left,
		Center,
		Right,
		Top,
		Middle,
		Bottom
	}

	public enum configType
	{
		None,
		EmailDiscovery,
		StoreURL,
		ConfigFile,
		StoreURLWithoutCertValidation
	}

	static class NativeMethods
	{
		/// <summary>
		/// Every process that registers the same string gets the same message id. A return of 0
		/// means failure, and with SetLastError the cause is read from Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint RegisterWindowMessage(string message);

		/// <summary>
		/// This returns IntPtr.Zero when no matching window exists. Without a CharSet, strings are
		/// marshalled as ANSI.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string sClassName, string sAppName);

		/// <summary>
		/// PostMessage queues the message and returns without waiting for it to be handled. A false
		/// return means it was not posted, and the cause comes from Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
	}
}
