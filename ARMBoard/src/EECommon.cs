using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Common data for EE Cfg device commands
	/// </summary>
	public class EECommon
	{
		/// <summary>
		/// Buffer length of the EE Block Config buffer
		/// Note: Must be a multiple of the SPI transfer size multiplier
		/// </summary>
		public const byte BUFLEN = 0XFF;
	}
}
