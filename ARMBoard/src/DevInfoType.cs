using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of information we can get from the device
	/// </summary>
	public class DevInfoType
	{
		/// <summary>
		/// ARM CPU sreial number (128 bit))
		/// </summary>
		public const byte CPUSNR = 0;
		/// <summary>
		/// ARM CPU identification (Rev, Prod )
		/// </summary>
		public const byte CPUID = 1;
		/// <summary>
		/// *	ARM Core speed (MHz/10) (echo)
		/// </summary>
		public const byte CORESPEED = 2;
		/// <summary>
		/// *	Serial Host Mode (EEPROM variable)
		/// </summary>
		public const byte SERIAL_HOST_MODE = 3;
		/// <summary>
		/// *	Boot- Loader firmware revision
		/// </summary>
		public const byte BLID = 4;
		/// <summary>
		/// *	Aplication firmware revision
		/// </summary>
		public const byte SWID = 5;
		/// <summary>
		/// *	Logical ID address
		/// </summary>
		public const byte LOGICAL_ID = 6;
		/// <summary>
		/// *	Last reset incident
		/// </summary>
		public const byte RESETINFO = 16;
		/// <summary>
		/// *	Watch-dog enable state
		/// </summary>
		public const byte WDENABLESTATE = 17;
		/// <summary>
		/// * Switch state (RemCtl Board)
		/// </summary>
		public const byte SWITCHSTATE = 18;
		/// <summary>
		/// *	Asynchronous task montioring enabled
		/// </summary>
		public const byte ASYN_MONITOR_ENABLED = 19;
		/// <summary>
		/// *	Asynchronous task montioring timeout (ms)
		/// </summary>
		public const byte ASYN_MONITOR_TIMEOUT = 20;
		/// <summary>
		/// *	Extendd External Interrupt Timeout value (µs)
		/// </summary>
		public const byte EXT_INT_TIMEOUT = 21;
		/// <summary>
		/// System management timestamps: System Tick Time Stamps
		/// </summary>
		public const byte MICROSECFAST = 32;
		/// <summary>
		/// Further tick time stamps, one per context, continuing the MICROSECFAST series.
		/// </summary>
		public const byte MICROSECCOMM = 33;
		public const byte MICROSECMAIN = 34;
		public const byte MICROSECASYN = 35;
		public const byte MICROSECUSB = 36;
		/// <summary>
		/// System max execution times
		/// </summary>
		public const byte MICROSECFAST_MAX = 37;
		/// <summary>
		/// Maximum execution times per context, in the same context order as the time stamps above.
		/// </summary>
		public const byte MICROSECCOMM_MAX = 38;
		public const byte MICROSECMAIN_MAX = 39;
		public const byte MICROSECASYN_MAX = 40;
		public const byte MICROSECUSB_MAX = 41;
		/// <summary>
		/// Current execution runtime in µs ( counter based )
		/// </summary>
		public const byte MICROSECCTFAST = 42;
		/// <summary>
		/// Counter based current runtimes in µs; there is no USB entry in this series, so values
		/// run 42 to 45.
		/// </summary>
		public const byte MICROSECCTCOMM = 43;
		public const byte MICROSECCTMAIN = 44;
		public const byte MICROSECCTASYN = 45;
		/// <summary>
		/// Maximum execution runtime in µs ( counter based)
		/// </summary>
		public const byte MICROSECCTFAST_MAX = 46;
		/// <summary>
		/// Counter based maximum runtimes in µs, again without a USB entry.
		/// </summary>
		public const byte MICROSECCTCOMM_MAX = 47;
		public const byte MICROSECCTMAIN_MAX = 48;
		public const byte MICROSECCTASYN_MAX = 49;
		/// <summary>
		/// Context stack monitoring
		/// </summary>
		public const byte STACKWATERMARK_FAST = 50;
		/// <summary>
		/// Stack watermark per context; the interrupt, background and HSU watermarks follow later
		/// at 57 to 59.
		/// </summary>
		public const byte STACKWATERMARK_COMM = 51;
		public const byte STACKWATERMARK_MAIN = 52;
		public const byte STACKWATERMARK_ASYN = 53;
		public const byte STACKWATERMARK_USB = 54;
		/// <summary>
		/// Factory calibration function time estimations
		/// </summary>
		public const byte FTIME_DIRECT_MAX = 55;
		/// <summary>
		/// Deferred counterpart of FTIME_DIRECT_MAX.
		/// </summary>
		public const byte FTIME_DEFERRED_MAX = 56;
		/// <summary>
		/// Context stack monitoring
		/// </summary>
		public const byte STACKWATERMARK_INT = 57;
		/// <summary>
		/// Values 57 to 59 continue the stack watermark series after the calibration entries, so
		/// stack values are not contiguous.
		/// </summary>
		public const byte STACKWATERMARK_BGND = 58;
		public const byte STACKWATERMARK_HSU = 59;
        /// <summary>
		/// More system management timestamps: System Tick Time Stamps
		/// </summary>
        public const byte MICROSECASYN_2 = 60;
        /// <summary>
        /// More system max execution times
        /// </summary>
        public const byte MICROSECASYN_2_MAX = 61;
        /// <summary>
        /// Current execution runtime in µs ( counter based )
        /// </summary>
        public const byte MICROSECCTASYN_2 = 62;
        /// <summary>
        /// Maximum execution runtime in µs ( counter based)
        /// </summary>
        public const byte MICROSECCTASYN_2_MAX = 63;
        /// <summary>
        /// More context stack monitoring
        /// </summary>
        public const byte STACKWATERMARK_ASYN_2 = 64;
        /// <summary>
        /// An indirect measurement of how error free the SPI communication is
        /// </summary>
        public const byte IOTIME = 65;
	}
}
