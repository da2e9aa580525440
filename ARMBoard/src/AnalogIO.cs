using PCSC;

namespace ARMBoard
{
    /// <summary>
    /// We could potentially use int8 DAC and int16 ADC. That brings more
    /// flexibility than using a fixed int16 for both. Therefore we "tag"
    /// each buffer entry with a descriptor in the high nibble in addition 
    /// to the channel id in the low nibble
    /// </summary>
    public class AnalogIO
    {
        /// <summary>
        /// Fixed point voltage factor for AnalogIO
        /// </summary>
        public const int FACTOR_V = 1000000;
        /// <summary>
        /// Fixed point frequency factor for AnalogIO
        /// </summary>
        public const uint FACTOR_F = 1000;

        /// <summary>
        /// ADC channel ids go in the low nibble of a buffer entry; ADC_CH_COUNT is the number of
        /// channels, not a channel.
        /// </summary>
        public const byte ADC_CH_VREF = 0;
        public const byte ADC_CH_V_I_TST = 1;
        public const byte ADC_CH_VBOARD = 2;
        public const byte ADC_CH_DAC_CAL = 3;
        public const byte ADC_CH_COUNT = 4;
        // --
        public const byte DAC_CH_VVAR = 0;
        /// <summary>
        /// Count of DAC channels, so VVAR is the only valid one.
        /// </summary>
        public const byte DAC_CH_COUNT = 1;
        // --
        public const byte ADC_HWTYPE = 0;
        /// <summary>
        /// Hardware type descriptors for the high nibble of a buffer entry, telling ADC and DAC
        /// entries apart.
        /// </summary>
        public const byte DAC_HWTYPE = 1;

        // - wave types
        // - test
        public const byte DAC_WAVETYPE_TST = 0x00;
        /// <summary>
        /// High nibble selects the wave family; 0x1x to 0x3x are transitions whose frequency is
        /// given in 1/1000 Hz, matching FACTOR_F.
        /// </summary>
        public const byte DAC_WAVETYPE_RND = 0x01;
        //  - transition (parameter F in 1/1000 Hz)
        public const byte DAC_WAVETYPE_SINE = 0x10;
        /// <summary>
        /// Both s-transitions map x from 0 to 1 onto 0 to 1; at x = 0.5 each gives 0.5.
        /// </summary>
        public const byte DAC_WAVETYPE_ST_AS = 0x20; // arctan s-tran. AS(x)=arctan(x*2-1)/atan(1)*0.5+0.5
        public const byte DAC_WAVETYPE_ST_DS = 0x21; // darctan s-tran. DS(x)=arctan(x*4-2)/2/atan(1)*0.5+0.5
        public const byte DAC_WAVETYPE_TRI = 0x30;   // triangle
        //  - pulse (duty percentage is given by the low nibble)
        //  - 1o1 square
        public const byte DAC_WAVETYPE_RECT = 0x90;  // variable dt
        //  - 1o2 square
        public const byte DAC_WAVETYPE_RECT_50 = 0xC2; // fixed dt=50
    }
}
