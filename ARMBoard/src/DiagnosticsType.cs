using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines the contents of the diagnostics buffer
	/// </summary>
	public class DiagnosticsType
	{
		/// <summary>
		/// Selectors for the content placed into the diagnostics buffer; the values must match what
		/// the board expects.
		/// </summary>
		public const byte DIAGNOSTIC_RESPONSIVENESS = 0;
		public const byte GET_VBOARD = 1;
		public const byte GET_VDUT = 2;
		public const byte GET_STACKED_REG = 3;
		public const byte GET_EVENTS = 4;


	}
}
