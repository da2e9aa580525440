using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
    public class HostIoCtlMj
    {
        /// <summary>
        /// SPI Transfer Size multiplier
        /// </summary>
        public const byte SETTRSZMUL = 0;
    }
}
