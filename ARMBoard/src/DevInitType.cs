using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of operational modes in the device context (changeable at runtime)
	/// </summary>
    public class DevInitType
    {
        /// <summary>
        /// Initialize device: Extenal interfaces disabled
        /// </summary>
        public const byte DISABLE_EXT_INTF = 0;
        /// <summary>
        /// Initialize device: External interfaces: 
        /// I2C enabled 
        /// </summary>
        public const byte ENABLE_I2C = 1;
        /// <summary>
        /// Initialize device: External interfaces: 
        /// SPI enabled 
        /// </summary>
        public const byte ENABLE_SPI = 2;
        /// <summary>
        /// Initialize device: External interfaces: 
        /// HSU enabled
        /// </summary>
        public const byte ENABLE_HSU = 3;
    }
}
