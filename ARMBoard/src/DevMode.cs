using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of operational modes in the device context (changeable at runtime)
	/// </summary>
	public class DevMode
	{
		/// <summary>
		/// Void operational mode
		/// </summary>
		public const byte VOID = 0;
		/// <summary>
		/// Reset, followed by error recovery and/or reset cause 
		/// </summary>
		public const byte RESETCHECK_REBOOT = 1;
		/// <summary>
		/// Request for application firmware download from ISO-level
		/// </summary>
		public const byte FLASHREQUEST_APP = 2;
		/// <summary>
		/// Request for context firmware download from ISO-level
		/// </summary>
		public const byte FLASHREQUEST_CT = 3;
		/// <summary>
		/// Reset cause indication after reset.
		/// </summary>
		public const byte RESETCHECK = 4;
		/// <summary>
		/// Query error handler
		/// </summary>
		public const byte CHECK_ERRORHANDLER = 5;
	}
}
