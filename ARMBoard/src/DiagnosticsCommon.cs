using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Common data for Device Diagnostic commands
	/// </summary>
	public class DiagnosticsCommon
	{
		/// <summary>
		/// Buffer length of the Device Diagnostic buffer
		/// Note: Must be a multiple of the SPI transfer size multiplier
		/// </summary>
		public const ushort BUFLEN = 256;
	}
}
