using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines return values expected from PH_RPC_H_IsCompatible()
	/// </summary>
	public class CompatibilityInfo
	{
		/// <summary>
		/// DLLs are not compatible with each other
		/// </summary>
		public const byte PH_RPC_H_COMPAT_ERROR = 0;
		
		/// <summary>
		/// DLLs are compatible but with warning
		/// </summary>
		public const byte PH_RPC_H_COMPAT_WARNING = 1;

		/// <summary>
		/// DLLs are compatible
		/// </summary>
		public const byte PH_RPC_H_COMPAT_OK = 2;
	}
}
