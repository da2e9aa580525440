using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Common data for device context information commands
	/// </summary>
	public class DevCtInfoCommon
	{
		/// <summary>
		/// Buffer length of the device Information buffer
		/// </summary>
		public const byte BUFLEN = 48;

	}
}
