using System;
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Common data for Host Information commands
	/// </summary>
	public class HostInfoCommon
	{
		/// <summary>
		/// Buffer length of the Host Information buffer
		/// </summary>
		public const byte BUFLEN = 48;
	}
}
