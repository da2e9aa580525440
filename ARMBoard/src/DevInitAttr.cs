using PCSC;

namespace ARMBoard
{
    /// <summary>
    /// Defines an enumeration of operational modes in the device context (changeable at runtime)
    /// </summary>
    public class DevInitAttr
    {
        /// <summary>
        /// SPI ClockPolarity Low
        /// </summary>
        public const byte SPI_CPOL_L            = 0;
        /// <summary>
        /// SPI ClockPolarity High
        /// </summary>
        public const byte SPI_CPOL_H            = 1;
        /// <summary>
        /// SPI ClockPhase 1st Edge
        /// </summary>
        public const byte SPI_CPHA_1ST          = 0;
        /// <summary>
        /// SPI ClockPhase 2ST Edge
        /// </summary>
        public const byte SPI_CPHA_2ND          = 1;
    }
}
