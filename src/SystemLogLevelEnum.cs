namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
	/// Log levels that have meaning within the system 
	/// The order of items in this enumeration is important to make the log levels comparable .
	/// </summary>
	public enum SystemLogLevelEnum
    {
		/// <summary>
		/// The value is packed into the top bits of MessageInfo.UniqueId, so renumbering changes
		/// every unique id.
		/// </summary>
		CriticalError = 0,		///<< A fatal error that must be attended to before any further diagnostic exploration.
		MajorError,				///<< An error with a program function that could not be determined to be benign.
		MinorError,				///<< An error with a program function that could be determined to be benign.
		UserMessage,			///<< User status messages.
		DebugMessage,			///<< Messages for debugging only.
    };
}
