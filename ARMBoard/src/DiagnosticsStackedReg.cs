/*
 * Gives the byte offsets of the registers saved in one stacked register record, four bytes per
 * register.
 */
using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Contains the length in bytes of one stacked regiser set.
	/// </summary>
	public class DiagnosticsStackedReg
	{
		/// <summary>
		/// This is one 4-byte word. The offsets below run from 0 to 32, so the nine registers span
		/// 36 bytes.
		/// </summary>
		public const byte STACKED_REG_SIZE      = (1 * 4);
		public const byte STACKED_POS_SP        = (0 * 4);
		public const byte STACKED_POS_R0        = (1 * 4);
		public const byte STACKED_POS_R1        = (2 * 4);
		public const byte STACKED_POS_R2        = (3 * 4);
		public const byte STACKED_POS_R3        = (4 * 4);
		public const byte STACKED_POS_R12       = (5 * 4);
		public const byte STACKED_POS_LR        = (6 * 4);
		public const byte STACKED_POS_PC        = (7 * 4);
		public const byte STACKED_POS_PSR       = (8 * 4);
	}
}
