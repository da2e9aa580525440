using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of information we can get from the device context
	/// </summary>
	public class DevCtInfoType
	{
		/// <summary>
		/// Running context (main/boot)
		/// </summary>
		public const byte RUNNING = 0;
		/// <summary>
		/// Indicates if there is a backup firmware image located in the backup flash space
		/// </summary>
		public const byte IMGPRESENT = 1;
		/// <summary>
		/// Backup firmware image location Valid status
		/// </summary>
		public const byte IMGVALID = 2;
		/// <summary>
		/// Backup Firmware checksum value
		/// </summary>
		public const byte IMGCHECKSUM = 3;
		/// <summary>
		/// Calculated firmware checksum of puntual flash sections
		/// </summary>
		public const byte CALCCHECKSUM = 4;
		/// <summary>
		/// Continous usage / lifetime information
		/// </summary>
        public const byte MAJOR_VERSION = 5;
		/// <summary>
		/// Minor part of the version, read together with MAJOR_VERSION.
		/// </summary>
		public const byte MINOR_VERSION = 6;
	}
}
