using PCSC;

namespace ARMBoard
{
	/// <summary>
	/// Defines an enumeration of IO lines
	/// * Description
	/// * 	Operation was performed
	///   Off	De-activate (low/high inactive) or power down
	///   On	Activate (low/high active) or power up
	///   Low	Activate (transition low) or trigger low
	///   High	De-activate (transition high) or trigger high
	///   Pulse	Activate [no default timeout available] or trigger (low-high-low) 
	/// * HW IO Configuration actions
	/// * Note	Parameters fixed/changeable: HW and FW dependend
	/// 
	///   Set	Set
	///   Get	Get
	///   Auto	Auto Ctrl Enable
	///   Wai	Wait until HW condition met	nWAI
	/// </summary>
	public class IoLineCtlAction
	{
		/// <summary>
		/// Operation should be thought of as "off"
		/// </summary>
		public const byte OFF = 0;
		/// <summary>
		/// Operation should be thought of as "on"
		/// </summary>
		public const byte ON = 1;
		/// <summary>
		/// Operation should be thought of as "low"
		/// </summary>
		public const byte LOW = 0;
		/// <summary>
		/// Operation should be thought of as "high"
		/// </summary>
		public const byte HIGH = 1;
		/// <summary>
		/// Operation should be thought of as "pulse"
		/// </summary>
		public const byte PULSE = 2;
		/// <summary>
		/// Operation should be thought of as "set"
		/// </summary>
		public const byte SET = 3;
		/// <summary>
		/// Operation should be thought of as "get"
		/// </summary>
		public const byte GET = 4;
		/// <summary>
		/// Operation should be thought of as "auto"
		/// </summary>
		public const byte AUTO = 5;
		/// <summary>
		/// Operation should be thought of as "enable"
		/// </summary>
		public const byte ACT_ENABLE_F = 6;
		/// <summary>
		/// Operation should be thought of as "disable"
		/// </summary>
		public const byte ACT_DISABLE_F = 7;
		/// <summary>
		/// Operation should be thought of as "Change direction to output/input"
		/// </summary>
		public const byte CHDIR = 8;
		/// <summary>
		/// Nothing
		/// </summary>
		public const byte VOID = 0xFF;
	}
}
