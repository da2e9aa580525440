using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// </summary>
    public class HostIoCtlOpt : IoCtlOpt
    {
        /// <summary>
        /// Default SPI Transfer Size multiplier
        /// </summary>
        public const uint SETTRSZMUL_DEFAULT = 12;
    }
}
