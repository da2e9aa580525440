using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Common data for device Information commands
	/// </summary>
	public class DevInfoCommon
	{
		/// <summary>
		/// Buffer length of the device Information buffer
		/// </summary>
		public const byte BUFLEN = 48;

	}
}
