/*
 * Describes a chip's registers as numeric constants, one address per register plus a mask and bit
 * position per field, and declares the native entry points the class uses to drive that chip. The
 * managed fields hold byte buffers with their GCHandles, the native state block, and a
 * register-configuration array. Every extern takes the native state first, by reference for Init
 * and as an IntPtr elsewhere. Each extern returns a UInt16 status, and several hand back pointers
 * into unmanaged memory that must be copied out. Size queries come before the init or retrieve
 * calls that use their counts.
 */
#region using

using System;
using System.Runtime.InteropServices;

#endregion

namespace BraviNor.Hal
{
    public partial class Pn5180 : Generic
    {
        #region Constants

        /// <summary>
        /// Fallback timeout for waits on the chip when the caller gives none. The unit is not fixed
        /// here, so check the native side before changing it.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 150;
        /// <summary>
        /// Count of shadowed values kept per instance. Any array sized by this must keep exactly
        /// this many entries.
        /// </summary>
        public const int SHADOW_COUNT = 16;
        /// <summary>
        /// Size of one instruction buffer. Payloads passed to the instruction entry points must fit
        /// within this many bytes, including any header the native side adds.
        /// </summary>
        public const int INSTR_BUFFER_SIZE = 262;

        /// <summary>
        /// Every register below follows one scheme. X is the register address, X_&lt;FIELD&gt;_MASK
        /// covers the field's bits, and X_&lt;FIELD&gt;_POS is the index of the mask's lowest set
        /// bit. A field value is read as (reg &amp; MASK) &gt;&gt; POS and written as (reg &amp;
        /// ~MASK) | ((v &lt;&lt; POS) &amp; MASK). For example, reg 0x0000020B gives COMMAND =
        /// 0x20B &amp; 0x7 = 3.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG = 0x00;
        /// <summary>
        /// AUTOCOLL_STATE_A is the highest field in SYSTEM_CONFIG. Reading it gives (reg &amp;
        /// 0x200) &gt;&gt; 9, so 0x0000020B yields 1 and 0x0000000B yields 0.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_AUTOCOLL_STATE_A_POS = 9;
        /// <summary>
        /// This one-bit mask is inside SYSTEM_CONFIG_MASK, because 0x200 &amp; 0x26F = 0x200. A
        /// masked write can therefore carry this bit.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_AUTOCOLL_STATE_A_MASK = 0x00000200;
        /// <summary>
        /// The soft-reset bit is left out of SYSTEM_CONFIG_MASK, so a write built from that mask
        /// cannot trigger a reset by accident.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_SOFT_RESET_POS = 8;
        /// <summary>
        /// Setting the reset bit on purpose means OR-ing this mask in separately. For example, 0x0B
        /// | 0x100 = 0x10B, a value that SYSTEM_CONFIG_MASK would strip back to 0x0B.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_SOFT_RESET_MASK = 0x00000100;
        /// <summary>
        /// Bit 7 is reserved and 0x80 &amp; 0x26F = 0, so any value ANDed with SYSTEM_CONFIG_MASK
        /// has this bit cleared.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_RESERVED_POS = 7;
        public const UInt32 SYSTEM_CONFIG_RESERVED_MASK = 0x00000080;
        /// <summary>
        /// MFC_CRYPTO_ON is a single bit that SYSTEM_CONFIG_MASK keeps, since 0x40 is one of the
        /// bits of 0x26F.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_MFC_CRYPTO_ON_POS = 6;
        public const UInt32 SYSTEM_CONFIG_MFC_CRYPTO_ON_MASK = 0x00000040;
        /// <summary>
        /// PRBS_TYPE at bit 5 is the field just above the reserved bit 4. It is kept by the
        /// register mask (0x20 &amp; 0x26F = 0x20).
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_PRBS_TYPE_POS = 5;
        public const UInt32 SYSTEM_CONFIG_PRBS_TYPE_MASK = 0x00000020;
        /// <summary>
        /// RESERVED1 is the second reserved bit in SYSTEM_CONFIG. Like bit 7, it is dropped when a
        /// value passes through SYSTEM_CONFIG_MASK.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_RESERVED1_POS = 4;
        public const UInt32 SYSTEM_CONFIG_RESERVED1_MASK = 0x00000010;
        /// <summary>
        /// START_SEND sits directly above the 3-bit COMMAND field. Writing COMMAND with its own
        /// mask therefore leaves this bit untouched.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_START_SEND_POS = 3;
        public const UInt32 SYSTEM_CONFIG_START_SEND_MASK = 0x00000008;
        /// <summary>
        /// COMMAND is a 3-bit field at bit 0, so values 0 to 7 are the only ones it can hold.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_COMMAND_POS = 0;
        /// <summary>
        /// To change COMMAND, clear it with ~MASK and OR in the shifted value. For example, reg
        /// 0x20B with command 5 becomes (0x20B &amp; ~0x7) | 5 = 0x208 | 5 = 0x20D, and bit 9 is
        /// kept.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_COMMAND_MASK = 0x00000007;
        /// <summary>
        /// 0x26F covers bits 0-3, 5, 6 and 9. It leaves out RESERVED1 (bit 4), RESERVED (bit 7) and
        /// SOFT_RESET (bit 8). Keep this mask in line with the field masks above whenever a field
        /// changes.
        /// </summary>
        public const UInt32 SYSTEM_CONFIG_MASK = 0x0000026F;

        /// <summary>
        /// Each enable bit sits at the same position as its flag in IRQ_STATUS and its clear bit in
        /// IRQ_SET_CLEAR. A single bit value can therefore enable, test and clear one interrupt.
        /// </summary>
        public const UInt32 IRQ_ENABLE = 0x01;
        /// <summary>
        /// The temperature-sensor enable is the highest enable bit. Its value 0x10000 equals
        /// IRQ_STATUS_TEMPSENS_ERROR_IRQ_STATUS_MASK, so the same number tests the flag after
        /// enabling it.
        /// </summary>
        public const UInt32 IRQ_ENABLE_TEMPSENS_ERROR_IRQ_ENABLE_POS = 16;
        public const UInt32 IRQ_ENABLE_TEMPSENS_ERROR_IRQ_ENABLE_MASK = 0x00010000;
        /// <summary>
        /// RX_SC_DET and RX_SOF_DET occupy bits 15 and 14. Enabling both at once takes 0x8000 |
        /// 0x4000 = 0xC000.
        /// </summary>
        public const UInt32 IRQ_ENABLE_RX_SC_DET_IRQ_SET_ENABLE_POS = 15;
        public const UInt32 IRQ_ENABLE_RX_SC_DET_IRQ_SET_ENABLE_MASK = 0x00008000;
        public const UInt32 IRQ_ENABLE_RX_SOF_DET_IRQ_SET_ENABLE_POS = 14;
        public const UInt32 IRQ_ENABLE_RX_SOF_DET_IRQ_SET_ENABLE_MASK = 0x00004000;
        /// <summary>
        /// TIMER2 enable at bit 13 is the top of a three-bit run that holds one enable per timer.
        /// </summary>
        public const UInt32 IRQ_ENABLE_TIMER2_IRQ_SET_ENABLE_POS = 13;
        public const UInt32 IRQ_ENABLE_TIMER2_IRQ_SET_ENABLE_MASK = 0x00002000;
        public const UInt32 IRQ_ENABLE_TIMER1_IRQ_SET_ENABLE_POS = 12;
        public const UInt32 IRQ_ENABLE_TIMER1_IRQ_SET_ENABLE_MASK = 0x00001000;
        /// <summary>
        /// Timer n's enable mask equals 0x800 &lt;&lt; n. For example, n = 1 gives 0x1000 and n = 2
        /// gives 0x2000, matching TIMER1 and TIMER2 above.
        /// </summary>
        public const UInt32 IRQ_ENABLE_TIMER0_IRQ_SET_ENABLE_POS = 11;
        public const UInt32 IRQ_ENABLE_TIMER0_IRQ_SET_ENABLE_MASK = 0x00000800;
        /// <summary>
        /// RF_ACTIVE_ERROR at bit 10 has its status flag at the same position, 0x400 in IRQ_STATUS.
        /// </summary>
        public const UInt32 IRQ_ENABLE_RF_ACTIVE_ERROR_IRQ_SET_ENABLE_POS = 10;
        public const UInt32 IRQ_ENABLE_RF_ACTIVE_ERROR_IRQ_SET_ENABLE_MASK = 0x00000400;
        /// <summary>
        /// TX_RFON and TX_RFOFF sit on adjacent bits 9 and 8. Enabling both edges needs 0x300.
        /// </summary>
        public const UInt32 IRQ_ENABLE_TX_RFON_IRQ_SET_ENABLE_POS = 9;
        public const UInt32 IRQ_ENABLE_TX_RFON_IRQ_SET_ENABLE_MASK = 0x00000200;
        public const UInt32 IRQ_ENABLE_TX_RFOFF_IRQ_SET_ENABLE_POS = 8;
        public const UInt32 IRQ_ENABLE_TX_RFOFF_IRQ_SET_ENABLE_MASK = 0x00000100;
        /// <summary>
        /// RFON_DET and RFOFF_DET at bits 7 and 6 form a second on/off pair, separate from the
        /// TX_RFON/TX_RFOFF pair at bits 9 and 8.
        /// </summary>
        public const UInt32 IRQ_ENABLE_RFON_DET_IRQ_SET_ENABLE_POS = 7;
        public const UInt32 IRQ_ENABLE_RFON_DET_IRQ_SET_ENABLE_MASK = 0x00000080;
        public const UInt32 IRQ_ENABLE_RFOFF_DET_IRQ_SET_ENABLE_POS = 6;
        public const UInt32 IRQ_ENABLE_RFOFF_DET_IRQ_SET_ENABLE_MASK = 0x00000040;
        /// <summary>
        /// STATE_CHANGE, CARD_ACTIVATED and MODE_DETECTED occupy bits 5, 4 and 3. Together they
        /// form the mask 0x38.
        /// </summary>
        public const UInt32 IRQ_ENABLE_STATE_CHANGE_IRQ_SET_ENABLE_POS = 5;
        public const UInt32 IRQ_ENABLE_STATE_CHANGE_IRQ_SET_ENABLE_MASK = 0x00000020;
        public const UInt32 IRQ_ENABLE_CARD_ACTIVATED_IRQ_SET_ENABLE_POS = 4;
        public const UInt32 IRQ_ENABLE_CARD_ACTIVATED_IRQ_SET_ENABLE_MASK = 0x00000010;
        public const UInt32 IRQ_ENABLE_MODE_DETECTED_IRQ_SET_ENABLE_POS = 3;
        public const UInt32 IRQ_ENABLE_MODE_DETECTED_IRQ_SET_ENABLE_MASK = 0x00000008;
        /// <summary>
        /// IDLE at bit 2 is often combined with the RX/TX bits below. IDLE | RX, for example, is
        /// 0x4 | 0x1 = 0x5.
        /// </summary>
        public const UInt32 IRQ_ENABLE_IDLE_IRQ_SET_ENABLE_POS = 2;
        public const UInt32 IRQ_ENABLE_IDLE_IRQ_SET_ENABLE_MASK = 0x00000004;
        /// <summary>
        /// TX at bit 1 and RX at bit 0 are the two lowest enables. Their status flags carry the
        /// same values 0x2 and 0x1.
        /// </summary>
        public const UInt32 IRQ_ENABLE_TX_IRQ_SET_ENABLE_POS = 1;
        public const UInt32 IRQ_ENABLE_TX_IRQ_SET_ENABLE_MASK = 0x00000002;
        /// <summary>
        /// RX sits at bit 0, so its mask is 1 and its position needs no shift when read.
        /// </summary>
        public const UInt32 IRQ_ENABLE_RX_IRQ_SET_ENABLE_POS = 0;
        /// <summary>
        /// No register-wide mask is defined for IRQ_ENABLE. The 17 enable bits at positions 0-16
        /// together would be 0x0001FFFF.
        /// </summary>
        public const UInt32 IRQ_ENABLE_RX_IRQ_SET_ENABLE_MASK = 0x00000001;

        /// <summary>
        /// IRQ_STATUS has four flags above bit 16 (LPCD, HV error, general error, temp sensor) that
        /// have no matching enable bit in IRQ_ENABLE. Enable bits exist only up to bit 16.
        /// </summary>
        public const UInt32 IRQ_STATUS = 0x02;
        /// <summary>
        /// LPCD is the highest status flag, at bit 19. A status of 0x00080000 has only this flag
        /// set, and no IRQ_ENABLE bit exists for it.
        /// </summary>
        public const UInt32 IRQ_STATUS_LPCD_IRQ_POS = 19;
        public const UInt32 IRQ_STATUS_LPCD_IRQ_MASK = 0x00080000;
        /// <summary>
        /// HV_ERROR at bit 18 and GENERAL_ERROR at bit 17 belong to the group of flags above bit 16
        /// that have no enable. Together they form 0x60000.
        /// </summary>
        public const UInt32 IRQ_STATUS_HV_ERROR_IRQ_POS = 18;
        public const UInt32 IRQ_STATUS_HV_ERROR_IRQ_MASK = 0x00040000;
        public const UInt32 IRQ_STATUS_GENERAL_ERROR_IRQ_POS = 17;
        public const UInt32 IRQ_STATUS_GENERAL_ERROR_IRQ_MASK = 0x00020000;
        /// <summary>
        /// This flag's name ends in _STATUS, unlike its neighbours, but it follows the same
        /// POS/MASK scheme at bit 16.
        /// </summary>
        public const UInt32 IRQ_STATUS_TEMPSENS_ERROR_IRQ_STATUS_POS = 16;
        public const UInt32 IRQ_STATUS_TEMPSENS_ERROR_IRQ_STATUS_MASK = 0x00010000;
        /// <summary>
        /// Bits 0-15 of IRQ_STATUS line up one for one with bits 0-15 of IRQ_ENABLE. (status &amp;
        /// 0xFFFF) therefore gives the subset that also has an enable bit.
        /// </summary>
        public const UInt32 IRQ_STATUS_RX_SC_DET_IRQ_POS = 15;
        public const UInt32 IRQ_STATUS_RX_SC_DET_IRQ_MASK = 0x00008000;
        public const UInt32 IRQ_STATUS_RX_SOF_DET_IRQ_POS = 14;
        public const UInt32 IRQ_STATUS_RX_SOF_DET_IRQ_MASK = 0x00004000;
        /// <summary>
        /// The timer flags sit at bits 11-13 as in IRQ_ENABLE. A status of 0x2800 means timers 0
        /// and 2 have fired: 0x2800 &amp; 0x800 is nonzero and 0x2800 &amp; 0x2000 is nonzero.
        /// </summary>
        public const UInt32 IRQ_STATUS_TIMER2_IRQ_POS = 13;
        public const UInt32 IRQ_STATUS_TIMER2_IRQ_MASK = 0x00002000;
        public const UInt32 IRQ_STATUS_TIMER1_IRQ_POS = 12;
        public const UInt32 IRQ_STATUS_TIMER1_IRQ_MASK = 0x00001000;
        public const UInt32 IRQ_STATUS_TIMER0_IRQ_POS = 11;
        public const UInt32 IRQ_STATUS_TIMER0_IRQ_MASK = 0x00000800;
        /// <summary>
        /// RF_ACTIVE_ERROR at bit 10 is a single flag. RF_STATUS_RF_ACTIVE_ERROR_CAUSE holds a
        /// 3-bit cause code for the same error kind.
        /// </summary>
        public const UInt32 IRQ_STATUS_RF_ACTIVE_ERROR_IRQ_POS = 10;
        public const UInt32 IRQ_STATUS_RF_ACTIVE_ERROR_IRQ_MASK = 0x00000400;
        public const UInt32 IRQ_STATUS_TX_RFON_IRQ_POS = 9;
        public const UInt32 IRQ_STATUS_TX_RFON_IRQ_MASK = 0x00000200;
        public const UInt32 IRQ_STATUS_TX_RFOFF_IRQ_POS = 8;
        public const UInt32 IRQ_STATUS_TX_RFOFF_IRQ_MASK = 0x00000100;
        public const UInt32 IRQ_STATUS_RFON_DET_IRQ_POS = 7;
        public const UInt32 IRQ_STATUS_RFON_DET_IRQ_MASK = 0x00000080;
        public const UInt32 IRQ_STATUS_RFOFF_DET_IRQ_POS = 6;
        public const UInt32 IRQ_STATUS_RFOFF_DET_IRQ_MASK = 0x00000040;
        /// <summary>
        /// STATE_CHANGE at bit 5 reads as (status &amp; 0x20) &gt;&gt; 5, giving 0 or 1.
        /// </summary>
        public const UInt32 IRQ_STATUS_STATE_CHANGE_IRQ_POS = 5;
        public const UInt32 IRQ_STATUS_STATE_CHANGE_IRQ_MASK = 0x00000020;
        public const UInt32 IRQ_STATUS_CARD_ACTIVATED_IRQ_POS = 4;
        public const UInt32 IRQ_STATUS_CARD_ACTIVATED_IRQ_MASK = 0x00000010;
        public const UInt32 IRQ_STATUS_MODE_DETECTED_IRQ_POS = 3;
        public const UInt32 IRQ_STATUS_MODE_DETECTED_IRQ_MASK = 0x00000008;
        /// <summary>
        /// IDLE at bit 2 is a flag like the others. A status of 0x5 reports IDLE and RX together.
        /// </summary>
        public const UInt32 IRQ_STATUS_IDLE_IRQ_POS = 2;
        public const UInt32 IRQ_STATUS_IDLE_IRQ_MASK = 0x00000004;
        /// <summary>
        /// TX and RX at bits 1 and 0 can be set at the same time. A status of 0x3 carries both, so
        /// test each mask on its own.
        /// </summary>
        public const UInt32 IRQ_STATUS_TX_IRQ_POS = 1;
        public const UInt32 IRQ_STATUS_TX_IRQ_MASK = 0x00000002;
        /// <summary>
        /// RX is the lowest flag. (status &amp; 1) != 0 tests it with no shift needed.
        /// </summary>
        public const UInt32 IRQ_STATUS_RX_IRQ_POS = 0;
        /// <summary>
        /// Each status flag is one bit, so combined waits OR the masks. Waiting on RX or a TIMER1
        /// timeout, for example, uses 0x1 | 0x1000 = 0x1001.
        /// </summary>
        public const UInt32 IRQ_STATUS_RX_IRQ_MASK = 0x00000001;
        /// <summary>
        /// 0x000FFFFF covers all 20 status flags, bits 0-19. A status value ANDed with this mask
        /// keeps every defined flag.
        /// </summary>
        public const UInt32 IRQ_STATUS_MASK = 0x000FFFFF;

        /// <summary>
        /// Writing a 1 at a flag's position clears that flag in IRQ_STATUS. The positions match
        /// IRQ_STATUS one for one, so (status &amp; IRQ_STATUS_MASK) written here clears every flag
        /// that was seen.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR = 0x03;
        /// <summary>
        /// Each CLR mask equals the STATUS mask at the same name. Clearing LPCD alone writes
        /// 0x80000 to IRQ_SET_CLEAR.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_LPCD_IRQ_CLR_POS = 19;
        public const UInt32 IRQ_SET_CLEAR_LPCD_IRQ_CLR_MASK = 0x00080000;
        public const UInt32 IRQ_SET_CLEAR_HV_ERROR_IRQ_CLR_POS = 18;
        public const UInt32 IRQ_SET_CLEAR_HV_ERROR_IRQ_CLR_MASK = 0x00040000;
        /// <summary>
        /// The error-clear bits 16-18 together are 0x70000. Writing that value clears HV, general
        /// and temperature-sensor errors in one write.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_GENERAL_ERROR_IRQ_CLR_POS = 17;
        public const UInt32 IRQ_SET_CLEAR_GENERAL_ERROR_IRQ_CLR_MASK = 0x00020000;
        public const UInt32 IRQ_SET_CLEAR_TEMPSENS_ERROR_IRQ_CLR_POS = 16;
        public const UInt32 IRQ_SET_CLEAR_TEMPSENS_ERROR_IRQ_CLR_MASK = 0x00010000;
        public const UInt32 IRQ_SET_CLEAR_RX_SC_DET_IRQ_CLR_POS = 15;
        public const UInt32 IRQ_SET_CLEAR_RX_SC_DET_IRQ_CLR_MASK = 0x00008000;
        public const UInt32 IRQ_SET_CLEAR_RX_SOF_DET_IRQ_CLR_POS = 14;
        public const UInt32 IRQ_SET_CLEAR_RX_SOF_DET_IRQ_CLR_MASK = 0x00004000;
        /// <summary>
        /// Timer clear bits follow the same 0x800 &lt;&lt; n pattern as the enables and flags.
        /// Clearing timer 1 writes 0x1000.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_TIMER2_IRQ_CLR_POS = 13;
        public const UInt32 IRQ_SET_CLEAR_TIMER2_IRQ_CLR_MASK = 0x00002000;
        public const UInt32 IRQ_SET_CLEAR_TIMER1_IRQ_CLR_POS = 12;
        public const UInt32 IRQ_SET_CLEAR_TIMER1_IRQ_CLR_MASK = 0x00001000;
        public const UInt32 IRQ_SET_CLEAR_TIMER0_IRQ_CLR_POS = 11;
        public const UInt32 IRQ_SET_CLEAR_TIMER0_IRQ_CLR_MASK = 0x00000800;
        public const UInt32 IRQ_SET_CLEAR_RF_ACTIVE_ERROR_IRQ_CLR_POS = 10;
        public const UInt32 IRQ_SET_CLEAR_RF_ACTIVE_ERROR_IRQ_CLR_MASK = 0x00000400;
        /// <summary>
        /// TX_RFON and TX_RFOFF clears at bits 9 and 8 mirror the enable and status pair.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_TX_RFON_IRQ_CLR_POS = 9;
        public const UInt32 IRQ_SET_CLEAR_TX_RFON_IRQ_CLR_MASK = 0x00000200;
        public const UInt32 IRQ_SET_CLEAR_TX_RFOFF_IRQ_CLR_POS = 8;
        public const UInt32 IRQ_SET_CLEAR_TX_RFOFF_IRQ_CLR_MASK = 0x00000100;
        public const UInt32 IRQ_SET_CLEAR_RFON_DET_IRQ_CLR_POS = 7;
        public const UInt32 IRQ_SET_CLEAR_RFON_DET_IRQ_CLR_MASK = 0x00000080;
        public const UInt32 IRQ_SET_CLEAR_RFOFF_DET_IRQ_CLR_POS = 6;
        public const UInt32 IRQ_SET_CLEAR_RFOFF_DET_IRQ_CLR_MASK = 0x00000040;
        /// <summary>
        /// STATE_CHANGE clear at bit 5 takes value 0x20, the same as its status mask.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_STATE_CHANGE_IRQ_CLR_POS = 5;
        public const UInt32 IRQ_SET_CLEAR_STATE_CHANGE_IRQ_CLR_MASK = 0x00000020;
        public const UInt32 IRQ_SET_CLEAR_CARD_ACTIVATED_IRQ_CLR_POS = 4;
        public const UInt32 IRQ_SET_CLEAR_CARD_ACTIVATED_IRQ_CLR_MASK = 0x00000010;
        public const UInt32 IRQ_SET_CLEAR_MODE_DETECTED_IRQ_CLR_POS = 3;
        public const UInt32 IRQ_SET_CLEAR_MODE_DETECTED_IRQ_CLR_MASK = 0x00000008;
        public const UInt32 IRQ_SET_CLEAR_IDLE_IRQ_CLR_POS = 2;
        public const UInt32 IRQ_SET_CLEAR_IDLE_IRQ_CLR_MASK = 0x00000004;
        /// <summary>
        /// Clearing both TX and RX writes 0x2 | 0x1 = 0x3 to IRQ_SET_CLEAR. Flags not named in the
        /// write are not affected by it.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_TX_IRQ_CLR_POS = 1;
        public const UInt32 IRQ_SET_CLEAR_TX_IRQ_CLR_MASK = 0x00000002;
        /// <summary>
        /// Since bit 0 is RX, writing 1 clears only the RX flag.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_RX_IRQ_CLR_POS = 0;
        /// <summary>
        /// No IRQ_SET_CLEAR_MASK is defined. IRQ_STATUS_MASK (0x000FFFFF) covers the same twenty
        /// positions and can serve for a clear-all value.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_RX_IRQ_CLR_MASK = 0x00000001;

        /// <summary>
        /// TRANSCEIVER_CONFIG holds a 6-bit trigger selector above four single-bit flags. Its
        /// register mask 0x3FF covers all ten bits with no gap.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG = 0x04;
        /// <summary>
        /// The selector starts at bit 4. A selector value of 0x21 is written as 0x21 &lt;&lt; 4 =
        /// 0x210, which stays inside the field mask 0x3F0.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_STATE_TRIGGER_SELECT_POS = 4;
        /// <summary>
        /// STATE_TRIGGER_SELECT is 6 bits wide (bits 4-9), so it can hold values 0 to 63.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_STATE_TRIGGER_SELECT_MASK = 0x000003F0;
        /// <summary>
        /// TX_SKIP_SEND_ENABLE at bit 3 sits directly below the trigger selector. Writing the
        /// selector with its mask leaves this bit as it was.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_TX_SKIP_SEND_ENABLE_POS = 3;
        public const UInt32 TRANSCEIVER_CONFIG_TX_SKIP_SEND_ENABLE_MASK = 0x00000008;
        /// <summary>
        /// TX_FRAMESTEP_ENABLE is a single bit at position 2. Its value is 0x4.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_TX_FRAMESTEP_ENABLE_POS = 2;
        public const UInt32 TRANSCEIVER_CONFIG_TX_FRAMESTEP_ENABLE_MASK = 0x00000004;
        /// <summary>
        /// RX_MULTIPLE_ENABLE at bit 1 is written as v &lt;&lt; 1 for v in 0 or 1.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_RX_MULTIPLE_ENABLE_POS = 1;
        public const UInt32 TRANSCEIVER_CONFIG_RX_MULTIPLE_ENABLE_MASK = 0x00000002;
        /// <summary>
        /// INITIATOR at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_INITIATOR_POS = 0;
        public const UInt32 TRANSCEIVER_CONFIG_INITIATOR_MASK = 0x00000001;
        /// <summary>
        /// 0x3FF covers bits 0-9, the trigger select plus the four single-bit flags below it.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_MASK = 0x000003FF;

        /// <summary>
        /// PADCONFIG holds one direction bit per GPIO. GPIO n sits at bit n - 1, so GPIO4 uses 1
        /// &lt;&lt; 3 = 0x08.
        /// </summary>
        public const UInt32 PADCONFIG_REG = 0x05;
        /// <summary>
        /// Bit 7 is the only bit here that is not a GPIO direction. That is why PADCONFIG_REG_MASK
        /// is 0xFF while PADIN and PADOUT use 0x7F.
        /// </summary>
        public const UInt32 PADCONFIG_REG_EN_SLEW_RATE_CONTROL_POS = 7;
        public const UInt32 PADCONFIG_REG_EN_SLEW_RATE_CONTROL_MASK = 0x00000080;
        /// <summary>
        /// GPIO7 direction at bit 6 is the highest GPIO bit. Its mask 0x40 matches
        /// PADIN_REG_GPIO7_IN_VAL_MASK and PADOUT_REG_GPIO7_OUT_VAL_MASK.
        /// </summary>
        public const UInt32 PADCONFIG_REG_GPIO7_DIR_POS = 6;
        public const UInt32 PADCONFIG_REG_GPIO7_DIR_MASK = 0x00000040;
        public const UInt32 PADCONFIG_REG_GPIO6_DIR_POS = 5;
        public const UInt32 PADCONFIG_REG_GPIO6_DIR_MASK = 0x00000020;
        public const UInt32 PADCONFIG_REG_GPIO5_DIR_POS = 4;
        public const UInt32 PADCONFIG_REG_GPIO5_DIR_MASK = 0x00000010;
        public const UInt32 PADCONFIG_REG_GPIO4_DIR_POS = 3;
        public const UInt32 PADCONFIG_REG_GPIO4_DIR_MASK = 0x00000008;
        public const UInt32 PADCONFIG_REG_GPIO3_DIR_POS = 2;
        public const UInt32 PADCONFIG_REG_GPIO3_DIR_MASK = 0x00000004;
        public const UInt32 PADCONFIG_REG_GPIO2_DIR_POS = 1;
        public const UInt32 PADCONFIG_REG_GPIO2_DIR_MASK = 0x00000002;
        /// <summary>
        /// GPIO1 direction at bit 0 has mask 1. Making GPIO1 and GPIO2 the same direction touches
        /// 0x03.
        /// </summary>
        public const UInt32 PADCONFIG_REG_GPIO1_DIR_POS = 0;
        public const UInt32 PADCONFIG_REG_GPIO1_DIR_MASK = 0x00000001;
        /// <summary>
        /// 0xFF covers GPIO1-7 directions and the slew-rate bit, so a value ANDed with it keeps all
        /// eight defined bits.
        /// </summary>
        public const UInt32 PADCONFIG_REG_MASK = 0x000000FF;

        /// <summary>
        /// PADIN holds one input value per GPIO, laid out as in PADCONFIG. For example, reg 0x45
        /// (binary 1000101) means GPIO1, GPIO3 and GPIO7 read high.
        /// </summary>
        public const UInt32 PADIN_REG = 0x06;
        /// <summary>
        /// GPIO7 at bit 6 reads as (reg &amp; 0x40) &gt;&gt; 6.
        /// </summary>
        public const UInt32 PADIN_REG_GPIO7_IN_VAL_POS = 6;
        public const UInt32 PADIN_REG_GPIO7_IN_VAL_MASK = 0x00000040;
        public const UInt32 PADIN_REG_GPIO6_IN_VAL_POS = 5;
        public const UInt32 PADIN_REG_GPIO6_IN_VAL_MASK = 0x00000020;
        public const UInt32 PADIN_REG_GPIO5_IN_VAL_POS = 4;
        public const UInt32 PADIN_REG_GPIO5_IN_VAL_MASK = 0x00000010;
        public const UInt32 PADIN_REG_GPIO4_IN_VAL_POS = 3;
        public const UInt32 PADIN_REG_GPIO4_IN_VAL_MASK = 0x00000008;
        public const UInt32 PADIN_REG_GPIO3_IN_VAL_POS = 2;
        public const UInt32 PADIN_REG_GPIO3_IN_VAL_MASK = 0x00000004;
        public const UInt32 PADIN_REG_GPIO2_IN_VAL_POS = 1;
        public const UInt32 PADIN_REG_GPIO2_IN_VAL_MASK = 0x00000002;
        /// <summary>
        /// GPIO1 input value at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 PADIN_REG_GPIO1_IN_VAL_POS = 0;
        public const UInt32 PADIN_REG_GPIO1_IN_VAL_MASK = 0x00000001;
        /// <summary>
        /// PADIN and PADOUT use 7 bits (GPIO1-7 at bits 0-6). PADCONFIG uses 8, because bit 7 there
        /// holds the slew-rate enable rather than a GPIO.
        /// </summary>
        public const UInt32 PADIN_REG_MASK = 0x0000007F;

        /// <summary>
        /// PADOUT uses the same GPIO n at bit n - 1 layout as PADIN. Driving GPIO3 high sets 1
        /// &lt;&lt; 2 = 0x04.
        /// </summary>
        public const UInt32 PADOUT_REG = 0x07;
        /// <summary>
        /// GPIO7 output at bit 6 has the same mask 0x40 as its input and direction bits.
        /// </summary>
        public const UInt32 PADOUT_REG_GPIO7_OUT_VAL_POS = 6;
        public const UInt32 PADOUT_REG_GPIO7_OUT_VAL_MASK = 0x00000040;
        public const UInt32 PADOUT_REG_GPIO6_OUT_VAL_POS = 5;
        public const UInt32 PADOUT_REG_GPIO6_OUT_VAL_MASK = 0x00000020;
        public const UInt32 PADOUT_REG_GPIO5_OUT_VAL_POS = 4;
        public const UInt32 PADOUT_REG_GPIO5_OUT_VAL_MASK = 0x00000010;
        public const UInt32 PADOUT_REG_GPIO4_OUT_VAL_POS = 3;
        public const UInt32 PADOUT_REG_GPIO4_OUT_VAL_MASK = 0x00000008;
        public const UInt32 PADOUT_REG_GPIO3_OUT_VAL_POS = 2;
        public const UInt32 PADOUT_REG_GPIO3_OUT_VAL_MASK = 0x00000004;
        public const UInt32 PADOUT_REG_GPIO2_OUT_VAL_POS = 1;
        public const UInt32 PADOUT_REG_GPIO2_OUT_VAL_MASK = 0x00000002;
        /// <summary>
        /// GPIO1 output at bit 0. Setting GPIO1 and GPIO7 together gives 0x41.
        /// </summary>
        public const UInt32 PADOUT_REG_GPIO1_OUT_VAL_POS = 0;
        public const UInt32 PADOUT_REG_GPIO1_OUT_VAL_MASK = 0x00000001;
        /// <summary>
        /// 0x7F covers GPIO1-7 only, so bit 7 falls outside every write built with this mask.
        /// </summary>
        public const UInt32 PADOUT_REG_MASK = 0x0000007F;

        /// <summary>
        /// The three timers use consecutive addresses per kind. For timer n, status is 0x08 + n,
        /// reload is 0x0B + n and config is 0x0E + n, so timer 2's config is 0x10.
        /// </summary>
        public const UInt32 TIMER0_STATUS = 0x08;
        /// <summary>
        /// Bit 20 marks the timer as running. The counter itself is the 20 low bits, so 0x000FFFFF
        /// (1,048,575) is its largest value.
        /// </summary>
        public const UInt32 TIMER0_STATUS_T0_RUNNING_POS = 20;
        /// <summary>
        /// A status of 0x00100064 means the timer is running with value 0x64 = 100, because bit 20
        /// is set and the low 20 bits give 100.
        /// </summary>
        public const UInt32 TIMER0_STATUS_T0_RUNNING_MASK = 0x00100000;
        /// <summary>
        /// The counter field starts at bit 0, so (status &amp; 0x000FFFFF) gives its value with no
        /// shift.
        /// </summary>
        public const UInt32 TIMER0_STATUS_T0_VALUE_POS = 0;
        public const UInt32 TIMER0_STATUS_T0_VALUE_MASK = 0x000FFFFF;
        /// <summary>
        /// 0x001FFFFF is the running flag plus the 20-bit counter.
        /// </summary>
        public const UInt32 TIMER0_STATUS_MASK = 0x001FFFFF;

        /// <summary>
        /// TIMER1_STATUS repeats TIMER0_STATUS with the T1 prefix. Running stays at bit 20 and the
        /// value occupies bits 0-19.
        /// </summary>
        public const UInt32 TIMER1_STATUS = 0x09;
        /// <summary>
        /// Timer 1's running bit at 20 equals TIMER0's, so one mask value 0x00100000 works for any
        /// timer status.
        /// </summary>
        public const UInt32 TIMER1_STATUS_T1_RUNNING_POS = 20;
        public const UInt32 TIMER1_STATUS_T1_RUNNING_MASK = 0x00100000;
        public const UInt32 TIMER1_STATUS_T1_VALUE_POS = 0;
        public const UInt32 TIMER1_STATUS_T1_VALUE_MASK = 0x000FFFFF;
        /// <summary>
        /// Same 21-bit register mask as TIMER0_STATUS_MASK.
        /// </summary>
        public const UInt32 TIMER1_STATUS_MASK = 0x001FFFFF;

        /// <summary>
        /// TIMER2_STATUS follows the same layout at address 0x0A.
        /// </summary>
        public const UInt32 TIMER2_STATUS = 0x0A;
        public const UInt32 TIMER2_STATUS_T2_RUNNING_POS = 20;
        public const UInt32 TIMER2_STATUS_T2_RUNNING_MASK = 0x00100000;
        public const UInt32 TIMER2_STATUS_T2_VALUE_POS = 0;
        public const UInt32 TIMER2_STATUS_T2_VALUE_MASK = 0x000FFFFF;
        /// <summary>
        /// 0x001FFFFF here matches the other two status masks.
        /// </summary>
        public const UInt32 TIMER2_STATUS_MASK = 0x001FFFFF;

        /// <summary>
        /// TIMER0_RELOAD at 0x0B holds one 20-bit field, so the field mask and register mask are
        /// the same number.
        /// </summary>
        public const UInt32 TIMER0_RELOAD = 0x0B;
        /// <summary>
        /// Reload values are 20 bits wide, just like the counter they load. Any higher bits are
        /// dropped by the mask, so 0x00100000 reloads as 0.
        /// </summary>
        public const UInt32 TIMER0_RELOAD_T0_RELOAD_VALUE_POS = 0;
        /// <summary>
        /// The largest reload is 0x000FFFFF = 1,048,575, the same range as the status counter.
        /// </summary>
        public const UInt32 TIMER0_RELOAD_T0_RELOAD_VALUE_MASK = 0x000FFFFF;
        /// <summary>
        /// The register mask equals the field mask because the reload value is the register's only
        /// field.
        /// </summary>
        public const UInt32 TIMER0_RELOAD_MASK = 0x000FFFFF;

        /// <summary>
        /// TIMER1_RELOAD at 0x0C follows the TIMER0_RELOAD layout.
        /// </summary>
        public const UInt32 TIMER1_RELOAD = 0x0C;
        public const UInt32 TIMER1_RELOAD_T1_RELOAD_VALUE_POS = 0;
        public const UInt32 TIMER1_RELOAD_T1_RELOAD_VALUE_MASK = 0x000FFFFF;
        public const UInt32 TIMER1_RELOAD_MASK = 0x000FFFFF;

        /// <summary>
        /// TIMER2_RELOAD at 0x0D completes the reload block that begins at 0x0B.
        /// </summary>
        public const UInt32 TIMER2_RELOAD = 0x0D;
        public const UInt32 TIMER2_RELOAD_T2_RELOAD_VALUE_POS = 0;
        public const UInt32 TIMER2_RELOAD_T2_RELOAD_VALUE_MASK = 0x000FFFFF;
        public const UInt32 TIMER2_RELOAD_MASK = 0x000FFFFF;

        /// <summary>
        /// TIMER0_CONFIG has no reserved gap, so its 21 defined bits fill bits 0-20 and its
        /// register mask is 0x001FFFFF.
        /// </summary>
        public const UInt32 TIMER0_CONFIG = 0x0E;
        /// <summary>
        /// The three TIMERn_CONFIG registers share one layout and differ only in the Tn prefix.
        /// Bits 15-20 are stop triggers, bits 7-14 are start triggers, and bit 6 starts the timer
        /// at once.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RX_STARTED_POS = 20;
        /// <summary>
        /// The six stop triggers at bits 15-20 form the mask 0x1F8000. These are the same stop bits
        /// TimerStart's dwStopCond takes.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RX_STARTED_MASK = 0x00100000;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_TX_STARTED_POS = 19;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_TX_STARTED_MASK = 0x00080000;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_ON_EXT_POS = 18;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_ON_EXT_MASK = 0x00040000;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_OFF_EXT_POS = 17;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_OFF_EXT_MASK = 0x00020000;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_ON_INT_POS = 16;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_ON_INT_MASK = 0x00010000;
        /// <summary>
        /// STOP_ON_RF_OFF_INT at bit 15 is the lowest stop trigger. It sits directly above
        /// START_ON_RX_STARTED at bit 14.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_OFF_INT_POS = 15;
        public const UInt32 TIMER0_CONFIG_T0_STOP_ON_RF_OFF_INT_MASK = 0x00008000;
        /// <summary>
        /// The eight start triggers at bits 7-14 form the mask 0x7F80. This is the start-bit layout
        /// TimerStart's dwStartCond uses.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RX_STARTED_POS = 14;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RX_STARTED_MASK = 0x00004000;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RX_ENDED_POS = 13;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RX_ENDED_MASK = 0x00002000;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_TX_STARTED_POS = 12;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_TX_STARTED_MASK = 0x00001000;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_TX_ENDED_POS = 11;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_TX_ENDED_MASK = 0x00000800;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_ON_EXT_POS = 10;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_ON_EXT_MASK = 0x00000400;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_OFF_EXT_POS = 9;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_OFF_EXT_MASK = 0x00000200;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_ON_INT_POS = 8;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_ON_INT_MASK = 0x00000100;
        /// <summary>
        /// START_ON_RF_OFF_INT at bit 7 is the lowest start trigger, directly above START_NOW at
        /// bit 6.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_OFF_INT_POS = 7;
        public const UInt32 TIMER0_CONFIG_T0_START_ON_RF_OFF_INT_MASK = 0x00000080;
        /// <summary>
        /// START_NOW at bit 6 is separate from the trigger groups, so it can be set alongside any
        /// start or stop triggers.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_START_NOW_POS = 6;
        public const UInt32 TIMER0_CONFIG_T0_START_NOW_MASK = 0x00000040;
        /// <summary>
        /// PRESCALE_SEL is 3 bits at bits 3-5. For example, select 5 is written as 5 &lt;&lt; 3 =
        /// 0x28, which stays inside the mask 0x38.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_PRESCALE_SEL_POS = 3;
        public const UInt32 TIMER0_CONFIG_T0_PRESCALE_SEL_MASK = 0x00000038;
        /// <summary>
        /// MODE_SEL is a single bit at position 2, so its value is 0 or 1.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_MODE_SEL_POS = 2;
        public const UInt32 TIMER0_CONFIG_T0_MODE_SEL_MASK = 0x00000004;
        /// <summary>
        /// RELOAD_ENABLE is a single bit at position 1, written as v &lt;&lt; 1.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_RELOAD_ENABLE_POS = 1;
        public const UInt32 TIMER0_CONFIG_T0_RELOAD_ENABLE_MASK = 0x00000002;
        /// <summary>
        /// A config that enables the timer, starts it now and picks prescale 5 is 0x01 | 0x40 | (5
        /// &lt;&lt; 3) = 0x01 | 0x40 | 0x28 = 0x69.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_T0_ENABLE_POS = 0;
        public const UInt32 TIMER0_CONFIG_T0_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// Because the stop, start, prescale, mode, reload and enable bits tile bits 0-20 without
        /// gaps, this mask keeps every defined field.
        /// </summary>
        public const UInt32 TIMER0_CONFIG_MASK = 0x001FFFFF;

        /// <summary>
        /// TIMER1_CONFIG has the same bit positions as TIMER0_CONFIG. The T1 and T0 constants of
        /// the same field therefore hold equal numbers.
        /// </summary>
        public const UInt32 TIMER1_CONFIG = 0x0F;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RX_STARTED_POS = 20;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RX_STARTED_MASK = 0x00100000;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_TX_STARTED_POS = 19;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_TX_STARTED_MASK = 0x00080000;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_ON_EXT_POS = 18;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_ON_EXT_MASK = 0x00040000;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_OFF_EXT_POS = 17;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_OFF_EXT_MASK = 0x00020000;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_ON_INT_POS = 16;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_ON_INT_MASK = 0x00010000;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_OFF_INT_POS = 15;
        public const UInt32 TIMER1_CONFIG_T1_STOP_ON_RF_OFF_INT_MASK = 0x00008000;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RX_STARTED_POS = 14;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RX_STARTED_MASK = 0x00004000;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RX_ENDED_POS = 13;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RX_ENDED_MASK = 0x00002000;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_TX_STARTED_POS = 12;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_TX_STARTED_MASK = 0x00001000;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_TX_ENDED_POS = 11;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_TX_ENDED_MASK = 0x00000800;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_ON_EXT_POS = 10;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_ON_EXT_MASK = 0x00000400;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_OFF_EXT_POS = 9;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_OFF_EXT_MASK = 0x00000200;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_ON_INT_POS = 8;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_ON_INT_MASK = 0x00000100;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_OFF_INT_POS = 7;
        public const UInt32 TIMER1_CONFIG_T1_START_ON_RF_OFF_INT_MASK = 0x00000080;
        /// <summary>
        /// START_NOW for timer 1 is again 0x40, the same as for timer 0.
        /// </summary>
        public const UInt32 TIMER1_CONFIG_T1_START_NOW_POS = 6;
        public const UInt32 TIMER1_CONFIG_T1_START_NOW_MASK = 0x00000040;
        public const UInt32 TIMER1_CONFIG_T1_PRESCALE_SEL_POS = 3;
        public const UInt32 TIMER1_CONFIG_T1_PRESCALE_SEL_MASK = 0x00000038;
        public const UInt32 TIMER1_CONFIG_T1_MODE_SEL_POS = 2;
        public const UInt32 TIMER1_CONFIG_T1_MODE_SEL_MASK = 0x00000004;
        public const UInt32 TIMER1_CONFIG_T1_RELOAD_ENABLE_POS = 1;
        public const UInt32 TIMER1_CONFIG_T1_RELOAD_ENABLE_MASK = 0x00000002;
        public const UInt32 TIMER1_CONFIG_T1_ENABLE_POS = 0;
        public const UInt32 TIMER1_CONFIG_T1_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// Identical to TIMER0_CONFIG_MASK, 0x001FFFFF.
        /// </summary>
        public const UInt32 TIMER1_CONFIG_MASK = 0x001FFFFF;

        /// <summary>
        /// TIMER2_CONFIG at 0x10 is the last timer config and repeats the shared layout.
        /// </summary>
        public const UInt32 TIMER2_CONFIG = 0x10;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RX_STARTED_POS = 20;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RX_STARTED_MASK = 0x00100000;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_TX_STARTED_POS = 19;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_TX_STARTED_MASK = 0x00080000;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_ON_EXT_POS = 18;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_ON_EXT_MASK = 0x00040000;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_OFF_EXT_POS = 17;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_OFF_EXT_MASK = 0x00020000;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_ON_INT_POS = 16;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_ON_INT_MASK = 0x00010000;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_OFF_INT_POS = 15;
        public const UInt32 TIMER2_CONFIG_T2_STOP_ON_RF_OFF_INT_MASK = 0x00008000;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RX_STARTED_POS = 14;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RX_STARTED_MASK = 0x00004000;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RX_ENDED_POS = 13;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RX_ENDED_MASK = 0x00002000;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_TX_STARTED_POS = 12;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_TX_STARTED_MASK = 0x00001000;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_TX_ENDED_POS = 11;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_TX_ENDED_MASK = 0x00000800;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_ON_EXT_POS = 10;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_ON_EXT_MASK = 0x00000400;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_OFF_EXT_POS = 9;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_OFF_EXT_MASK = 0x00000200;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_ON_INT_POS = 8;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_ON_INT_MASK = 0x00000100;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_OFF_INT_POS = 7;
        public const UInt32 TIMER2_CONFIG_T2_START_ON_RF_OFF_INT_MASK = 0x00000080;
        public const UInt32 TIMER2_CONFIG_T2_START_NOW_POS = 6;
        public const UInt32 TIMER2_CONFIG_T2_START_NOW_MASK = 0x00000040;
        /// <summary>
        /// PRESCALE_SEL for timer 2 is 3 bits at bits 3-5, so it holds 0 to 7 like the other two
        /// timers.
        /// </summary>
        public const UInt32 TIMER2_CONFIG_T2_PRESCALE_SEL_POS = 3;
        public const UInt32 TIMER2_CONFIG_T2_PRESCALE_SEL_MASK = 0x00000038;
        public const UInt32 TIMER2_CONFIG_T2_MODE_SEL_POS = 2;
        public const UInt32 TIMER2_CONFIG_T2_MODE_SEL_MASK = 0x00000004;
        public const UInt32 TIMER2_CONFIG_T2_RELOAD_ENABLE_POS = 1;
        public const UInt32 TIMER2_CONFIG_T2_RELOAD_ENABLE_MASK = 0x00000002;
        public const UInt32 TIMER2_CONFIG_T2_ENABLE_POS = 0;
        public const UInt32 TIMER2_CONFIG_T2_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// Same 21-bit config mask as the other timers.
        /// </summary>
        public const UInt32 TIMER2_CONFIG_MASK = 0x001FFFFF;

        /// <summary>
        /// RX_WAIT_CONFIG packs an 8-bit prescaler under a 20-bit wait value. Bits 28-31 fall
        /// outside its register mask.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG = 0x11;
        /// <summary>
        /// The wait value is 20 bits (bits 8-27) above an 8-bit prescaler. For example, value 100
        /// with prescaler 0x7F is written as (100 &lt;&lt; 8) | 0x7F = 0x647F.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG_RX_WAIT_VALUE_POS = 8;
        /// <summary>
        /// The wait value holds up to 0xFFFFF = 1,048,575 before the shift. 0xFFFFF &lt;&lt; 8 =
        /// 0x0FFFFF00, the full mask.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG_RX_WAIT_VALUE_MASK = 0x0FFFFF00;
        /// <summary>
        /// The prescaler starts at bit 0, so its value is simply reg &amp; 0xFF.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG_RX_WAIT_PRESCALER_POS = 0;
        /// <summary>
        /// Eight bits give prescaler values 0 to 255.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG_RX_WAIT_PRESCALER_MASK = 0x000000FF;
        /// <summary>
        /// 0x0FFFFFFF is the wait value and prescaler together. Bits 28-31 are dropped by this
        /// mask.
        /// </summary>
        public const UInt32 RX_WAIT_CONFIG_MASK = 0x0FFFFFFF;

        /// <summary>
        /// CRC_RX_CONFIG holds the receive CRC preset in its top half and parity, alignment and CRC
        /// controls in its low 12 bits.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG = 0x12;
        /// <summary>
        /// A preset of 0x1234 is written as 0x1234 &lt;&lt; 16 = 0x12340000.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_CRC_PRESET_VALUE_POS = 16;
        /// <summary>
        /// The CRC preset is the top 16 bits, so the shift by 16 leaves it in range for any UInt16
        /// preset.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_CRC_PRESET_VALUE_MASK = 0xFFFF0000;
        /// <summary>
        /// The reserved nibble at bits 12-15 separates the preset from the control bits.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RESERVED_POS = 12;
        public const UInt32 CRC_RX_CONFIG_RESERVED_MASK = 0x0000F000;
        /// <summary>
        /// RX_PARITY_TYPE at bit 11 and RX_PARITY_ENABLE at bit 10 sit together. Enabling parity
        /// with type 1 sets 0xC00.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_PARITY_TYPE_POS = 11;
        public const UInt32 CRC_RX_CONFIG_RX_PARITY_TYPE_MASK = 0x00000800;
        public const UInt32 CRC_RX_CONFIG_RX_PARITY_ENABLE_POS = 10;
        public const UInt32 CRC_RX_CONFIG_RX_PARITY_ENABLE_MASK = 0x00000400;
        /// <summary>
        /// VALUES_AFTER_COLLISION is a single bit at position 9.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_VALUES_AFTER_COLLISION_POS = 9;
        public const UInt32 CRC_RX_CONFIG_VALUES_AFTER_COLLISION_MASK = 0x00000200;
        /// <summary>
        /// RX_BIT_ALIGN is 3 bits at bits 6-8, giving a bit offset of 0 to 7 for the first received
        /// byte.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_BIT_ALIGN_POS = 6;
        /// <summary>
        /// A bit offset of 5 is written as 5 &lt;&lt; 6 = 0x140, inside the mask 0x1C0.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_BIT_ALIGN_MASK = 0x000001C0;
        /// <summary>
        /// RX_CRC_PRESET_SEL is 3 bits (0-7) at bits 3-5, the same positions as TX_CRC_PRESET_SEL
        /// in CRC_TX_CONFIG.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_CRC_PRESET_SEL_POS = 3;
        public const UInt32 CRC_RX_CONFIG_RX_CRC_PRESET_SEL_MASK = 0x00000038;
        /// <summary>
        /// RX_CRC_TYPE, RX_CRC_INV and RX_CRC_ENABLE at bits 2, 1 and 0 match the TX CRC bits at
        /// the same positions.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_CRC_TYPE_POS = 2;
        public const UInt32 CRC_RX_CONFIG_RX_CRC_TYPE_MASK = 0x00000004;
        public const UInt32 CRC_RX_CONFIG_RX_CRC_INV_POS = 1;
        public const UInt32 CRC_RX_CONFIG_RX_CRC_INV_MASK = 0x00000002;
        /// <summary>
        /// RX_CRC_ENABLE at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_RX_CRC_ENABLE_POS = 0;
        public const UInt32 CRC_RX_CONFIG_RX_CRC_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// 0xFFFF0FFF leaves out the reserved nibble at bits 12-15.
        /// </summary>
        public const UInt32 CRC_RX_CONFIG_MASK = 0xFFFF0FFF;

        /// <summary>
        /// RX_STATUS reports receive results: byte, frame and bit counts in the low bits, error
        /// flags at 16-18 and collision data at 18-25.
        /// </summary>
        public const UInt32 RX_STATUS = 0x13;
        /// <summary>
        /// Collision position is 7 bits (bits 19-25). For example, status 0x00A40000 gives
        /// (0xA40000 &amp; 0x03F80000) &gt;&gt; 19 = 20, with the collision-detected bit 18 also
        /// set.
        /// </summary>
        public const UInt32 RX_STATUS_RX_COLL_POS_POS = 19;
        /// <summary>
        /// Seven bits give collision positions 0 to 127.
        /// </summary>
        public const UInt32 RX_STATUS_RX_COLL_POS_MASK = 0x03F80000;
        /// <summary>
        /// RX_COLLISION_DETECTED at bit 18 is set alongside the position. The worked example on
        /// RX_COLL_POS_POS shows both set in one status.
        /// </summary>
        public const UInt32 RX_STATUS_RX_COLLISION_DETECTED_POS = 18;
        public const UInt32 RX_STATUS_RX_COLLISION_DETECTED_MASK = 0x00040000;
        /// <summary>
        /// RX_PROTOCOL_ERROR at 17 and RX_DATA_INTEGRITY_ERROR at 16, with the collision bit at 18,
        /// form the error group 0x70000.
        /// </summary>
        public const UInt32 RX_STATUS_RX_PROTOCOL_ERROR_POS = 17;
        public const UInt32 RX_STATUS_RX_PROTOCOL_ERROR_MASK = 0x00020000;
        /// <summary>
        /// RX_DATA_INTEGRITY_ERROR at bit 16 is the lowest bit of the error group.
        /// </summary>
        public const UInt32 RX_STATUS_RX_DATA_INTEGRITY_ERROR_POS = 16;
        public const UInt32 RX_STATUS_RX_DATA_INTEGRITY_ERROR_MASK = 0x00010000;
        /// <summary>
        /// NUM_LAST_BITS is 3 bits (0-7). Zero is read as a full final byte only if the calling
        /// code treats it that way; the mask itself does not say.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_LAST_BITS_POS = 13;
        /// <summary>
        /// A status of 0x0000400A gives last bits (0x400A &amp; 0xE000) &gt;&gt; 13 = 2 and a byte
        /// count of 0x00A = 10.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_LAST_BITS_MASK = 0x0000E000;
        /// <summary>
        /// RX_NUM_FRAMES_RECEIVED is 4 bits at bits 9-12, so it counts 0 to 15 frames.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_FRAMES_RECEIVED_POS = 9;
        /// <summary>
        /// 0x1E00 is 0xF &lt;&lt; 9, the four frame-count bits.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_FRAMES_RECEIVED_MASK = 0x00001E00;
        /// <summary>
        /// Byte count is 9 bits, so one status read reports at most 511 bytes.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_BYTES_RECEIVED_POS = 0;
        /// <summary>
        /// The byte count starts at bit 0, so status &amp; 0x1FF gives it directly, in the range 0
        /// to 511.
        /// </summary>
        public const UInt32 RX_STATUS_RX_NUM_BYTES_RECEIVED_MASK = 0x000001FF;
        /// <summary>
        /// 0x03FFFFFF covers bits 0-25, every field of RX_STATUS.
        /// </summary>
        public const UInt32 RX_STATUS_MASK = 0x03FFFFFF;

        /// <summary>
        /// TX_UNDERSHOOT_CONFIG holds a 16-bit pattern, a 4-bit length and an enable bit.
        /// TX_OVERSHOOT_CONFIG repeats this layout one address higher.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG = 0x14;
        /// <summary>
        /// The pattern takes bits 16-31. A pattern of 0xF0F0 is written as 0xF0F00000.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PATTERN_POS = 16;
        /// <summary>
        /// The pattern takes the top 16 bits and its length 4 bits at bits 1-4. RESERVED at bits
        /// 5-15 is left out of the register mask 0xFFFF001F.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PATTERN_MASK = 0xFFFF0000;
        /// <summary>
        /// The reserved bits 5-15 lie between the length and the pattern, and the register mask
        /// drops them.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_RESERVED_POS = 5;
        public const UInt32 TX_UNDERSHOOT_CONFIG_RESERVED_MASK = 0x0000FFE0;
        /// <summary>
        /// A pattern length of 7 is written as 7 &lt;&lt; 1 = 0x0E, inside the mask 0x1E. Valid
        /// lengths are 0 to 15.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PATTERN_LEN_POS = 1;
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PATTERN_LEN_MASK = 0x0000001E;
        /// <summary>
        /// The protection enable sits at bit 0, below the length field.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PROT_ENABLE_POS = 0;
        public const UInt32 TX_UNDERSHOOT_CONFIG_TX_UNDERSHOOT_PROT_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// 0xFFFF001F is the pattern plus bits 0-4.
        /// </summary>
        public const UInt32 TX_UNDERSHOOT_CONFIG_MASK = 0xFFFF001F;

        /// <summary>
        /// TX_OVERSHOOT_CONFIG at 0x15 mirrors TX_UNDERSHOOT_CONFIG bit for bit.
        /// </summary>
        public const UInt32 TX_OVERSHOOT_CONFIG = 0x15;
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PATTERN_POS = 16;
        /// <summary>
        /// The overshoot pattern again takes the top 16 bits.
        /// </summary>
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PATTERN_MASK = 0xFFFF0000;
        public const UInt32 TX_OVERSHOOT_CONFIG_RESERVED_POS = 5;
        public const UInt32 TX_OVERSHOOT_CONFIG_RESERVED_MASK = 0x0000FFE0;
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PATTERN_LEN_POS = 1;
        /// <summary>
        /// The overshoot length is 4 bits at bits 1-4, like the undershoot length.
        /// </summary>
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PATTERN_LEN_MASK = 0x0000001E;
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PROT_ENABLE_POS = 0;
        public const UInt32 TX_OVERSHOOT_CONFIG_TX_OVERSHOOT_PROT_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// Same register mask as TX_UNDERSHOOT_CONFIG_MASK.
        /// </summary>
        public const UInt32 TX_OVERSHOOT_CONFIG_MASK = 0xFFFF001F;

        /// <summary>
        /// TX_DATA_MOD holds two bytes. A width of 0x20 with a bit phase of 0x10 is written as
        /// (0x20 &lt;&lt; 8) | 0x10 = 0x2010.
        /// </summary>
        public const UInt32 TX_DATA_MOD = 0x16;
        public const UInt32 TX_DATA_MOD_TX_DATA_MOD_WIDTH_POS = 8;
        /// <summary>
        /// The modulation width is one byte, 0 to 255.
        /// </summary>
        public const UInt32 TX_DATA_MOD_TX_DATA_MOD_WIDTH_MASK = 0x0000FF00;
        public const UInt32 TX_DATA_MOD_TX_BITPHASE_POS = 0;
        /// <summary>
        /// TX_BITPHASE is the low byte, read as reg &amp; 0xFF.
        /// </summary>
        public const UInt32 TX_DATA_MOD_TX_BITPHASE_MASK = 0x000000FF;
        /// <summary>
        /// 0xFFFF covers both byte fields and nothing above them.
        /// </summary>
        public const UInt32 TX_DATA_MOD_MASK = 0x0000FFFF;

        /// <summary>
        /// TX_WAIT_CONFIG uses the same layout as RX_WAIT_CONFIG: an 8-bit prescaler under a 20-bit
        /// wait value.
        /// </summary>
        public const UInt32 TX_WAIT_CONFIG = 0x17;
        public const UInt32 TX_WAIT_CONFIG_TX_WAIT_VALUE_POS = 8;
        /// <summary>
        /// The 20-bit wait value reaches 1,048,575 before the shift by 8.
        /// </summary>
        public const UInt32 TX_WAIT_CONFIG_TX_WAIT_VALUE_MASK = 0x0FFFFF00;
        public const UInt32 TX_WAIT_CONFIG_TX_WAIT_PRESCALER_POS = 0;
        /// <summary>
        /// The prescaler holds 0 to 255, as in the receive wait register.
        /// </summary>
        public const UInt32 TX_WAIT_CONFIG_TX_WAIT_PRESCALER_MASK = 0x000000FF;
        /// <summary>
        /// Bits 28-31 fall outside this mask, as in RX_WAIT_CONFIG_MASK.
        /// </summary>
        public const UInt32 TX_WAIT_CONFIG_MASK = 0x0FFFFFFF;

        /// <summary>
        /// TX_CONFIG holds transmit framing settings in bits 0-13: bit counts, start and stop
        /// symbol selectors, and data and parity controls.
        /// </summary>
        public const UInt32 TX_CONFIG = 0x18;
        /// <summary>
        /// TX_PARITY_LAST_INV_ENABLE at bit 13 is the highest bit in TX_CONFIG.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_PARITY_LAST_INV_ENABLE_POS = 13;
        public const UInt32 TX_CONFIG_TX_PARITY_LAST_INV_ENABLE_MASK = 0x00002000;
        /// <summary>
        /// TX_PARITY_TYPE at 12 and TX_PARITY_ENABLE at 11 sit next to each other. Setting both
        /// gives 0x1800.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_PARITY_TYPE_POS = 12;
        public const UInt32 TX_CONFIG_TX_PARITY_TYPE_MASK = 0x00001000;
        public const UInt32 TX_CONFIG_TX_PARITY_ENABLE_POS = 11;
        public const UInt32 TX_CONFIG_TX_PARITY_ENABLE_MASK = 0x00000800;
        /// <summary>
        /// TX_DATA_ENABLE is a single bit at position 10, with the symbol selectors directly below
        /// it.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_DATA_ENABLE_POS = 10;
        public const UInt32 TX_CONFIG_TX_DATA_ENABLE_MASK = 0x00000400;
        /// <summary>
        /// Stop and start symbols are 2-bit selectors, values 0 to 3.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_STOP_SYMBOL_POS = 8;
        /// <summary>
        /// Stop symbol 2 is written as 2 &lt;&lt; 8 = 0x200.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_STOP_SYMBOL_MASK = 0x00000300;
        /// <summary>
        /// The start symbol at bits 6-7 reads as (reg &amp; 0xC0) &gt;&gt; 6.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_START_SYMBOL_POS = 6;
        public const UInt32 TX_CONFIG_TX_START_SYMBOL_MASK = 0x000000C0;
        /// <summary>
        /// TX_LAST_BITS and TX_FIRST_BITS are 3-bit counts (0-7) of valid bits in the last and
        /// first transmitted byte.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_LAST_BITS_POS = 3;
        /// <summary>
        /// A last-bits count of 7 is written as 7 &lt;&lt; 3 = 0x38, the whole field.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_LAST_BITS_MASK = 0x00000038;
        /// <summary>
        /// TX_FIRST_BITS starts at bit 0, so reg &amp; 0x7 reads it.
        /// </summary>
        public const UInt32 TX_CONFIG_TX_FIRST_BITS_POS = 0;
        public const UInt32 TX_CONFIG_TX_FIRST_BITS_MASK = 0x00000007;
        /// <summary>
        /// 0x3FFF covers bits 0-13, every field of TX_CONFIG.
        /// </summary>
        public const UInt32 TX_CONFIG_MASK = 0x00003FFF;

        /// <summary>
        /// CRC_TX_CONFIG keeps the preset in its top half and PRESET_SEL, TYPE, INV and ENABLE at
        /// bits 0-5, the same places as in CRC_RX_CONFIG.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG = 0x19;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_PRESET_VALUE_POS = 16;
        /// <summary>
        /// The transmit preset is written like the receive one. A preset of 0x1234 becomes
        /// 0x12340000.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_TX_CRC_PRESET_VALUE_MASK = 0xFFFF0000;
        public const UInt32 CRC_TX_CONFIG_RESERVED_POS = 7;
        /// <summary>
        /// RESERVED at bits 7-15 is left out of CRC_TX_CONFIG_MASK 0xFFFF007F.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_RESERVED_MASK = 0x0000FF80;
        /// <summary>
        /// TX_CRC_BYTE2_ENABLE is at bit 6. In CRC_RX_CONFIG that bit is instead the low bit of
        /// RX_BIT_ALIGN, so the low bytes of the two CRC registers are not interchangeable.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_TX_CRC_BYTE2_ENABLE_POS = 6;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_BYTE2_ENABLE_MASK = 0x00000040;
        /// <summary>
        /// PRESET_SEL takes values 0 to 7 at bits 3-5.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_TX_CRC_PRESET_SEL_POS = 3;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_PRESET_SEL_MASK = 0x00000038;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_TYPE_POS = 2;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_TYPE_MASK = 0x00000004;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_INV_POS = 1;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_INV_MASK = 0x00000002;
        /// <summary>
        /// TX_CRC_ENABLE at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_TX_CRC_ENABLE_POS = 0;
        public const UInt32 CRC_TX_CONFIG_TX_CRC_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// The mask keeps the preset and bits 0-6, dropping reserved bits 7-15.
        /// </summary>
        public const UInt32 CRC_TX_CONFIG_MASK = 0xFFFF007F;

        /// <summary>
        /// SIGPRO_CONFIG has a single 3-bit field, so its field mask and register mask are both
        /// 0x7.
        /// </summary>
        public const UInt32 SIGPRO_CONFIG = 0x1A;
        public const UInt32 SIGPRO_CONFIG_BAUDRATE_POS = 0;
        /// <summary>
        /// BAUDRATE holds selector values 0 to 7.
        /// </summary>
        public const UInt32 SIGPRO_CONFIG_BAUDRATE_MASK = 0x00000007;
        public const UInt32 SIGPRO_CONFIG_MASK = 0x00000007;

        /// <summary>
        /// SIGPRO_CM_CONFIG splits into framing at 29-30, tap select at 26-28 and two 13-bit
        /// thresholds below them.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG = 0x1B;
        /// <summary>
        /// EDGE_DETECT_TH spans 13 bits (bits 13-25) and BIT_DETECT_TH spans 13 bits (bits 0-12).
        /// Each holds values 0 to 8191.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RX_FRAMING_POS = 29;
        /// <summary>
        /// RX_FRAMING is 2 bits, values 0 to 3.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RX_FRAMING_MASK = 0x60000000;
        public const UInt32 SIGPRO_CM_CONFIG_EDGE_DETECT_TAP_SEL_POS = 26;
        /// <summary>
        /// EDGE_DETECT_TAP_SEL is 3 bits at bits 26-28, values 0 to 7.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_EDGE_DETECT_TAP_SEL_MASK = 0x1C000000;
        public const UInt32 SIGPRO_CM_CONFIG_EDGE_DETECT_TH_POS = 13;
        /// <summary>
        /// An edge threshold of 100 is written as 100 &lt;&lt; 13 = 0xC8000.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_EDGE_DETECT_TH_MASK = 0x03FFE000;
        public const UInt32 SIGPRO_CM_CONFIG_BIT_DETECT_TH_POS = 0;
        /// <summary>
        /// BIT_DETECT_TH starts at bit 0, so reg &amp; 0x1FFF reads it.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_BIT_DETECT_TH_MASK = 0x00001FFF;
        /// <summary>
        /// Bit 31 lies outside 0x7FFFFFFF and carries no field here.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_MASK = 0x7FFFFFFF;

        /// <summary>
        /// SIGPRO_RM_CONFIG fills bits 0-23 with mostly single-bit options and a few multi-bit
        /// levels.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG = 0x1C;
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_IQ_MODE_POS = 21;
        /// <summary>
        /// BPSK_IQ_MODE is 3 bits at bits 21-23, values 0 to 7.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_IQ_MODE_MASK = 0x00E00000;
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_FILT6_POS = 20;
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_FILT6_MASK = 0x00100000;
        public const UInt32 SIGPRO_RM_CONFIG_RESYNC_EQ_ON_POS = 19;
        public const UInt32 SIGPRO_RM_CONFIG_RESYNC_EQ_ON_MASK = 0x00080000;
        public const UInt32 SIGPRO_RM_CONFIG_CORR_RESET_ON_POS = 18;
        public const UInt32 SIGPRO_RM_CONFIG_CORR_RESET_ON_MASK = 0x00040000;
        public const UInt32 SIGPRO_RM_CONFIG_VALID_FILT_OFF_POS = 17;
        public const UInt32 SIGPRO_RM_CONFIG_VALID_FILT_OFF_MASK = 0x00020000;
        public const UInt32 SIGPRO_RM_CONFIG_DATA_BEFORE_MIN_POS = 16;
        public const UInt32 SIGPRO_RM_CONFIG_DATA_BEFORE_MIN_MASK = 0x00010000;
        public const UInt32 SIGPRO_RM_CONFIG_MIN_LEVEL_POS = 12;
        /// <summary>
        /// MIN_LEVEL at bits 12-15 and MIN_LEVEL_P at bits 8-11 are both 4 bits, so each holds 0 to
        /// 15.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_MIN_LEVEL_MASK = 0x0000F000;
        public const UInt32 SIGPRO_RM_CONFIG_MIN_LEVEL_P_POS = 8;
        public const UInt32 SIGPRO_RM_CONFIG_MIN_LEVEL_P_MASK = 0x00000F00;
        public const UInt32 SIGPRO_RM_CONFIG_USE_SMALL_EVAL_POS = 7;
        public const UInt32 SIGPRO_RM_CONFIG_USE_SMALL_EVAL_MASK = 0x00000080;
        public const UInt32 SIGPRO_RM_CONFIG_COLL_LEVEL_POS = 5;
        /// <summary>
        /// COLL_LEVEL is 2 bits at bits 5-6, values 0 to 3.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_COLL_LEVEL_MASK = 0x00000060;
        public const UInt32 SIGPRO_RM_CONFIG_PRE_FILTER_POS = 4;
        public const UInt32 SIGPRO_RM_CONFIG_PRE_FILTER_MASK = 0x00000010;
        public const UInt32 SIGPRO_RM_CONFIG_RECT_FILTER_POS = 3;
        public const UInt32 SIGPRO_RM_CONFIG_RECT_FILTER_MASK = 0x00000008;
        public const UInt32 SIGPRO_RM_CONFIG_SYNC_HIGH_POS = 2;
        public const UInt32 SIGPRO_RM_CONFIG_SYNC_HIGH_MASK = 0x00000004;
        public const UInt32 SIGPRO_RM_CONFIG_FSK_POS = 1;
        /// <summary>
        /// FSK at bit 1 and BPSK at bit 0 are separate single bits.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_FSK_MASK = 0x00000002;
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_POS = 0;
        public const UInt32 SIGPRO_RM_CONFIG_BPSK_MASK = 0x00000001;
        /// <summary>
        /// 0x00FFFFFF covers bits 0-23, all the fields above.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_MASK = 0x00FFFFFF;

        /// <summary>
        /// RF_STATUS packs the transceive state, several RF flags and the AGC value. For example,
        /// 0x03040123 gives state 3, CRC_OK set (bit 18) and AGC 0x123.
        /// </summary>
        public const UInt32 RF_STATUS = 0x1D;
        /// <summary>
        /// TRANSCEIVE_STATE is a 3-bit state code at bits 24-26, read with (status &amp;
        /// 0x07000000) &gt;&gt; 24.
        /// </summary>
        public const UInt32 RF_STATUS_TRANSCEIVE_STATE_POS = 24;
        public const UInt32 RF_STATUS_TRANSCEIVE_STATE_MASK = 0x07000000;
        public const UInt32 RF_STATUS_OCPROT_CURRENT_GEAR_POS = 20;
        /// <summary>
        /// OCPROT_CURRENT_GEAR is 4 bits at bits 20-23, values 0 to 15.
        /// </summary>
        public const UInt32 RF_STATUS_OCPROT_CURRENT_GEAR_MASK = 0x00F00000;
        public const UInt32 RF_STATUS_DPLL_ENABLE_POS = 19;
        /// <summary>
        /// DPLL_ENABLE at bit 19 sits directly above CRC_OK at bit 18.
        /// </summary>
        public const UInt32 RF_STATUS_DPLL_ENABLE_MASK = 0x00080000;
        public const UInt32 RF_STATUS_CRC_OK_POS = 18;
        /// <summary>
        /// CRC_OK reads as (status &amp; 0x40000) &gt;&gt; 18.
        /// </summary>
        public const UInt32 RF_STATUS_CRC_OK_MASK = 0x00040000;
        public const UInt32 RF_STATUS_TX_RF_STATUS_POS = 17;
        /// <summary>
        /// TX_RF_STATUS at 17 and RF_DET_STATUS at 16 are separate single bits.
        /// </summary>
        public const UInt32 RF_STATUS_TX_RF_STATUS_MASK = 0x00020000;
        public const UInt32 RF_STATUS_RF_DET_STATUS_POS = 16;
        public const UInt32 RF_STATUS_RF_DET_STATUS_MASK = 0x00010000;
        public const UInt32 RF_STATUS_RF_ACTIVE_ERROR_CAUSE_POS = 13;
        /// <summary>
        /// RF_ACTIVE_ERROR_CAUSE is a 3-bit code (0-7) at bits 13-15.
        /// </summary>
        public const UInt32 RF_STATUS_RF_ACTIVE_ERROR_CAUSE_MASK = 0x0000E000;
        public const UInt32 RF_STATUS_RX_ENABLE_POS = 12;
        /// <summary>
        /// RX_ENABLE, TX_ACTIVE and RX_ACTIVE at bits 12, 11 and 10 can be tested together with
        /// 0x1C00.
        /// </summary>
        public const UInt32 RF_STATUS_RX_ENABLE_MASK = 0x00001000;
        public const UInt32 RF_STATUS_TX_ACTIVE_POS = 11;
        public const UInt32 RF_STATUS_TX_ACTIVE_MASK = 0x00000800;
        public const UInt32 RF_STATUS_RX_ACTIVE_POS = 10;
        public const UInt32 RF_STATUS_RX_ACTIVE_MASK = 0x00000400;
        public const UInt32 RF_STATUS_AGC_VALUE_POS = 0;
        /// <summary>
        /// The AGC value here is 10 bits (0-1023), the same width as the AGC value fields in
        /// AGC_VALUE and AGC_REF_CONFIG.
        /// </summary>
        public const UInt32 RF_STATUS_AGC_VALUE_MASK = 0x000003FF;
        /// <summary>
        /// 0x07FFFFFF covers bits 0-26, everything up to the transceive state.
        /// </summary>
        public const UInt32 RF_STATUS_MASK = 0x07FFFFFF;

        /// <summary>
        /// AGC_CONFIG holds a 2-bit voltage reference select, a 10-bit time constant and four
        /// control bits.
        /// </summary>
        public const UInt32 AGC_CONFIG = 0x1E;
        public const UInt32 AGC_CONFIG_AGC_VREF_SEL_POS = 14;
        /// <summary>
        /// AGC_VREF_SEL is 2 bits at bits 14-15, values 0 to 3.
        /// </summary>
        public const UInt32 AGC_CONFIG_AGC_VREF_SEL_MASK = 0x0000C000;
        public const UInt32 AGC_CONFIG_AGC_TIME_CONSTANT_POS = 4;
        /// <summary>
        /// The 10-bit time constant holds 0 to 1023. A value of 0x155 is written as 0x155 &lt;&lt;
        /// 4 = 0x1550.
        /// </summary>
        public const UInt32 AGC_CONFIG_AGC_TIME_CONSTANT_MASK = 0x00003FF0;
        public const UInt32 AGC_CONFIG_AGC_INPUT_SEL_POS = 3;
        public const UInt32 AGC_CONFIG_AGC_INPUT_SEL_MASK = 0x00000008;
        public const UInt32 AGC_CONFIG_AGC_LOAD_POS = 2;
        /// <summary>
        /// AGC_LOAD is the bit that AGC_CONFIG_MASK leaves out. Setting it means OR-ing 0x4 in
        /// separately.
        /// </summary>
        public const UInt32 AGC_CONFIG_AGC_LOAD_MASK = 0x00000004;
        public const UInt32 AGC_CONFIG_AGC_MODE_SEL_POS = 1;
        /// <summary>
        /// AGC_MODE_SEL at bit 1 and AGC_MODE_ENABLE at bit 0 are single bits.
        /// </summary>
        public const UInt32 AGC_CONFIG_AGC_MODE_SEL_MASK = 0x00000002;
        public const UInt32 AGC_CONFIG_AGC_MODE_ENABLE_POS = 0;
        public const UInt32 AGC_CONFIG_AGC_MODE_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// 0xFFFB leaves out bit 2 (AGC_LOAD), so a write built from this mask never sets the load
        /// bit.
        /// </summary>
        public const UInt32 AGC_CONFIG_MASK = 0x0000FFFB;

        /// <summary>
        /// AGC_VALUE holds two 10-bit readings side by side in bits 0-19.
        /// </summary>
        public const UInt32 AGC_VALUE = 0x1F;
        /// <summary>
        /// The upper reading reads as (reg &amp; 0xFFC00) &gt;&gt; 10.
        /// </summary>
        public const UInt32 AGC_VALUE_AGC_RM_VALUE_POS = 10;
        /// <summary>
        /// AGC_VALUE packs two 10-bit readings, one at bits 10-19 and one at bits 0-9. For example,
        /// 0x000A0C05 gives the upper value 0x280 and the lower value 0x005.
        /// </summary>
        public const UInt32 AGC_VALUE_AGC_RM_VALUE_MASK = 0x000FFC00;
        public const UInt32 AGC_VALUE_AGC_CM_VALUE_POS = 0;
        /// <summary>
        /// The lower reading reads as reg &amp; 0x3FF.
        /// </summary>
        public const UInt32 AGC_VALUE_AGC_CM_VALUE_MASK = 0x000003FF;
        /// <summary>
        /// 0x000FFFFF is exactly the two readings together.
        /// </summary>
        public const UInt32 AGC_VALUE_MASK = 0x000FFFFF;

        /// <summary>
        /// ANA_RF_CONTROL_TX fills bits 0-26 with no reserved gap, so its mask 0x07FFFFFF keeps all
        /// fields.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX = 0x20;
        public const UInt32 ANA_RF_CONTROL_TX_TX_ALM_TYPE_SELECT_POS = 26;
        public const UInt32 ANA_RF_CONTROL_TX_TX_ALM_TYPE_SELECT_MASK = 0x04000000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_CW_AMPLITUDE_ALM_CM_POS = 24;
        /// <summary>
        /// TX_CW_AMPLITUDE_ALM_CM is 2 bits at bits 24-25, values 0 to 3.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_TX_CW_AMPLITUDE_ALM_CM_MASK = 0x03000000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_RESIDUAL_CARRIER_OV_PREV_POS = 19;
        /// <summary>
        /// TX_RESIDUAL_CARRIER_OV_PREV is 5 bits (19-23), values 0 to 31.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_TX_RESIDUAL_CARRIER_OV_PREV_MASK = 0x00F80000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_CW_TO_MAX_ALM_CM_POS = 18;
        public const UInt32 ANA_RF_CONTROL_TX_TX_CW_TO_MAX_ALM_CM_MASK = 0x00040000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_RESIDUAL_CARRIER_POS = 13;
        /// <summary>
        /// TX_RESIDUAL_CARRIER is also 5 bits, at bits 13-17. A value of 10 is written as 10
        /// &lt;&lt; 13 = 0x14000.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_TX_RESIDUAL_CARRIER_MASK = 0x0003E000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_BYPASS_SC_SHAPING_POS = 12;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_BYPASS_SC_SHAPING_MASK = 0x00001000;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_SLEW_SHUNTREG_POS = 8;
        /// <summary>
        /// TX_SET_SLEW_SHUNTREG is 4 bits at bits 8-11, values 0 to 15.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_SLEW_SHUNTREG_MASK = 0x00000F00;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_TAU_MOD_FALLING_POS = 4;
        /// <summary>
        /// The falling and rising tau fields are 4 bits each at bits 4-7 and 0-3. Falling 3 with
        /// rising 5 gives 0x35.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_TAU_MOD_FALLING_MASK = 0x000000F0;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_TAU_MOD_RISING_POS = 0;
        public const UInt32 ANA_RF_CONTROL_TX_TX_SET_TAU_MOD_RISING_MASK = 0x0000000F;
        public const UInt32 ANA_RF_CONTROL_TX_MASK = 0x07FFFFFF;

        /// <summary>
        /// ANA_RF_CONTROL_TX_CLK uses bits 0-18 for clock and ALM controls, and its mask 0x7FFFF
        /// keeps all of them.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK = 0x21;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_ALM_ENABLE_POS = 18;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_ALM_ENABLE_MASK = 0x00040000;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_TX_SEL_SLALM_POS = 17;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_TX_SEL_SLALM_MASK = 0x00020000;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_PD_RF_27M12_POS = 16;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_PD_RF_27M12_MASK = 0x00010000;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_ADC_SEL_RF_POS = 15;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_ADC_SEL_RF_MASK = 0x00008000;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_TX_SEL_RF_POS = 14;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_TX_SEL_RF_MASK = 0x00004000;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_CONFIG_DLL_ALM_POS = 11;
        /// <summary>
        /// CLOCK_CONFIG_DLL_ALM is 3 bits at bits 11-13, values 0 to 7.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_CONFIG_DLL_ALM_MASK = 0x00003800;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_CLK_MODE_OVUN_PREV_POS = 8;
        /// <summary>
        /// TX_CLK_MODE_OVUN_PREV is 3 bits at bits 8-10.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_CLK_MODE_OVUN_PREV_MASK = 0x00000700;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX2_INV_RM_POS = 7;
        /// <summary>
        /// The four inversion bits occupy bits 4-7. Setting all of them takes 0xF0.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX2_INV_RM_MASK = 0x00000080;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX2_INV_CM_POS = 6;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX2_INV_CM_MASK = 0x00000040;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX1_INV_RM_POS = 5;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX1_INV_RM_MASK = 0x00000020;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX1_INV_CM_POS = 4;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX1_INV_CM_MASK = 0x00000010;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_CLK_MODE_RM_POS = 1;
        /// <summary>
        /// TX_CLK_MODE_RM is 3 bits at bits 1-3. A mode of 5 is written as 5 &lt;&lt; 1 = 0xA.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK_TX_CLK_MODE_RM_MASK = 0x0000000E;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_ENABLE_DPLL_POS = 0;
        /// <summary>
        /// CLOCK_ENABLE_DPLL at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_TX_CLK_CLOCK_ENABLE_DPLL_MASK = 0x00000001;
        public const UInt32 ANA_RF_CONTROL_TX_CLK_MASK = 0x0007FFFF;

        /// <summary>
        /// ANA_RF_CONTROL_RX is four 2-bit fields that fill one byte. Gain 2 with HPCF 1 gives 2 |
        /// (1 &lt;&lt; 2) = 0x6.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_RX = 0x22;
        public const UInt32 ANA_RF_CONTROL_RX_CM_MILLER_SENS_POS = 6;
        public const UInt32 ANA_RF_CONTROL_RX_CM_MILLER_SENS_MASK = 0x000000C0;
        public const UInt32 ANA_RF_CONTROL_RX_RX_MIXER_CONTROL_POS = 4;
        public const UInt32 ANA_RF_CONTROL_RX_RX_MIXER_CONTROL_MASK = 0x00000030;
        public const UInt32 ANA_RF_CONTROL_RX_RX_HPCF_POS = 2;
        public const UInt32 ANA_RF_CONTROL_RX_RX_HPCF_MASK = 0x0000000C;
        public const UInt32 ANA_RF_CONTROL_RX_RX_GAIN_POS = 0;
        /// <summary>
        /// RX_GAIN takes values 0 to 3 at bits 0-1.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_RX_RX_GAIN_MASK = 0x00000003;
        /// <summary>
        /// 0xFF covers the four 2-bit fields.
        /// </summary>
        public const UInt32 ANA_RF_CONTROL_RX_MASK = 0x000000FF;

        /// <summary>
        /// LD_CONTROL holds a power-down bit, a 2-bit source select and three 4-bit levels in bits
        /// 0-14.
        /// </summary>
        public const UInt32 LD_CONTROL = 0x23;
        public const UInt32 LD_CONTROL_CM_PD_NFC_DET_POS = 14;
        public const UInt32 LD_CONTROL_CM_PD_NFC_DET_MASK = 0x00004000;
        public const UInt32 LD_CONTROL_RFDET_SOURCE_SEL_POS = 12;
        /// <summary>
        /// RFDET_SOURCE_SEL is 2 bits at bits 12-13, values 0 to 3.
        /// </summary>
        public const UInt32 LD_CONTROL_RFDET_SOURCE_SEL_MASK = 0x00003000;
        public const UInt32 LD_CONTROL_CM_RFL_NFC_POS = 8;
        /// <summary>
        /// CM_RFL_NFC, RFLD_REF_LO and RFLD_REF_HI are 4 bits each (0-15). LO 2 with HI 9 gives
        /// 0x29.
        /// </summary>
        public const UInt32 LD_CONTROL_CM_RFL_NFC_MASK = 0x00000F00;
        public const UInt32 LD_CONTROL_RFLD_REF_LO_POS = 4;
        public const UInt32 LD_CONTROL_RFLD_REF_LO_MASK = 0x000000F0;
        public const UInt32 LD_CONTROL_RFLD_REF_HI_POS = 0;
        public const UInt32 LD_CONTROL_RFLD_REF_HI_MASK = 0x0000000F;
        /// <summary>
        /// 0x7FFF covers bits 0-14, every field of LD_CONTROL.
        /// </summary>
        public const UInt32 LD_CONTROL_MASK = 0x00007FFF;

        /// <summary>
        /// Bits 0-4 record the boot cause and bits 6-8 flag instruction errors (semantic, syntax,
        /// parameter). Test each bit on its own, since more than one can be set.
        /// </summary>
        public const UInt32 SYSTEM_STATUS = 0x24;
        /// <summary>
        /// PARAMETER_ERROR at 8, SYNTAX_ERROR at 7 and SEMANTIC_ERROR at 6 form the error mask
        /// 0x1C0. A nonzero (status &amp; 0x1C0) means at least one is set.
        /// </summary>
        public const UInt32 SYSTEM_STATUS_PARAMETER_ERROR_POS = 8;
        public const UInt32 SYSTEM_STATUS_PARAMETER_ERROR_MASK = 0x00000100;
        public const UInt32 SYSTEM_STATUS_SYNTAX_ERROR_POS = 7;
        public const UInt32 SYSTEM_STATUS_SYNTAX_ERROR_MASK = 0x00000080;
        public const UInt32 SYSTEM_STATUS_SEMANTIC_ERROR_POS = 6;
        public const UInt32 SYSTEM_STATUS_SEMANTIC_ERROR_MASK = 0x00000040;
        /// <summary>
        /// STBY_PREVENT_RFLD at bit 5 sits between the error bits and the boot-cause bits.
        /// </summary>
        public const UInt32 SYSTEM_STATUS_STBY_PREVENT_RFLD_POS = 5;
        public const UInt32 SYSTEM_STATUS_STBY_PREVENT_RFLD_MASK = 0x00000020;
        /// <summary>
        /// The boot-cause bits 0-4 form the mask 0x1F.
        /// </summary>
        public const UInt32 SYSTEM_STATUS_BOOT_TEMP_POS = 4;
        public const UInt32 SYSTEM_STATUS_BOOT_TEMP_MASK = 0x00000010;
        public const UInt32 SYSTEM_STATUS_BOOT_SOFT_RESET_POS = 3;
        public const UInt32 SYSTEM_STATUS_BOOT_SOFT_RESET_MASK = 0x00000008;
        public const UInt32 SYSTEM_STATUS_BOOT_WUC_POS = 2;
        public const UInt32 SYSTEM_STATUS_BOOT_WUC_MASK = 0x00000004;
        public const UInt32 SYSTEM_STATUS_BOOT_RFLD_POS = 1;
        public const UInt32 SYSTEM_STATUS_BOOT_RFLD_MASK = 0x00000002;
        /// <summary>
        /// BOOT_POR at bit 0 reads as status &amp; 1.
        /// </summary>
        public const UInt32 SYSTEM_STATUS_BOOT_POR_POS = 0;
        public const UInt32 SYSTEM_STATUS_BOOT_POR_MASK = 0x00000001;
        /// <summary>
        /// 0x1FF covers bits 0-8, all the flags listed above.
        /// </summary>
        public const UInt32 SYSTEM_STATUS_MASK = 0x000001FF;

        /// <summary>
        /// TEMP_CONTROL holds a 2-bit delta and two enable bits in its low nibble.
        /// </summary>
        public const UInt32 TEMP_CONTROL = 0x25;
        public const UInt32 TEMP_CONTROL_TEMP_ENABLE_HYST_POS = 3;
        /// <summary>
        /// TEMP_ENABLE_HYST at bit 3 and TEMP_ENABLE at bit 2 can be set together with 0xC.
        /// </summary>
        public const UInt32 TEMP_CONTROL_TEMP_ENABLE_HYST_MASK = 0x00000008;
        public const UInt32 TEMP_CONTROL_TEMP_ENABLE_POS = 2;
        public const UInt32 TEMP_CONTROL_TEMP_ENABLE_MASK = 0x00000004;
        public const UInt32 TEMP_CONTROL_TEMP_DELTA_POS = 0;
        /// <summary>
        /// TEMP_DELTA is 2 bits, values 0 to 3.
        /// </summary>
        public const UInt32 TEMP_CONTROL_TEMP_DELTA_MASK = 0x00000003;
        public const UInt32 TEMP_CONTROL_MASK = 0x0000000F;

        /// <summary>
        /// AGC_REF_CONFIG holds a 4-bit gear above a 10-bit AGC value. Gear 3 with value 0x100
        /// gives (3 &lt;&lt; 10) | 0x100 = 0xD00.
        /// </summary>
        public const UInt32 AGC_REF_CONFIG = 0x26;
        public const UInt32 AGC_REF_CONFIG_AGC_GEAR_POS = 10;
        /// <summary>
        /// The gear holds 0 to 15 at bits 10-13.
        /// </summary>
        public const UInt32 AGC_REF_CONFIG_AGC_GEAR_MASK = 0x00003C00;
        public const UInt32 AGC_REF_CONFIG_AGC_VALUE_POS = 0;
        public const UInt32 AGC_REF_CONFIG_AGC_VALUE_MASK = 0x000003FF;
        /// <summary>
        /// 0x3FFF covers the gear and the value.
        /// </summary>
        public const UInt32 AGC_REF_CONFIG_MASK = 0x00003FFF;

        /// <summary>
        /// TXOCP_CONTROL and EMD_CONTROL define no register-wide _MASK constant.
        /// </summary>
        public const UInt32 TXOCP_CONTROL = 0x27;
        /// <summary>
        /// TXOCP_CONTROL has four 4-bit GSN fields at bits 4-19 and three low control bits. Its
        /// fields together span 0x000FFFFF.
        /// </summary>
        public const UInt32 TXOCP_CONTROL_TX_GSN_CW_CM_POS = 16;
        public const UInt32 TXOCP_CONTROL_TX_GSN_CW_CM_MASK = 0x000F0000;
        public const UInt32 TXOCP_CONTROL_TX_GSN_MOD_CM_POS = 12;
        public const UInt32 TXOCP_CONTROL_TX_GSN_MOD_CM_MASK = 0x0000F000;
        public const UInt32 TXOCP_CONTROL_TX_GSN_MOD_RM_POS = 8;
        public const UInt32 TXOCP_CONTROL_TX_GSN_MOD_RM_MASK = 0x00000F00;
        /// <summary>
        /// TX_GSN_CW_RM at bits 4-7 is the lowest GSN field. A value of 8 is written as 8 &lt;&lt;
        /// 4 = 0x80.
        /// </summary>
        public const UInt32 TXOCP_CONTROL_TX_GSN_CW_RM_POS = 4;
        public const UInt32 TXOCP_CONTROL_TX_GSN_CW_RM_MASK = 0x000000F0;
        public const UInt32 TXOCP_CONTROL_TX_CW_TO_MAX_RM_POS = 3;
        public const UInt32 TXOCP_CONTROL_TX_CW_TO_MAX_RM_MASK = 0x00000008;
        /// <summary>
        /// TX_CW_AMPLITUDE_RM is 2 bits at bits 1-2, values 0 to 3.
        /// </summary>
        public const UInt32 TXOCP_CONTROL_TX_CW_AMPLITUDE_RM_POS = 1;
        public const UInt32 TXOCP_CONTROL_TX_CW_AMPLITUDE_RM_MASK = 0x00000006;
        public const UInt32 TXOCP_CONTROL_TX_CW_AMP_REF2TVDD_POS = 0;
        public const UInt32 TXOCP_CONTROL_TX_CW_AMP_REF2TVDD_MASK = 0x00000001;

        /// <summary>
        /// EMD_CONTROL uses bits 0-9. Its fields together span 0x3FF, though no _MASK constant is
        /// defined for it.
        /// </summary>
        public const UInt32 EMD_CONTROL = 0x28;
        public const UInt32 EMD_CONTROL_EMD_TRANSMISSION_TIMER_USED_POS = 8;
        /// <summary>
        /// EMD_TRANSMISSION_TIMER_USED is 2 bits at bits 8-9, values 0 to 3.
        /// </summary>
        public const UInt32 EMD_CONTROL_EMD_TRANSMISSION_TIMER_USED_MASK = 0x00000300;
        public const UInt32 EMD_CONTROL_EMD_MISSING_CRC_IS_PROTOCOL_ERROR_TYPE_B_POS = 7;
        /// <summary>
        /// The type B and type A missing-CRC bits sit at 7 and 6. Setting both takes 0xC0.
        /// </summary>
        public const UInt32 EMD_CONTROL_EMD_MISSING_CRC_IS_PROTOCOL_ERROR_TYPE_B_MASK = 0x00000080;
        public const UInt32 EMD_CONTROL_EMD_MISSING_CRC_IS_PROTOCOL_ERROR_TYPE_A_POS = 6;
        public const UInt32 EMD_CONTROL_EMD_MISSING_CRC_IS_PROTOCOL_ERROR_TYPE_A_MASK = 0x00000040;
        public const UInt32 EMD_CONTROL_EMD_NOISE_BYTES_THRESHOLD_POS = 2;
        /// <summary>
        /// The noise threshold is 4 bits at bits 2-5. A threshold of 5 is written as 5 &lt;&lt; 2 =
        /// 0x14.
        /// </summary>
        public const UInt32 EMD_CONTROL_EMD_NOISE_BYTES_THRESHOLD_MASK = 0x0000003C;
        public const UInt32 EMD_CONTROL_EMD_TRANSMISSION_ERROR_ABOVE_NOISE_THRESHOLD_IS_NO_EMD_POS = 1;
        public const UInt32 EMD_CONTROL_EMD_TRANSMISSION_ERROR_ABOVE_NOISE_THRESHOLD_IS_NO_EMD_MASK = 0x00000002;
        /// <summary>
        /// EMD_ENABLE at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 EMD_CONTROL_EMD_ENABLE_POS = 0;
        public const UInt32 EMD_CONTROL_EMD_ENABLE_MASK = 0x00000001;

        /// <summary>
        /// ANA_PBF_CONTROL holds control bits in its low byte. Its register mask excludes bit 5.
        /// </summary>
        public const UInt32 ANA_PBF_CONTROL = 0x29;
        public const UInt32 ANA_PBF_CONTROL_PBF_INVERT_ON_TXACTIVE_POS = 7;
        public const UInt32 ANA_PBF_CONTROL_PBF_INVERT_ON_TXACTIVE_MASK = 0x00000080;
        public const UInt32 ANA_PBF_CONTROL_PBF_ALM_AUTO_SWITCH_ENABLE_POS = 6;
        public const UInt32 ANA_PBF_CONTROL_PBF_ALM_AUTO_SWITCH_ENABLE_MASK = 0x00000040;
        /// <summary>
        /// PBF_ALM_FW_RESET at bit 5 is the bit dropped by ANA_PBF_CONTROL_MASK (0x20 &amp; 0xDF =
        /// 0), so setting it means OR-ing 0x20 in separately.
        /// </summary>
        public const UInt32 ANA_PBF_CONTROL_PBF_ALM_FW_RESET_POS = 5;
        public const UInt32 ANA_PBF_CONTROL_PBF_ALM_FW_RESET_MASK = 0x00000020;
        public const UInt32 ANA_PBF_CONTROL_PBF_SHORT_SELECT_RM_POS = 4;
        public const UInt32 ANA_PBF_CONTROL_PBF_SHORT_SELECT_RM_MASK = 0x00000010;
        public const UInt32 ANA_PBF_CONTROL_PBF_SHORT_SELECT_POS = 2;
        /// <summary>
        /// PBF_SHORT_SELECT is 2 bits at bits 2-3, values 0 to 3.
        /// </summary>
        public const UInt32 ANA_PBF_CONTROL_PBF_SHORT_SELECT_MASK = 0x0000000C;
        public const UInt32 ANA_PBF_CONTROL_PBF_MOD_SELECT_POS = 0;
        /// <summary>
        /// PBF_MOD_SELECT is 2 bits at bits 0-1.
        /// </summary>
        public const UInt32 ANA_PBF_CONTROL_PBF_MOD_SELECT_MASK = 0x00000003;
        /// <summary>
        /// 0xDF keeps bits 0-4, 6 and 7.
        /// </summary>
        public const UInt32 ANA_PBF_CONTROL_MASK = 0x000000DF;

        /// <summary>
        /// TRANSCEIVER_CONFIG_RFU has three single-bit enables in bits 0-2.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_RFU = 0x2A;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_TX_WAIT_RFON_ENABLE_POS = 2;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_TX_WAIT_RFON_ENABLE_MASK = 0x00000004;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_RX_WAIT_RFON_ENABLE_POS = 1;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_RX_WAIT_RFON_ENABLE_MASK = 0x00000002;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_TX_MILLER_SYNC_ENABLE_POS = 0;
        public const UInt32 TRANSCEIVER_CONFIG_RFU_TX_MILLER_SYNC_ENABLE_MASK = 0x00000001;
        /// <summary>
        /// 0x7 covers the three enables.
        /// </summary>
        public const UInt32 TRANSCEIVER_CONFIG_RFU_MASK = 0x00000007;

        /// <summary>
        /// AGC_CONFIG0_RFU holds a test-mode bit, a 7-bit freeze value, a 9-bit threshold and a
        /// disable bit.
        /// </summary>
        public const UInt32 AGC_CONFIG0_RFU = 0x2B;
        public const UInt32 AGC_CONFIG0_RFU_AGC_TESTMODE_ENABLE_POS = 17;
        public const UInt32 AGC_CONFIG0_RFU_AGC_TESTMODE_ENABLE_MASK = 0x00020000;
        public const UInt32 AGC_CONFIG0_RFU_MILLER_BG_FREEZE_VALUE_POS = 10;
        /// <summary>
        /// MILLER_BG_FREEZE_VALUE is 7 bits at bits 10-16, values 0 to 127.
        /// </summary>
        public const UInt32 AGC_CONFIG0_RFU_MILLER_BG_FREEZE_VALUE_MASK = 0x0001FC00;
        public const UInt32 AGC_CONFIG0_RFU_AGC_THRESHOLD_POS = 1;
        /// <summary>
        /// AGC_THRESHOLD is 9 bits at bits 1-9, values 0 to 511. A threshold of 100 is written as
        /// 100 &lt;&lt; 1 = 0xC8.
        /// </summary>
        public const UInt32 AGC_CONFIG0_RFU_AGC_THRESHOLD_MASK = 0x000003FE;
        public const UInt32 AGC_CONFIG0_RFU_AGC_SYNC_COMP_DISABLE_POS = 0;
        public const UInt32 AGC_CONFIG0_RFU_AGC_SYNC_COMP_DISABLE_MASK = 0x00000001;
        /// <summary>
        /// 0x3FFFF covers bits 0-17.
        /// </summary>
        public const UInt32 AGC_CONFIG0_RFU_MASK = 0x0003FFFF;

        /// <summary>
        /// AGC_CONFIG1_RFU uses bits 0-30. Bit 31 lies outside its mask.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU = 0x2C;
        public const UInt32 AGC_CONFIG1_RFU_AGC_RF_DETECT_SEL_POS = 29;
        /// <summary>
        /// AGC_RF_DETECT_SEL is 2 bits at bits 29-30, values 0 to 3.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU_AGC_RF_DETECT_SEL_MASK = 0x60000000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_TX_SWITCH_VALUE_POS = 28;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_TX_SWITCH_VALUE_MASK = 0x10000000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_MAX_TXRFOFF_ENABLE_POS = 27;
        public const UInt32 AGC_CONFIG1_RFU_AGC_MAX_TXRFOFF_ENABLE_MASK = 0x08000000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_MASK_DURATION_POS = 21;
        /// <summary>
        /// AGC_MASK_DURATION is 6 bits at bits 21-26, values 0 to 63.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU_AGC_MASK_DURATION_MASK = 0x07E00000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_RESET_ON_RF_OFF_POS = 20;
        /// <summary>
        /// The freeze flags occupy bits 15-20 as single bits. Together they form 0x1F8000.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_RESET_ON_RF_OFF_MASK = 0x00100000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_MILLER_BG_POS = 19;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_MILLER_BG_MASK = 0x00080000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_SOF_DETECTED_POS = 18;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_SOF_DETECTED_MASK = 0x00040000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_DPRESENT_POS = 17;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_DPRESENT_MASK = 0x00020000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_DPRESENT_NEXT_POS = 16;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_DPRESENT_NEXT_MASK = 0x00010000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_RXWAIT_OFF_POS = 15;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FREEZE_ON_RXWAIT_OFF_MASK = 0x00008000;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_DURATION_POS = 5;
        /// <summary>
        /// AGC_FAST_MODE_DURATION is 10 bits at bits 5-14, values 0 to 1023.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_DURATION_MASK = 0x00007FE0;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_RFON_EXT_POS = 4;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_RFON_EXT_MASK = 0x00000010;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_TX_OVER_POS = 3;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_TX_OVER_MASK = 0x00000008;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_STEP_POS = 1;
        /// <summary>
        /// AGC_FAST_MODE_STEP is 2 bits at bits 1-2.
        /// </summary>
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_STEP_MASK = 0x00000006;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_ENABLE_POS = 0;
        public const UInt32 AGC_CONFIG1_RFU_AGC_FAST_MODE_ENABLE_MASK = 0x00000001;
        public const UInt32 AGC_CONFIG1_RFU_MASK = 0x7FFFFFFF;

        /// <summary>
        /// ANA_RX_RFU holds a 2-bit VMID select above two single bits.
        /// </summary>
        public const UInt32 ANA_RX_RFU = 0x2D;
        public const UInt32 ANA_RX_RFU_RX_VMID_RSEL_POS = 2;
        /// <summary>
        /// RX_VMID_RSEL takes values 0 to 3 at bits 2-3.
        /// </summary>
        public const UInt32 ANA_RX_RFU_RX_VMID_RSEL_MASK = 0x0000000C;
        public const UInt32 ANA_RX_RFU_RX_SHORT_MIX2ADC_POS = 1;
        public const UInt32 ANA_RX_RFU_RX_SHORT_MIX2ADC_MASK = 0x00000002;
        public const UInt32 ANA_RX_RFU_RX_OC_ENABLE_POS = 0;
        public const UInt32 ANA_RX_RFU_RX_OC_ENABLE_MASK = 0x00000001;
        public const UInt32 ANA_RX_RFU_MASK = 0x0000000F;

        /// <summary>
        /// ANA_RX_POWER_CONTROL_RFU is ten single bits at 0-9, so its mask 0x3FF keeps them all.
        /// </summary>
        public const UInt32 ANA_RX_POWER_CONTROL_RFU = 0x2E;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_MILLER_POS = 9;
        /// <summary>
        /// CM_PD_MILLER at bit 9 is the highest of the ten bits.
        /// </summary>
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_MILLER_MASK = 0x00000200;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_CLKREC_POS = 8;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_CLKREC_MASK = 0x00000100;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_DLL_POS = 7;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_DLL_MASK = 0x00000080;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_DLL_CP_POS = 6;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_CM_PD_DLL_CP_MASK = 0x00000040;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_ADC_Q_POS = 5;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_ADC_Q_MASK = 0x00000020;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_ADC_I_POS = 4;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_ADC_I_MASK = 0x00000010;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_BIAS_POS = 3;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_BIAS_MASK = 0x00000008;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_Q_POS = 2;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_Q_MASK = 0x00000004;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_I_POS = 1;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_PD_BBA_I_MASK = 0x00000002;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_SHORT_MIX2BBA_ST2_POS = 0;
        /// <summary>
        /// RX_SHORT_MIX2BBA_ST2 at bit 0 reads as reg &amp; 1.
        /// </summary>
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_RX_SHORT_MIX2BBA_ST2_MASK = 0x00000001;
        public const UInt32 ANA_RX_POWER_CONTROL_RFU_MASK = 0x000003FF;

        /// <summary>
        /// ANA_TX_CONTROL_RFU has two single bits, with mask 0x3.
        /// </summary>
        public const UInt32 ANA_TX_CONTROL_RFU = 0x2F;
        public const UInt32 ANA_TX_CONTROL_RFU_TX_PD_CLK_GEN_POS = 1;
        public const UInt32 ANA_TX_CONTROL_RFU_TX_PD_CLK_GEN_MASK = 0x00000002;
        public const UInt32 ANA_TX_CONTROL_RFU_TX_ALM_BPSK_ENABLE_POS = 0;
        public const UInt32 ANA_TX_CONTROL_RFU_TX_ALM_BPSK_ENABLE_MASK = 0x00000001;
        public const UInt32 ANA_TX_CONTROL_RFU_MASK = 0x00000003;

        /// <summary>
        /// DPLL_CONTROL_RFU holds single bits plus one 2-bit freeze field in bits 0-8.
        /// </summary>
        public const UInt32 DPLL_CONTROL_RFU = 0x30;
        public const UInt32 DPLL_CONTROL_RFU_SINGLE_LOOP_ALM_ENABLE_POS = 8;
        public const UInt32 DPLL_CONTROL_RFU_SINGLE_LOOP_ALM_ENABLE_MASK = 0x00000100;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_TX_ENV_POS = 6;
        /// <summary>
        /// DPLL_FREEZE_ON_TX_ENV is 2 bits at bits 6-7, values 0 to 3.
        /// </summary>
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_TX_ENV_MASK = 0x000000C0;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_FW_POS = 5;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_FW_MASK = 0x00000020;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_ADCBCM_ACTIVE_POS = 4;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_ADCBCM_ACTIVE_MASK = 0x00000010;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_RX_POS = 3;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_RX_MASK = 0x00000008;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_WAITDATA_POS = 2;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_FREEZE_ON_WAITDATA_MASK = 0x00000004;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_RESTART_GEAR_TXWAIT_POS = 1;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_RESTART_GEAR_TXWAIT_MASK = 0x00000002;
        public const UInt32 DPLL_CONTROL_RFU_DPLL_RESTART_GEAR_POS = 0;
        /// <summary>
        /// DPLL_RESTART_GEAR at bit 0 and DPLL_RESTART_GEAR_TXWAIT at bit 1 are adjacent single
        /// bits.
        /// </summary>
        public const UInt32 DPLL_CONTROL_RFU_DPLL_RESTART_GEAR_MASK = 0x00000001;
        public const UInt32 DPLL_CONTROL_RFU_MASK = 0x000001FF;

        /// <summary>
        /// DPLL_INIT_RFU is a run of small selector fields filling bits 0-12.
        /// </summary>
        public const UInt32 DPLL_INIT_RFU = 0x31;
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_TIME_POS = 11;
        /// <summary>
        /// DPLL_WAKEUP_TIME is 2 bits at bits 11-12, values 0 to 3.
        /// </summary>
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_TIME_MASK = 0x00001800;
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_INT_ENABLE_POS = 10;
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_INT_ENABLE_MASK = 0x00000400;
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_LF_SEL_POS = 8;
        /// <summary>
        /// DPLL_WAKEUP_LF_SEL and DPLL_TIME_INIT_SEL are 2 bits each, at bits 8-9 and 6-7.
        /// </summary>
        public const UInt32 DPLL_INIT_RFU_DPLL_WAKEUP_LF_SEL_MASK = 0x00000300;
        public const UInt32 DPLL_INIT_RFU_DPLL_TIME_INIT_SEL_POS = 6;
        public const UInt32 DPLL_INIT_RFU_DPLL_TIME_INIT_SEL_MASK = 0x000000C0;
        public const UInt32 DPLL_INIT_RFU_DPLL_INT_INIT_SEL_POS = 3;
        /// <summary>
        /// DPLL_INT_INIT_SEL at bits 3-5 and DPLL_PROP_INIT_SEL at bits 0-2 are 3 bits each. INT 4
        /// with PROP 2 gives (4 &lt;&lt; 3) | 2 = 0x22.
        /// </summary>
        public const UInt32 DPLL_INIT_RFU_DPLL_INT_INIT_SEL_MASK = 0x00000038;
        public const UInt32 DPLL_INIT_RFU_DPLL_PROP_INIT_SEL_POS = 0;
        public const UInt32 DPLL_INIT_RFU_DPLL_PROP_INIT_SEL_MASK = 0x00000007;
        public const UInt32 DPLL_INIT_RFU_MASK = 0x00001FFF;

        /// <summary>
        /// DPLL_INIT_FREQ_RFU holds a 16-bit control value under one enable bit.
        /// </summary>
        public const UInt32 DPLL_INIT_FREQ_RFU = 0x32;
        public const UInt32 DPLL_INIT_FREQ_RFU_DPLL_SATURATION_ENABLE_POS = 16;
        public const UInt32 DPLL_INIT_FREQ_RFU_DPLL_SATURATION_ENABLE_MASK = 0x00010000;
        public const UInt32 DPLL_INIT_FREQ_RFU_DPLL_CTRL_POS = 0;
        /// <summary>
        /// DPLL_CTRL is the low 16 bits, 0 to 65,535.
        /// </summary>
        public const UInt32 DPLL_INIT_FREQ_RFU_DPLL_CTRL_MASK = 0x0000FFFF;
        public const UInt32 DPLL_INIT_FREQ_RFU_MASK = 0x0001FFFF;

        /// <summary>
        /// MISC_CONTROL_RFU holds a 2-bit extend selector and five single bits in bits 0-6.
        /// </summary>
        public const UInt32 MISC_CONTROL_RFU = 0x33;
        public const UInt32 MISC_CONTROL_RFU_TADT_EXTEND_SELECT_POS = 5;
        /// <summary>
        /// TADT_EXTEND_SELECT is 2 bits at bits 5-6, values 0 to 3.
        /// </summary>
        public const UInt32 MISC_CONTROL_RFU_TADT_EXTEND_SELECT_MASK = 0x00000060;
        public const UInt32 MISC_CONTROL_RFU_LONG_LD_MASK_ENABLE_POS = 4;
        public const UInt32 MISC_CONTROL_RFU_LONG_LD_MASK_ENABLE_MASK = 0x00000010;
        public const UInt32 MISC_CONTROL_RFU_TIDT_SKIP_ENABLE_POS = 3;
        public const UInt32 MISC_CONTROL_RFU_TIDT_SKIP_ENABLE_MASK = 0x00000008;
        public const UInt32 MISC_CONTROL_RFU_MILLER_DECODER_SEL_POS = 2;
        public const UInt32 MISC_CONTROL_RFU_MILLER_DECODER_SEL_MASK = 0x00000004;
        public const UInt32 MISC_CONTROL_RFU_TADT_SKIP_CHECK_ENABLE_POS = 1;
        public const UInt32 MISC_CONTROL_RFU_TADT_SKIP_CHECK_ENABLE_MASK = 0x00000002;
        public const UInt32 MISC_CONTROL_RFU_RF_FREQ_OK_OVERRIDE_ENABLE_POS = 0;
        public const UInt32 MISC_CONTROL_RFU_RF_FREQ_OK_OVERRIDE_ENABLE_MASK = 0x00000001;
        public const UInt32 MISC_CONTROL_RFU_MASK = 0x0000007F;

        /// <summary>
        /// PAD_CONFIG_RFU holds a 4-bit value under a single source-select bit.
        /// </summary>
        public const UInt32 PAD_CONFIG_RFU = 0x34;
        public const UInt32 PAD_CONFIG_RFU_TX_GSN_SRC_SEL_POS = 4;
        public const UInt32 PAD_CONFIG_RFU_TX_GSN_SRC_SEL_MASK = 0x00000010;
        public const UInt32 PAD_CONFIG_RFU_TX_GSN_CW_SB_POS = 0;
        /// <summary>
        /// TX_GSN_CW_SB takes values 0 to 15 at bits 0-3.
        /// </summary>
        public const UInt32 PAD_CONFIG_RFU_TX_GSN_CW_SB_MASK = 0x0000000F;
        public const UInt32 PAD_CONFIG_RFU_MASK = 0x0000001F;

        /// <summary>
        /// ANA_AGC_RFU has one field, AGC_PD at bit 0, so its field mask and register mask are both
        /// 1.
        /// </summary>
        public const UInt32 ANA_AGC_RFU = 0x35;
        public const UInt32 ANA_AGC_RFU_AGC_PD_POS = 0;
        public const UInt32 ANA_AGC_RFU_AGC_PD_MASK = 0x00000001;
        public const UInt32 ANA_AGC_RFU_MASK = 0x00000001;

        /// <summary>
        /// TX_CONTROL_RFU holds two single bits in its low two positions.
        /// </summary>
        public const UInt32 TX_CONTROL_RFU = 0x36;
        public const UInt32 TX_CONTROL_RFU_TX_CM_GSN_MOD_ON_TXACTIVE_POS = 1;
        public const UInt32 TX_CONTROL_RFU_TX_CM_GSN_MOD_ON_TXACTIVE_MASK = 0x00000002;
        public const UInt32 TX_CONTROL_RFU_TX_INVERT_POS = 0;
        public const UInt32 TX_CONTROL_RFU_TX_INVERT_MASK = 0x00000001;
        public const UInt32 TX_CONTROL_RFU_MASK = 0x00000003;

        /// <summary>
        /// SIGPRO_CM_CONFIG_RFU uses all 32 bits, so its mask is 0xFFFFFFFF and reaches the sign
        /// position of a 32-bit value.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU = 0x37;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_MILLER_SOURCE_EXT_POS = 30;
        /// <summary>
        /// Because the register is UInt32, (reg &amp; 0xC0000000) &gt;&gt; 30 is a logical shift
        /// and yields 0 to 3 with no sign bits.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_MILLER_SOURCE_EXT_MASK = 0xC0000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_CMPLUS_MILLER_POS = 29;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_CMPLUS_MILLER_MASK = 0x20000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_ADCBCM_MANCHESTER_POS = 28;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_ADCBCM_MANCHESTER_MASK = 0x10000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_ADCBCM_MILLER_POS = 27;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_USE_ADCBCM_MILLER_MASK = 0x08000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SIGPRO_IN_SEL_POS = 25;
        /// <summary>
        /// SIGPRO_IN_SEL is 2 bits at bits 25-26, values 0 to 3.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SIGPRO_IN_SEL_MASK = 0x06000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_TARGET_POS = 24;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_TARGET_MASK = 0x01000000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SYNC_MODE_SEL_POS = 22;
        /// <summary>
        /// SYNC_MODE_SEL is 2 bits at bits 22-23.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SYNC_MODE_SEL_MASK = 0x00C00000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_EPSILON_TH_POS = 16;
        /// <summary>
        /// EPSILON_TH is 6 bits at bits 16-21, values 0 to 63.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_EPSILON_TH_MASK = 0x003F0000;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_WATCH_DOG_VAL_POS = 8;
        /// <summary>
        /// WATCH_DOG_VAL is one byte at bits 8-15. A value of 0x40 is written as 0x4000.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_WATCH_DOG_VAL_MASK = 0x0000FF00;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_WATCH_DOG_ENABLE_POS = 7;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_WATCH_DOG_ENABLE_MASK = 0x00000080;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SYNC_MODE_ENABLE_POS = 6;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_SYNC_MODE_ENABLE_MASK = 0x00000040;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_EDGE_DETECT_DYN_ENABLE_POS = 5;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_EDGE_DETECT_DYN_ENABLE_MASK = 0x00000020;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_848_POS = 4;
        /// <summary>
        /// The ADCBCM enables at bits 0-4 together form 0x1F.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_848_MASK = 0x00000010;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_424_POS = 3;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_424_MASK = 0x00000008;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_212_POS = 2;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_212_MASK = 0x00000004;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_106_POS = 1;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_106_MASK = 0x00000002;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_POS = 0;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_ADCBCM_ENABLE_MASK = 0x00000001;
        public const UInt32 SIGPRO_CM_CONFIG_RFU_MASK = 0xFFFFFFFF;

        /// <summary>
        /// SIGPRO_CM_CONFIG2_RFU is thirteen bits of decoder options, so its mask is 0x1FFF.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG2_RFU = 0x38;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_DIG_CLOCK_FAIL_DETECTION_ENABLE_POS = 12;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_DIG_CLOCK_FAIL_DETECTION_ENABLE_MASK = 0x00001000;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MANCHESTER_SOURCE_EXT_POS = 11;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MANCHESTER_SOURCE_EXT_MASK = 0x00000800;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_USE_RFCOUNTER_POS = 10;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_USE_RFCOUNTER_MASK = 0x00000400;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_FILTER_ENABLE_POS = 9;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_FILTER_ENABLE_MASK = 0x00000200;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_NRZ_DEC_ENABLE_POS = 8;
        /// <summary>
        /// The three decoder enables for NRZ, Manchester and Miller sit at bits 8, 7 and 6.
        /// Together they form 0x1C0.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_NRZ_DEC_ENABLE_MASK = 0x00000100;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MANCHESTER_DEC_ENABLE_POS = 7;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MANCHESTER_DEC_ENABLE_MASK = 0x00000080;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MILLER_DEC_ENABLE_POS = 6;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MILLER_DEC_ENABLE_MASK = 0x00000040;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_CALIB_OFF_POS = 5;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_CALIB_OFF_MASK = 0x00000020;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_EDGE_SEL_POS = 4;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_ADV_MILLER_EDGE_SEL_MASK = 0x00000010;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_CM_EGT_CHECK_POS = 3;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_CM_EGT_CHECK_MASK = 0x00000008;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_TAU_POS = 1;
        /// <summary>
        /// TAU is 2 bits at bits 1-2, values 0 to 3.
        /// </summary>
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_TAU_MASK = 0x00000006;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MODE_DETECTOR_OFF_POS = 0;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MODE_DETECTOR_OFF_MASK = 0x00000001;
        public const UInt32 SIGPRO_CM_CONFIG2_RFU_MASK = 0x00001FFF;

        /// <summary>
        /// SIGPRO_RM_CONFIG_RFU holds a 16-bit sync value and smaller sync and correlator fields.
        /// Its mask drops the reserved bit 7.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU = 0x39;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_VAL_POS = 16;
        /// <summary>
        /// A sync value of 0xABCD is written as 0xABCD &lt;&lt; 16 = 0xABCD0000.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_VAL_MASK = 0xFFFF0000;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_LEN_POS = 12;
        /// <summary>
        /// SYNC_LEN is 4 bits at bits 12-15, values 0 to 15.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_LEN_MASK = 0x0000F000;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_NEGEDGE_POS = 11;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_NEGEDGE_MASK = 0x00000800;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_LAST_SYNC_HALF_POS = 10;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_LAST_SYNC_HALF_MASK = 0x00000400;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_TYPE_POS = 8;
        /// <summary>
        /// SYNC_TYPE is 2 bits at bits 8-9.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU_SYNC_TYPE_MASK = 0x00000300;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_RESERVED_POS = 7;
        /// <summary>
        /// RESERVED at bit 7 is the bit 0xFFFFFF7F leaves out.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU_RESERVED_MASK = 0x00000080;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_EGT_CHECK_POS = 6;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_EGT_CHECK_MASK = 0x00000040;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_SPEED_POS = 4;
        /// <summary>
        /// CORR_SPEED at bits 4-5 and CORR_FREQ at bits 2-3 are 2 bits each.
        /// </summary>
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_SPEED_MASK = 0x00000030;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_FREQ_POS = 2;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_FREQ_MASK = 0x0000000C;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_LENGTH_POS = 1;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_LENGTH_MASK = 0x00000002;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_INV_POS = 0;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_CORR_INV_MASK = 0x00000001;
        public const UInt32 SIGPRO_RM_CONFIG_RFU_MASK = 0xFFFFFF7F;

        /// <summary>
        /// RX_CONFIG_REG_RFU holds receive error-detection and framing options across bits 2-29,
        /// with three reserved gaps that its mask drops.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU = 0x3A;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_EMD_ON_SOVER_POS = 29;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_EMD_ON_SOVER_MASK = 0x20000000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_MISSING_PARITY_IS_EMD_POS = 28;
        public const UInt32 RX_CONFIG_REG_RFU_RX_MISSING_PARITY_IS_EMD_MASK = 0x10000000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_ADVANCED_EMD_ENABLE_POS = 27;
        public const UInt32 RX_CONFIG_REG_RFU_RX_ADVANCED_EMD_ENABLE_MASK = 0x08000000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_ERROR_IS_EMD_POS = 26;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_ERROR_IS_EMD_MASK = 0x04000000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_EMD_SUP_POS = 23;
        /// <summary>
        /// RX_EMD_SUP is 3 bits at bits 23-25, values 0 to 7.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RX_EMD_SUP_MASK = 0x03800000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_COLL_IS_DATA_ERROR_POS = 22;
        public const UInt32 RX_CONFIG_REG_RFU_RX_COLL_IS_DATA_ERROR_MASK = 0x00400000;
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED_POS = 21;
        /// <summary>
        /// RESERVED at bit 21 sits between RX_COLL_IS_DATA_ERROR and RX_CRC_ALLOW_BITS.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED_MASK = 0x00200000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_CRC_ALLOW_BITS_POS = 20;
        public const UInt32 RX_CONFIG_REG_RFU_RX_CRC_ALLOW_BITS_MASK = 0x00100000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_FORCE_CRC_WRITE_POS = 19;
        public const UInt32 RX_CONFIG_REG_RFU_RX_FORCE_CRC_WRITE_MASK = 0x00080000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_ERR_8BITS_ENABLE_POS = 18;
        public const UInt32 RX_CONFIG_REG_RFU_RX_PARITY_ERR_8BITS_ENABLE_MASK = 0x00040000;
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED1_POS = 15;
        /// <summary>
        /// RESERVED1 covers bits 15-17.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED1_MASK = 0x00038000;
        public const UInt32 RX_CONFIG_REG_RFU_RX_EOF_SYMBOL_POS = 7;
        /// <summary>
        /// RX_EOF_SYMBOL is one byte at bits 7-14. A symbol of 0x5A is written as 0x5A &lt;&lt; 7 =
        /// 0x2D00.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RX_EOF_SYMBOL_MASK = 0x00007F80;
        public const UInt32 RX_CONFIG_REG_RFU_RX_EOF_TYPE_POS = 6;
        public const UInt32 RX_CONFIG_REG_RFU_RX_EOF_TYPE_MASK = 0x00000040;
        public const UInt32 RX_CONFIG_REG_RFU_RX_STOP_CONDITION_POS = 4;
        /// <summary>
        /// RX_STOP_CONDITION is 2 bits at bits 4-5, values 0 to 3.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RX_STOP_CONDITION_MASK = 0x00000030;
        public const UInt32 RX_CONFIG_REG_RFU_RX_MSB_FIRST_POS = 3;
        public const UInt32 RX_CONFIG_REG_RFU_RX_MSB_FIRST_MASK = 0x00000008;
        public const UInt32 RX_CONFIG_REG_RFU_RX_STOPBIT_ENABLE_POS = 2;
        public const UInt32 RX_CONFIG_REG_RFU_RX_STOPBIT_ENABLE_MASK = 0x00000004;
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED2_POS = 0;
        /// <summary>
        /// RESERVED2 covers bits 0-1, which is why the register mask ends in ...FC.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_RESERVED2_MASK = 0x00000003;
        /// <summary>
        /// 0x3FDC7FFC leaves out the three reserved fields at bit 21, bits 15-17 and bits 0-1.
        /// </summary>
        public const UInt32 RX_CONFIG_REG_RFU_MASK = 0x3FDC7FFC;

        /// <summary>
        /// TX_DATA_MOD_RFU bits 0-8 use the same layout as bits 0-8 of TX_SYMBOL01_MOD_RFU and
        /// TX_SYMBOL23_MOD_RFU.
        /// </summary>
        public const UInt32 TX_DATA_MOD_RFU = 0x3B;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_MILLER_ENABLE_POS = 8;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_MILLER_ENABLE_MASK = 0x00000100;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_INV_ENV_POS = 7;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_INV_ENV_MASK = 0x00000080;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_ENV_TYPE_POS = 4;
        /// <summary>
        /// TX_DATA_ENV_TYPE is 3 bits at bits 4-6, values 0 to 7.
        /// </summary>
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_ENV_TYPE_MASK = 0x00000070;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_SC_FREQ_POS = 3;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_SC_FREQ_MASK = 0x00000008;
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_BIT_FREQ_POS = 0;
        /// <summary>
        /// TX_DATA_BIT_FREQ is 3 bits at bits 0-2. A frequency selector of 6 with SC_FREQ set gives
        /// 0x8 | 6 = 0xE.
        /// </summary>
        public const UInt32 TX_DATA_MOD_RFU_TX_DATA_BIT_FREQ_MASK = 0x00000007;
        public const UInt32 TX_DATA_MOD_RFU_MASK = 0x000001FF;

        /// <summary>
        /// TX_FRAME_CONFIG_RFU holds transmit framing fields in bits 8-15 above a reserved low
        /// byte.
        /// </summary>
        public const UInt32 TX_FRAME_CONFIG_RFU = 0x3C;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_DATA_CODE_TYPE_POS = 13;
        /// <summary>
        /// TX_DATA_CODE_TYPE is 3 bits at bits 13-15, values 0 to 7.
        /// </summary>
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_DATA_CODE_TYPE_MASK = 0x0000E000;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_STOPBIT_TYPE_POS = 10;
        /// <summary>
        /// TX_STOPBIT_TYPE is 3 bits at bits 10-12.
        /// </summary>
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_STOPBIT_TYPE_MASK = 0x00001C00;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_STARTBIT_ENABLE_POS = 9;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_STARTBIT_ENABLE_MASK = 0x00000200;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_MSB_FIRST_POS = 8;
        public const UInt32 TX_FRAME_CONFIG_RFU_TX_MSB_FIRST_MASK = 0x00000100;
        public const UInt32 TX_FRAME_CONFIG_RFU_RESERVED_POS = 0;
        public const UInt32 TX_FRAME_CONFIG_RFU_RESERVED_MASK = 0x000000FF;
        /// <summary>
        /// This mask covers bits 8-15 only, so the RESERVED byte at bits 0-7 falls outside it.
        /// </summary>
        public const UInt32 TX_FRAME_CONFIG_RFU_MASK = 0x0000FF00;

        /// <summary>
        /// TX_SYMBOL_CONFIG_RFU holds symbol lengths in bits 0-15 and burst settings for symbols 0
        /// and 1 in bits 16-29.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU = 0x3D;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_LEN_POS = 26;
        /// <summary>
        /// The symbol 1 burst fields at 23-29 repeat the symbol 0 burst fields at 16-22, shifted up
        /// by 7. Each symbol 1 position equals its symbol 0 position plus 7.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_LEN_MASK = 0x3C000000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_TYPE_POS = 25;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_TYPE_MASK = 0x02000000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_ONLY_POS = 24;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_ONLY_MASK = 0x01000000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_ENABLE_POS = 23;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_BURST_ENABLE_MASK = 0x00800000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_LEN_POS = 19;
        /// <summary>
        /// TX_SYMBOL0_BURST_LEN is 4 bits at bits 19-22, values 0 to 15.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_LEN_MASK = 0x00780000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_TYPE_POS = 18;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_TYPE_MASK = 0x00040000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_ONLY_POS = 17;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_ONLY_MASK = 0x00020000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_ENABLE_POS = 16;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_BURST_ENABLE_MASK = 0x00010000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL3_LEN_POS = 13;
        /// <summary>
        /// SYMBOL3_LEN and SYMBOL2_LEN are 3 bits each (0-7), at bits 13-15 and 10-12.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL3_LEN_MASK = 0x0000E000;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL2_LEN_POS = 10;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL2_LEN_MASK = 0x00001C00;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_LEN_POS = 5;
        /// <summary>
        /// SYMBOL1_LEN at bits 5-9 and SYMBOL0_LEN at bits 0-4 are 5 bits each (0-31). SYMBOL1 10
        /// with SYMBOL0 3 gives (10 &lt;&lt; 5) | 3 = 0x143.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL1_LEN_MASK = 0x000003E0;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_LEN_POS = 0;
        public const UInt32 TX_SYMBOL_CONFIG_RFU_TX_SYMBOL0_LEN_MASK = 0x0000001F;
        /// <summary>
        /// 0x3FFFFFFF covers bits 0-29, every field of TX_SYMBOL_CONFIG_RFU.
        /// </summary>
        public const UInt32 TX_SYMBOL_CONFIG_RFU_MASK = 0x3FFFFFFF;

        /// <summary>
        /// Addresses from 0x80 upward form a second block. They are not contiguous with 0x00-0x42,
        /// so code that walks registers by address must handle the gap.
        /// </summary>
        public const UInt32 TX_SYMBOL0_DEF_RFU = 0x3E;
        /// <summary>
        /// The symbol 0 definition is one 28-bit field at bits 0-27, so its field mask and register
        /// mask are the same.
        /// </summary>
        public const UInt32 TX_SYMBOL0_DEF_RFU_TX_SYMBOL0_DEF_POS = 0;
        public const UInt32 TX_SYMBOL0_DEF_RFU_TX_SYMBOL0_DEF_MASK = 0x0FFFFFFF;
        public const UInt32 TX_SYMBOL0_DEF_RFU_MASK = 0x0FFFFFFF;

        /// <summary>
        /// TX_SYMBOL1_DEF_RFU repeats the symbol 0 layout at the next address.
        /// </summary>
        public const UInt32 TX_SYMBOL1_DEF_RFU = 0x3F;
        public const UInt32 TX_SYMBOL1_DEF_RFU_TX_SYMBOL1_DEF_POS = 0;
        public const UInt32 TX_SYMBOL1_DEF_RFU_TX_SYMBOL1_DEF_MASK = 0x0FFFFFFF;
        public const UInt32 TX_SYMBOL1_DEF_RFU_MASK = 0x0FFFFFFF;

        /// <summary>
        /// TX_SYMBOL23_DEF_RFU holds two 8-bit definitions with a reserved byte between them.
        /// Symbol 3 0x12 with symbol 2 0x34 gives 0x00120034.
        /// </summary>
        public const UInt32 TX_SYMBOL23_DEF_RFU = 0x40;
        public const UInt32 TX_SYMBOL23_DEF_RFU_TX_SYMBOL3_DEF_POS = 16;
        public const UInt32 TX_SYMBOL23_DEF_RFU_TX_SYMBOL3_DEF_MASK = 0x00FF0000;
        public const UInt32 TX_SYMBOL23_DEF_RFU_RESERVED_POS = 8;
        public const UInt32 TX_SYMBOL23_DEF_RFU_RESERVED_MASK = 0x0000FF00;
        public const UInt32 TX_SYMBOL23_DEF_RFU_TX_SYMBOL2_DEF_POS = 0;
        public const UInt32 TX_SYMBOL23_DEF_RFU_TX_SYMBOL2_DEF_MASK = 0x000000FF;
        /// <summary>
        /// 0x00FF00FF keeps both definitions and drops the reserved byte at 8-15.
        /// </summary>
        public const UInt32 TX_SYMBOL23_DEF_RFU_MASK = 0x00FF00FF;

        /// <summary>
        /// TX_SYMBOL01_MOD_RFU adds an 8-bit modulation width at bits 16-23 above the shared low
        /// 9-bit layout.
        /// </summary>
        public const UInt32 TX_SYMBOL01_MOD_RFU = 0x41;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_MODWIDTH_POS = 16;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_MODWIDTH_MASK = 0x00FF0000;
        public const UInt32 TX_SYMBOL01_MOD_RFU_RESERVED_POS = 9;
        /// <summary>
        /// Reserved bits 9-15 fall outside the register mask 0x00FF01FF.
        /// </summary>
        public const UInt32 TX_SYMBOL01_MOD_RFU_RESERVED_MASK = 0x0000FE00;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_MILLER_ENABLE_POS = 8;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_MILLER_ENABLE_MASK = 0x00000100;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_INV_ENV_POS = 7;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_INV_ENV_MASK = 0x00000080;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_ENV_TYPE_POS = 4;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_ENV_TYPE_MASK = 0x00000070;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_SC_FREQ_POS = 3;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_SC_FREQ_MASK = 0x00000008;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_BIT_FREQ_POS = 0;
        public const UInt32 TX_SYMBOL01_MOD_RFU_TX_S01_BIT_FREQ_MASK = 0x00000007;
        public const UInt32 TX_SYMBOL01_MOD_RFU_MASK = 0x00FF01FF;

        /// <summary>
        /// TX_SYMBOL23_MOD_RFU has only the shared low 9-bit layout and no width field, so its mask
        /// is 0x1FF.
        /// </summary>
        public const UInt32 TX_SYMBOL23_MOD_RFU = 0x42;
        public const UInt32 TX_SYMBOL23_MOD_RFU_RESERVED_POS = 9;
        public const UInt32 TX_SYMBOL23_MOD_RFU_RESERVED_MASK = 0x0000FE00;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_MILLER_ENABLE_POS = 8;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_MILLER_ENABLE_MASK = 0x00000100;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_INV_ENV_POS = 7;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_INV_ENV_MASK = 0x00000080;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_ENV_TYPE_POS = 4;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_ENV_TYPE_MASK = 0x00000070;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_SC_FREQ_POS = 3;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_SC_FREQ_MASK = 0x00000008;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_BIT_FREQ_POS = 0;
        public const UInt32 TX_SYMBOL23_MOD_RFU_TX_S23_BIT_FREQ_MASK = 0x00000007;
        public const UInt32 TX_SYMBOL23_MOD_RFU_MASK = 0x000001FF;

        /// <summary>
        /// ANA_TX_AMPLITUDE_EXT at 0x80 opens the second address block. Its only field is TX_PD at
        /// bit 0.
        /// </summary>
        public const UInt32 ANA_TX_AMPLITUDE_EXT = 0x80;
        public const UInt32 ANA_TX_AMPLITUDE_EXT_TX_PD_POS = 0;
        public const UInt32 ANA_TX_AMPLITUDE_EXT_TX_PD_MASK = 0x00000001;
        public const UInt32 ANA_TX_AMPLITUDE_EXT_MASK = 0x00000001;

        /// <summary>
        /// CLOCK_CONTROL_EXT holds a 2-bit clock select and three single bits. Its mask 0x1B leaves
        /// out bit 2.
        /// </summary>
        public const UInt32 CLOCK_CONTROL_EXT = 0x81;
        public const UInt32 CLOCK_CONTROL_EXT_FORCE_TEMP_CLK_ON_RFOFF_POS = 4;
        public const UInt32 CLOCK_CONTROL_EXT_FORCE_TEMP_CLK_ON_RFOFF_MASK = 0x00000010;
        public const UInt32 CLOCK_CONTROL_EXT_FORCE_PLL_CLOCK_ON_TXACTIVE_POS = 3;
        public const UInt32 CLOCK_CONTROL_EXT_FORCE_PLL_CLOCK_ON_TXACTIVE_MASK = 0x00000008;
        /// <summary>
        /// RELEASE_TEMP_CLOCK at bit 2 is the bit 0x1B excludes (0x4 &amp; 0x1B = 0), so setting it
        /// means OR-ing 0x4 in separately.
        /// </summary>
        public const UInt32 CLOCK_CONTROL_EXT_RELEASE_TEMP_CLOCK_POS = 2;
        public const UInt32 CLOCK_CONTROL_EXT_RELEASE_TEMP_CLOCK_MASK = 0x00000004;
        public const UInt32 CLOCK_CONTROL_EXT_CLIF_CLOCK_SELECT_POS = 0;
        /// <summary>
        /// CLIF_CLOCK_SELECT is 2 bits at bits 0-1, values 0 to 3.
        /// </summary>
        public const UInt32 CLOCK_CONTROL_EXT_CLIF_CLOCK_SELECT_MASK = 0x00000003;
        public const UInt32 CLOCK_CONTROL_EXT_MASK = 0x0000001B;

        /// <summary>
        /// DPLL_GEAR_EXT splits bits 0-19 into three update selectors of 7, 7 and 6 bits.
        /// </summary>
        public const UInt32 DPLL_GEAR_EXT = 0x82;
        public const UInt32 DPLL_GEAR_EXT_DPLL_TIME_UPDATE_SEL_POS = 14;
        /// <summary>
        /// DPLL_TIME_UPDATE_SEL is 6 bits at bits 14-19, values 0 to 63.
        /// </summary>
        public const UInt32 DPLL_GEAR_EXT_DPLL_TIME_UPDATE_SEL_MASK = 0x000FC000;
        public const UInt32 DPLL_GEAR_EXT_DPLL_INT_UPDATE_SEL_POS = 7;
        /// <summary>
        /// DPLL_INT_UPDATE_SEL at bits 7-13 and DPLL_PROP_UPDATE_SEL at bits 0-6 are 7 bits each
        /// (0-127).
        /// </summary>
        public const UInt32 DPLL_GEAR_EXT_DPLL_INT_UPDATE_SEL_MASK = 0x00003F80;
        public const UInt32 DPLL_GEAR_EXT_DPLL_PROP_UPDATE_SEL_POS = 0;
        public const UInt32 DPLL_GEAR_EXT_DPLL_PROP_UPDATE_SEL_MASK = 0x0000007F;
        public const UInt32 DPLL_GEAR_EXT_MASK = 0x000FFFFF;

        /// <summary>
        /// IRQ_ENABLE_EXT, IRQ_STATUS_EXT and IRQ_SET_CLEAR_EXT share bit positions 0-9 in the same
        /// way as the base IRQ trio.
        /// </summary>
        public const UInt32 IRQ_ENABLE_EXT = 0x83;
        /// <summary>
        /// The ten extended enables span bits 0-9, or 0x3FF together. No IRQ_ENABLE_EXT_MASK is
        /// defined.
        /// </summary>
        public const UInt32 IRQ_ENABLE_EXT_AGC_RFOFF_DET_IRQ_SET_ENABLE_POS = 9;
        public const UInt32 IRQ_ENABLE_EXT_AGC_RFOFF_DET_IRQ_SET_ENABLE_MASK = 0x00000200;
        /// <summary>
        /// TX_DATA_REQ at bit 8 and RX_DATA_AV at bit 7 have the same positions in the status and
        /// clear registers.
        /// </summary>
        public const UInt32 IRQ_ENABLE_EXT_TX_DATA_REQ_IRQ_SET_ENABLE_POS = 8;
        public const UInt32 IRQ_ENABLE_EXT_TX_DATA_REQ_IRQ_SET_ENABLE_MASK = 0x00000100;
        public const UInt32 IRQ_ENABLE_EXT_RX_DATA_AV_IRQ_SET_ENABLE_POS = 7;
        public const UInt32 IRQ_ENABLE_EXT_RX_DATA_AV_IRQ_SET_ENABLE_MASK = 0x00000080;
        public const UInt32 IRQ_ENABLE_EXT_RX_BUFFER_OVERFLOW_IRQ_SET_ENABLE_POS = 6;
        public const UInt32 IRQ_ENABLE_EXT_RX_BUFFER_OVERFLOW_IRQ_SET_ENABLE_MASK = 0x00000040;
        public const UInt32 IRQ_ENABLE_EXT_TX_WATERLEVEL_IRQ_SET_ENABLE_POS = 5;
        public const UInt32 IRQ_ENABLE_EXT_TX_WATERLEVEL_IRQ_SET_ENABLE_MASK = 0x00000020;
        public const UInt32 IRQ_ENABLE_EXT_RX_WATERLEVEL_IRQ_SET_ENABLE_POS = 4;
        public const UInt32 IRQ_ENABLE_EXT_RX_WATERLEVEL_IRQ_SET_ENABLE_MASK = 0x00000010;
        /// <summary>
        /// TIMER3 has its enable in this extended register at bit 3, not in IRQ_ENABLE with timers
        /// 0-2.
        /// </summary>
        public const UInt32 IRQ_ENABLE_EXT_TIMER3_IRQ_SET_ENABLE_POS = 3;
        public const UInt32 IRQ_ENABLE_EXT_TIMER3_IRQ_SET_ENABLE_MASK = 0x00000008;
        public const UInt32 IRQ_ENABLE_EXT_CLOCK_ERROR_IRQ_SET_ENABLE_POS = 2;
        public const UInt32 IRQ_ENABLE_EXT_CLOCK_ERROR_IRQ_SET_ENABLE_MASK = 0x00000004;
        public const UInt32 IRQ_ENABLE_EXT_NFCWI_RING_IRQ_SET_ENABLE_POS = 1;
        public const UInt32 IRQ_ENABLE_EXT_NFCWI_RING_IRQ_SET_ENABLE_MASK = 0x00000002;
        /// <summary>
        /// SIGIN_ACT at bit 0 reads as reg &amp; 1, with mask 1 here and in the other extended IRQ
        /// registers.
        /// </summary>
        public const UInt32 IRQ_ENABLE_EXT_SIGIN_ACT_IRQ_SET_ENABLE_POS = 0;
        public const UInt32 IRQ_ENABLE_EXT_SIGIN_ACT_IRQ_SET_ENABLE_MASK = 0x00000001;

        /// <summary>
        /// IRQ_STATUS_EXT at 0x84 reports the ten extended flags. A status of 0x140 means
        /// RX_BUFFER_OVERFLOW (0x40) and TX_DATA_REQ (0x100) are both set.
        /// </summary>
        public const UInt32 IRQ_STATUS_EXT = 0x84;
        public const UInt32 IRQ_STATUS_EXT_AGC_RFOFF_DET_IRQ_POS = 9;
        public const UInt32 IRQ_STATUS_EXT_AGC_RFOFF_DET_IRQ_MASK = 0x00000200;
        public const UInt32 IRQ_STATUS_EXT_TX_DATA_REQ_IRQ_POS = 8;
        public const UInt32 IRQ_STATUS_EXT_TX_DATA_REQ_IRQ_MASK = 0x00000100;
        public const UInt32 IRQ_STATUS_EXT_RX_DATA_AV_IRQ_POS = 7;
        public const UInt32 IRQ_STATUS_EXT_RX_DATA_AV_IRQ_MASK = 0x00000080;
        /// <summary>
        /// RX_BUFFER_OVERFLOW at bit 6 sits between the waterlevel flags and RX_DATA_AV.
        /// </summary>
        public const UInt32 IRQ_STATUS_EXT_RX_BUFFER_OVERFLOW_IRQ_POS = 6;
        public const UInt32 IRQ_STATUS_EXT_RX_BUFFER_OVERFLOW_IRQ_MASK = 0x00000040;
        public const UInt32 IRQ_STATUS_EXT_TX_WATERLEVEL_IRQ_POS = 5;
        public const UInt32 IRQ_STATUS_EXT_TX_WATERLEVEL_IRQ_MASK = 0x00000020;
        public const UInt32 IRQ_STATUS_EXT_RX_WATERLEVEL_IRQ_POS = 4;
        public const UInt32 IRQ_STATUS_EXT_RX_WATERLEVEL_IRQ_MASK = 0x00000010;
        public const UInt32 IRQ_STATUS_EXT_TIMER3_IRQ_POS = 3;
        public const UInt32 IRQ_STATUS_EXT_TIMER3_IRQ_MASK = 0x00000008;
        public const UInt32 IRQ_STATUS_EXT_CLOCK_ERROR_IRQ_POS = 2;
        public const UInt32 IRQ_STATUS_EXT_CLOCK_ERROR_IRQ_MASK = 0x00000004;
        public const UInt32 IRQ_STATUS_EXT_NFCWI_RING_IRQ_POS = 1;
        public const UInt32 IRQ_STATUS_EXT_NFCWI_RING_IRQ_MASK = 0x00000002;
        public const UInt32 IRQ_STATUS_EXT_SIGIN_ACT_IRQ_POS = 0;
        public const UInt32 IRQ_STATUS_EXT_SIGIN_ACT_IRQ_MASK = 0x00000001;
        /// <summary>
        /// 0x3FF covers all ten extended flags, bits 0-9.
        /// </summary>
        public const UInt32 IRQ_STATUS_EXT_MASK = 0x000003FF;

        /// <summary>
        /// IRQ_SET_CLEAR_EXT at 0x85 takes the same bit values as IRQ_STATUS_EXT, so writing
        /// (status &amp; 0x3FF) clears every extended flag that was seen.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_EXT = 0x85;
        public const UInt32 IRQ_SET_CLEAR_EXT_AGC_RFOFF_DET_IRQ_CLR_POS = 9;
        public const UInt32 IRQ_SET_CLEAR_EXT_AGC_RFOFF_DET_IRQ_CLR_MASK = 0x00000200;
        public const UInt32 IRQ_SET_CLEAR_EXT_TX_DATA_REQ_IRQ_CLR_POS = 8;
        public const UInt32 IRQ_SET_CLEAR_EXT_TX_DATA_REQ_IRQ_CLR_MASK = 0x00000100;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_DATA_AV_IRQ_CLR_POS = 7;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_DATA_AV_IRQ_CLR_MASK = 0x00000080;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_BUFFER_OVERFLOW_IRQ_CLR_POS = 6;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_BUFFER_OVERFLOW_IRQ_CLR_MASK = 0x00000040;
        public const UInt32 IRQ_SET_CLEAR_EXT_TX_WATERLEVEL_IRQ_CLR_POS = 5;
        public const UInt32 IRQ_SET_CLEAR_EXT_TX_WATERLEVEL_IRQ_CLR_MASK = 0x00000020;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_WATERLEVEL_IRQ_CLR_POS = 4;
        public const UInt32 IRQ_SET_CLEAR_EXT_RX_WATERLEVEL_IRQ_CLR_MASK = 0x00000010;
        public const UInt32 IRQ_SET_CLEAR_EXT_TIMER3_IRQ_CLR_POS = 3;
        public const UInt32 IRQ_SET_CLEAR_EXT_TIMER3_IRQ_CLR_MASK = 0x00000008;
        public const UInt32 IRQ_SET_CLEAR_EXT_CLOCK_ERROR_IRQ_CLR_POS = 2;
        public const UInt32 IRQ_SET_CLEAR_EXT_CLOCK_ERROR_IRQ_CLR_MASK = 0x00000004;
        public const UInt32 IRQ_SET_CLEAR_EXT_NFCWI_RING_IRQ_CLR_POS = 1;
        public const UInt32 IRQ_SET_CLEAR_EXT_NFCWI_RING_IRQ_CLR_MASK = 0x00000002;
        public const UInt32 IRQ_SET_CLEAR_EXT_SIGIN_ACT_IRQ_CLR_POS = 0;
        /// <summary>
        /// SIGIN_ACT clear at bit 0 is written as 1. No IRQ_SET_CLEAR_EXT_MASK is defined;
        /// IRQ_STATUS_EXT_MASK covers the same bits.
        /// </summary>
        public const UInt32 IRQ_SET_CLEAR_EXT_SIGIN_ACT_IRQ_CLR_MASK = 0x00000001;

        /// <summary>
        /// RF_STATUS_EXT holds a 10-bit AGC value at bits 8-17 and eight single flags in its low
        /// byte.
        /// </summary>
        public const UInt32 RF_STATUS_EXT = 0x86;
        public const UInt32 RF_STATUS_EXT_OCPROT_AGC_LOW_POS = 8;
        /// <summary>
        /// OCPROT_AGC_LOW holds 0 to 1023. Status 0x00012300 gives (0x12300 &amp; 0x3FF00) &gt;&gt;
        /// 8 = 0x123.
        /// </summary>
        public const UInt32 RF_STATUS_EXT_OCPROT_AGC_LOW_MASK = 0x0003FF00;
        public const UInt32 RF_STATUS_EXT_AGC_RFOFF_DET_POS = 7;
        public const UInt32 RF_STATUS_EXT_AGC_RFOFF_DET_MASK = 0x00000080;
        public const UInt32 RF_STATUS_EXT_SC_DETECTED_POS = 6;
        public const UInt32 RF_STATUS_EXT_SC_DETECTED_MASK = 0x00000040;
        public const UInt32 RF_STATUS_EXT_SOF_DETECTED_POS = 5;
        public const UInt32 RF_STATUS_EXT_SOF_DETECTED_MASK = 0x00000020;
        public const UInt32 RF_STATUS_EXT_CLOCK_ERROR_POS = 4;
        public const UInt32 RF_STATUS_EXT_CLOCK_ERROR_MASK = 0x00000010;
        public const UInt32 RF_STATUS_EXT_BMA_TRANSFER_ONGOING_POS = 3;
        public const UInt32 RF_STATUS_EXT_BMA_TRANSFER_ONGOING_MASK = 0x00000008;
        /// <summary>
        /// TX_READ_ERROR, TX_LATENCY_ERROR and TX_NO_DATA_ERROR at bits 2, 1 and 0 form the mask
        /// 0x7. A nonzero (status &amp; 0x7) means at least one is set.
        /// </summary>
        public const UInt32 RF_STATUS_EXT_TX_READ_ERROR_POS = 2;
        public const UInt32 RF_STATUS_EXT_TX_READ_ERROR_MASK = 0x00000004;
        public const UInt32 RF_STATUS_EXT_TX_LATENCY_ERROR_POS = 1;
        public const UInt32 RF_STATUS_EXT_TX_LATENCY_ERROR_MASK = 0x00000002;
        public const UInt32 RF_STATUS_EXT_TX_NO_DATA_ERROR_POS = 0;
        public const UInt32 RF_STATUS_EXT_TX_NO_DATA_ERROR_MASK = 0x00000001;
        /// <summary>
        /// 0x3FFFF covers bits 0-17.
        /// </summary>
        public const UInt32 RF_STATUS_EXT_MASK = 0x0003FFFF;

        /// <summary>
        /// TX_WATERLEVEL_EXT holds one byte, 0 to 255, in bits 0-7.
        /// </summary>
        public const UInt32 TX_WATERLEVEL_EXT = 0x87;
        public const UInt32 TX_WATERLEVEL_EXT_TX_WATERLEVEL_POS = 0;
        public const UInt32 TX_WATERLEVEL_EXT_TX_WATERLEVEL_MASK = 0x000000FF;
        public const UInt32 TX_WATERLEVEL_EXT_MASK = 0x000000FF;

        /// <summary>
        /// RX_WATERLEVEL_EXT has the same single-byte layout as TX_WATERLEVEL_EXT.
        /// </summary>
        public const UInt32 RX_WATERLEVEL_EXT = 0x88;
        public const UInt32 RX_WATERLEVEL_EXT_RX_WATERLEVEL_POS = 0;
        public const UInt32 RX_WATERLEVEL_EXT_RX_WATERLEVEL_MASK = 0x000000FF;
        public const UInt32 RX_WATERLEVEL_EXT_MASK = 0x000000FF;

        /// <summary>
        /// RF_CONTROL_EXT holds five single-bit RF controls in bits 0-4, with mask 0x1F.
        /// </summary>
        public const UInt32 RF_CONTROL_EXT = 0x89;
        public const UInt32 RF_CONTROL_EXT_TX_RF_ENABLE_POS = 4;
        public const UInt32 RF_CONTROL_EXT_TX_RF_ENABLE_MASK = 0x00000010;
        public const UInt32 RF_CONTROL_EXT_TX_COLL_AV_ENABLE_POS = 3;
        public const UInt32 RF_CONTROL_EXT_TX_COLL_AV_ENABLE_MASK = 0x00000008;
        public const UInt32 RF_CONTROL_EXT_TX_INITIAL_RFON_POS = 2;
        public const UInt32 RF_CONTROL_EXT_TX_INITIAL_RFON_MASK = 0x00000004;
        /// <summary>
        /// TX_AUTO_RFON at bit 1 and TX_AUTO_RFOFF at bit 0 are adjacent single bits. Setting both
        /// takes 0x3.
        /// </summary>
        public const UInt32 RF_CONTROL_EXT_TX_AUTO_RFON_POS = 1;
        public const UInt32 RF_CONTROL_EXT_TX_AUTO_RFON_MASK = 0x00000002;
        public const UInt32 RF_CONTROL_EXT_TX_AUTO_RFOFF_POS = 0;
        public const UInt32 RF_CONTROL_EXT_TX_AUTO_RFOFF_MASK = 0x00000001;
        public const UInt32 RF_CONTROL_EXT_MASK = 0x0000001F;

        /// <summary>
        /// CLIF_TBVALUE_REG_EXT holds three bytes of values at bits 0-23 under a reserved top byte.
        /// </summary>
        public const UInt32 CLIF_TBVALUE_REG_EXT = 0x8A;
        public const UInt32 CLIF_TBVALUE_REG_EXT_RESERVED_POS = 24;
        public const UInt32 CLIF_TBVALUE_REG_EXT_RESERVED_MASK = 0xFF000000;
        public const UInt32 CLIF_TBVALUE_REG_EXT_CLIF_TB1_VALUE_POS = 16;
        /// <summary>
        /// CLIF_TB1_VALUE at bits 16-23 reads as (reg &amp; 0xFF0000) &gt;&gt; 16.
        /// </summary>
        public const UInt32 CLIF_TBVALUE_REG_EXT_CLIF_TB1_VALUE_MASK = 0x00FF0000;
        public const UInt32 CLIF_TBVALUE_REG_EXT_TB1_VALUE_POS = 8;
        /// <summary>
        /// TB1_VALUE at bits 8-15 and TB0_VALUE at bits 0-7 are one byte each.
        /// </summary>
        public const UInt32 CLIF_TBVALUE_REG_EXT_TB1_VALUE_MASK = 0x0000FF00;
        public const UInt32 CLIF_TBVALUE_REG_EXT_TB0_VALUE_POS = 0;
        public const UInt32 CLIF_TBVALUE_REG_EXT_TB0_VALUE_MASK = 0x000000FF;
        /// <summary>
        /// The register mask here is 0x00FF0000, which covers only CLIF_TB1_VALUE.
        /// </summary>
        public const UInt32 CLIF_TBVALUE_REG_EXT_MASK = 0x00FF0000;

        /// <summary>
        /// CLIF_DACCONTROL_REG_EXT holds three 6-bit fields, one per byte in bytes 0-2, with
        /// reserved bits between them.
        /// </summary>
        public const UInt32 CLIF_DACCONTROL_REG_EXT = 0x8B;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED_POS = 22;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED_MASK = 0xFFC00000;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC_VALUE_POS = 16;
        /// <summary>
        /// CLIF_DAC_VALUE is 6 bits at bits 16-21, values 0 to 63.
        /// </summary>
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC_VALUE_MASK = 0x003F0000;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED1_POS = 14;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED1_MASK = 0x0000C000;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC1_SOURCE_SELECT_POS = 8;
        /// <summary>
        /// The DAC1 and DAC0 source selects are 6 bits each, at bits 8-13 and 0-5. DAC1 3 with DAC0
        /// 5 gives 0x0305.
        /// </summary>
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC1_SOURCE_SELECT_MASK = 0x00003F00;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED2_POS = 6;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_RESERVED2_MASK = 0x000000C0;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC0_SOURCE_SELECT_POS = 0;
        public const UInt32 CLIF_DACCONTROL_REG_EXT_CLIF_DAC0_SOURCE_SELECT_MASK = 0x0000003F;
        /// <summary>
        /// 0x003F3F3F keeps the three 6-bit fields and drops every reserved gap between them.
        /// </summary>
        public const UInt32 CLIF_DACCONTROL_REG_EXT_MASK = 0x003F3F3F;

        /// <summary>
        /// CLIF_TBCONTROL_REG_EXT holds two byte-wide selects, a 4-bit bit select, a single flag
        /// and two clock fields.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT = 0x8C;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_RESERVED_POS = 30;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_RESERVED_MASK = 0xC0000000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_CLOCK_SELECT_POS = 28;
        /// <summary>
        /// CLIF_TB_CLOCK_SELECT is 2 bits at bits 28-29, values 0 to 3.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_CLOCK_SELECT_MASK = 0x30000000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_CLOCK_BIT_SELECT_POS = 24;
        /// <summary>
        /// CLIF_TB_CLOCK_BIT_SELECT is 4 bits at bits 24-27, values 0 to 15.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_CLOCK_BIT_SELECT_MASK = 0x0F000000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_RESERVED1_POS = 21;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_RESERVED1_MASK = 0x00E00000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB1_TO_TB0_POS = 20;
        /// <summary>
        /// CLIF_TB1_TO_TB0 at bit 20 is a single bit directly above the 4-bit CLIF_TB_BIT_SELECT.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB1_TO_TB0_MASK = 0x00100000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_BIT_SELECT_POS = 16;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB_BIT_SELECT_MASK = 0x000F0000;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB1_SELECT_POS = 8;
        /// <summary>
        /// The TB1 and TB0 selects are one byte each. TB1 0x12 with TB0 0x34 gives 0x1234.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB1_SELECT_MASK = 0x0000FF00;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB0_SELECT_POS = 0;
        public const UInt32 CLIF_TBCONTROL_REG_EXT_CLIF_TB0_SELECT_MASK = 0x000000FF;
        /// <summary>
        /// 0x3F1FFFFF drops the reserved bits 21-23 and 30-31.
        /// </summary>
        public const UInt32 CLIF_TBCONTROL_REG_EXT_MASK = 0x3F1FFFFF;

        /// <summary>
        /// CLIF_ANA_TESTBUS_SELECT_EXT holds two 3-bit TX selects at the top and six 4-bit selects
        /// in bits 0-23.
        /// </summary>
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT = 0x8D;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_TX_TB1_SELECT_POS = 28;
        /// <summary>
        /// TX_TB1_SELECT at bits 28-30 and TX_TB0_SELECT at bits 24-26 are 3 bits each. Bits 31 and
        /// 27 lie between or above them.
        /// </summary>
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_TX_TB1_SELECT_MASK = 0x70000000;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_TX_TB0_SELECT_POS = 24;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_TX_TB0_SELECT_MASK = 0x07000000;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATBN_SELECT_POS = 20;
        /// <summary>
        /// ATBN_SELECT and ATBP_SELECT are 4 bits each, at bits 20-23 and 16-19.
        /// </summary>
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATBN_SELECT_MASK = 0x00F00000;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATBP_SELECT_POS = 16;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATBP_SELECT_MASK = 0x000F0000;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB3_SELECT_POS = 12;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB3_SELECT_MASK = 0x0000F000;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB2_SELECT_POS = 8;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB2_SELECT_MASK = 0x00000F00;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB1_SELECT_POS = 4;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB1_SELECT_MASK = 0x000000F0;
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB0_SELECT_POS = 0;
        /// <summary>
        /// ATB0_SELECT through ATB3_SELECT are 4 bits each at bits 0-15. ATB1 2 with ATB0 7 gives
        /// 0x27.
        /// </summary>
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_ATB0_SELECT_MASK = 0x0000000F;
        /// <summary>
        /// 0x77FFFFFF keeps every select and drops bits 27 and 31.
        /// </summary>
        public const UInt32 CLIF_ANA_TESTBUS_SELECT_EXT_MASK = 0x77FFFFFF;

        #endregion

        #region Members

        /// <summary>
        /// The transmit and receive byte arrays are handed to the native side through their
        /// GCHandles. Each handle must stay allocated, and the array unchanged, for as long as the
        /// native layer may use the address.
        /// </summary>
        private byte[] m_bTxBuffer;
        /// <summary>
        /// A GCHandle is a struct. Until GCHandle.Alloc is called it is unallocated and IsAllocated
        /// is false, and an allocated handle needs one Free call to release it.
        /// </summary>
        private GCHandle m_pTxBuffer;

        /// <summary>
        /// m_bRxBuffer is the receive counterpart of m_bTxBuffer. Init takes a receive address and
        /// a UInt16 size, so a buffer passed there is limited to 65,535 bytes.
        /// </summary>
        private byte[] m_bRxBuffer;
        /// <summary>
        /// This handle follows the same allocate-once, free-once rule as m_pTxBuffer.
        /// </summary>
        private GCHandle m_pRxBuffer;

        /// <summary>
        /// Native state block, passed by reference to Init. Its size must match what
        /// GetDataParamsSize reports.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        /// <summary>
        /// The register-configuration array is reached natively through m_pLoadRegConfigInt under
        /// the same lifetime rule as the buffers.
        /// </summary>
        private LoadRegConfig_t[] m_LoadRegConfigInt;
        /// <summary>
        /// This handle gives m_LoadRegConfigInt an address the native side can use. It follows the
        /// same lifetime rule as the buffer handles.
        /// </summary>
        private GCHandle m_pLoadRegConfigInt;

        #endregion

        #region Constructor

        #endregion

        #region Pinvoke

        /// <summary>
        /// The native state comes first for every entry point below. Each returns a UInt16 status
        /// code, and the native side fills that code rather than throwing.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Init")]
        private static extern UInt16 phhalHw_Pn5180_Init(ref DataParams_t pDataParams,
                                                                UInt16 wSizeOfDataParams,
                                                                IntPtr pBalDataParams,
                                                                IntPtr pKeyStoreDataParams,
                                                                IntPtr pTxBuffer,
                                                                UInt16 wTxBufSize,
                                                                IntPtr pRxBuffer,
                                                                UInt16 wRxBufSize);

        /// <summary>
        /// Reports the byte size of the native state block so the managed struct size can be
        /// checked against it before Init.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phHalHw_Pn5180_GetDataParamsSize")]
        private static extern UInt16 phHalHw_Pn5180_GetDataParamsSize(ref UInt16 pDataParamsSize);

        /// <summary>
        /// The response comes back as a pointer to unmanaged memory. wExpectedResponseLength tells
        /// the native side how many bytes to expect, and the caller must copy that many out with
        /// Marshal.Copy.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_Execute")]
        private static extern UInt16 phhalHw_Pn5180_Instr_Execute(IntPtr pDataParams,
                                                                  byte bInstructionCode,
                                                                  byte[] pInstrPayload,
                                                                  UInt16 wInstrPayloadLength,
                                                                  UInt16 wExpectedResponseLength,
                                                                  ref IntPtr ppInstrResponse);

        /// <summary>
        /// bRegister is a byte while the address constants above are UInt32, so callers cast them
        /// down; every address here (0x00-0x42, 0x80-0x8D) fits. dwValue replaces the whole
        /// register.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteRegister")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteRegister(IntPtr pDataParams,
                                                                        byte bRegister,
                                                                        UInt32 dwValue);

        /// <summary>
        /// The OR and AND variants change only the masked bits inside the chip and need no read
        /// first. Use OrMask with a field mask to set bits and AndMask with its complement to clear
        /// them.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteRegisterOrMask")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteRegisterOrMask(IntPtr pDataParams,
                                                                              byte bRegister,
                                                                              UInt32 dwMask);

        /// <summary>
        /// Clearing a field uses the complement of its mask. Clearing COMMAND in SYSTEM_CONFIG, for
        /// example, ANDs with ~0x7 = 0xFFFFFFF8.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteRegisterAndMask")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteRegisterAndMask(IntPtr pDataParams,
                                                                               byte bRegister,
                                                                               UInt32 dwMask);

        /// <summary>
        /// pRegTypeValueSets holds packed entries of register, operation type and value. The length
        /// is in bytes, not entries.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteRegisterMultiple")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteRegisterMultiple(IntPtr pDataParams,
                                                                                byte[] pRegTypeValueSets,
                                                                                UInt16 wSizeOfRegTypeValueSets);

        /// <summary>
        /// The register value comes back through the ref UInt32. Fields are then read with the
        /// (value &amp; MASK) &gt;&gt; POS rule.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_ReadRegister")]
        private static extern UInt16 phhalHw_Pn5180_Instr_ReadRegister(IntPtr pDataParams,
                                                                       byte bRegister,
                                                                       ref UInt32 pValue);

        /// <summary>
        /// bNumOfRegisters limits the count to 255. ppValues points to unmanaged memory holding one
        /// 32-bit value per register, in the order given.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_ReadRegisterMultiple")]
        private static extern UInt16 phhalHw_Pn5180_Instr_ReadRegisterMultiple(IntPtr pDataParams,
                                                                               byte[] pRegisters,
                                                                               byte bNumOfRegisters,
                                                                               ref IntPtr ppValues);

        /// <summary>
        /// These E2PROM calls take an 8-bit address and a byte length, so one call moves at most
        /// 255 bytes. The array must hold at least bDataLength bytes.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteE2Prom")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteE2Prom(IntPtr pDataParams,
                                                                      byte bE2PromAddress,
                                                                      byte[] pDataToWrite,
                                                                      byte bDataLength);

        /// <summary>
        /// Byte arrays are blittable and get pinned during the call, so bytes the native side
        /// writes into pReadData are visible after the call returns.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_ReadE2Prom")]
        private static extern UInt16 phhalHw_Pn5180_Instr_ReadE2Prom(IntPtr pDataParams,
                                                                     byte bE2PromAddress,
                                                                     byte[] pReadData,
                                                                     byte bDataLength);

        /// <summary>
        /// wTxBufferLength gives the number of bytes of pTxBuffer to write. The array must hold at
        /// least that many.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_WriteTxData")]
        private static extern UInt16 phhalHw_Pn5180_Instr_WriteTxData(IntPtr pDataParams,
                                                                      byte[] pTxBuffer,
                                                                      UInt16 wTxBufferLength);

        /// <summary>
        /// bNumberOfValidBits gives the bits used in the last byte. The transmit length here is a
        /// UInt16 even though its name carries a b prefix.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_SendData")]
        private static extern UInt16 phhalHw_Pn5180_Instr_SendData(IntPtr pDataParams,
                                                                   byte[] pTxBuffer,
                                                                   UInt16 bTxBufferLength,
                                                                   byte bNumberOfValidBits);

        /// <summary>
        /// The buffer comes back as a pointer to unmanaged memory and must be copied out with
        /// Marshal.Copy.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_RetrieveRxData")]
        private static extern UInt16 phhalHw_Pn5180_Instr_RetrieveRxData(IntPtr pDataParams,
                                                                         ref IntPtr pRxBuffer,
                                                                         UInt16 wExpectedRxDataLength);

        /// <summary>
        /// wWakeupCounterInMs is in milliseconds, with a ceiling of 65,535 ms from UInt16.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_SwitchModeStandby")]
        private static extern UInt16 phhalHw_Pn5180_Instr_SwitchModeStandby(IntPtr pDataParams,
                                                                            byte bWakeupControlMask,
                                                                            UInt16 wWakeupCounterInMs);

        /// <summary>
        /// LPCD mode takes only the wakeup counter, again in milliseconds with a 65,535 ms ceiling.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_SwitchModeLpcd")]
        private static extern UInt16 phhalHw_Pn5180_Instr_SwitchModeLpcd(IntPtr pDataParams,
                                                                         UInt16 wWakeupCounterInMs);

        /// <summary>
        /// Both the technology mask and the mode are single bytes, passed to the native side
        /// unchanged.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_SwitchModeAutocoll")]
        private static extern UInt16 phhalHw_Pn5180_Instr_SwitchModeAutocoll(IntPtr pDataParams,
                                                                             byte bRfTechnologyMask,
                                                                             byte bAutocollMode);

        /// <summary>
        /// pKey and pUid are read by the native side as fixed-length arrays. Pass arrays of the
        /// length the card type needs, or the native code reads past them.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_MifareAuthenticate")]
        private static extern UInt16 phhalHw_Pn5180_Instr_MifareAuthenticate(IntPtr pDataParams,
                                                                             byte[] pKey,
                                                                             byte bKeyType,
                                                                             byte bBlockNo,
                                                                             byte[] pUid);

        /// <summary>
        /// The select command length is in bytes, with bSelectCommandBitsInLastByte giving the bits
        /// used in its final byte.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_EpcGen2Inventory")]
        private static extern UInt16 phhalHw_Pn5180_Instr_EpcGen2Inventory(IntPtr pDataParams,
                                                                           byte[] pSelectCommand,
                                                                           byte bSelectCommandLength,
                                                                           byte bSelectCommandBitsInLastByte,
                                                                           byte[] pBeginRoundCmmand,
                                                                           byte bTimeslotProcessingBehavior);

        /// <summary>
        /// Call this first to get the byte count, then pass that count to RetrieveResult. The
        /// result pointer refers to unmanaged memory.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_EpcGen2RetrieveResultSize")]
        private static extern UInt16 phhalHw_Pn5180_Instr_EpcGen2RetrieveResultSize(IntPtr pDataParams,
                                                                                    ref UInt16 pResultSize);

        /// <summary>
        /// wResultSize should be the count from EpcGen2RetrieveResultSize. ppInventoryResult then
        /// points to that many bytes of unmanaged memory.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_EpcGen2RetrieveResult")]
        private static extern UInt16 phhalHw_Pn5180_Instr_EpcGen2RetrieveResult(IntPtr pDataParams,
                                                                                ref IntPtr ppInventoryResult,
                                                                                UInt16 wResultSize);

        /// <summary>
        /// Resuming takes only the native state. Any parameters for the round come from the earlier
        /// EpcGen2Inventory call.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_EpcGen2ResumeInventory")]
        private static extern UInt16 phhalHw_Pn5180_Instr_EpcGen2ResumeInventory(IntPtr pDataParams);

        /// <summary>
        /// The transmit and receive configuration indices are separate bytes, so each ranges 0 to
        /// 255.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_LoadRfConfiguration")]
        private static extern UInt16 phhalHw_Pn5180_Instr_LoadRfConfiguration(IntPtr pDataParams,
                                                                              byte bRfTxConfiguration,
                                                                              byte bRfRxConfiguration);

        /// <summary>
        /// bRfConfigurationSize is a byte, so one update passes at most 255 bytes, and the array
        /// must hold at least that many.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_UpdateRfConfiguration")]
        private static extern UInt16 phhalHw_Pn5180_Instr_UpdateRfConfiguration(IntPtr pDataParams,
                                                                                byte[] pRfConfiguration,
                                                                                byte bRfConfigurationSize);

        /// <summary>
        /// pNumOfRegisters is an output array that receives the register count for the given
        /// configuration. Pass that count to RetrieveRfConfiguration.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_RetrieveRfConfigurationSize")]
        private static extern UInt16 phhalHw_Pn5180_Instr_RetrieveRfConfigurationSize(IntPtr pDataParams,
                                                                                      byte bRfConfiguration,
                                                                                      byte[] pNumOfRegisters);

        /// <summary>
        /// bNumOfRegisters should be the count RetrieveRfConfigurationSize wrote into its output
        /// array. ppRfConfiguration points to unmanaged memory to copy out.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_RetrieveRfConfiguration")]
        private static extern UInt16 phhalHw_Pn5180_Instr_RetrieveRfConfiguration(IntPtr pDataParams,
                                                                                  byte bRfConfiguration,
                                                                                  ref IntPtr ppRfConfiguration,
                                                                                  byte bNumOfRegisters);

        /// <summary>
        /// The two time arguments use different units by name, milliseconds and microseconds. Each
        /// is a UInt16 capped at 65,535.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_Lpcd")]
        private static extern UInt16 phhalHw_Pn518_Cmd_Lpcd(IntPtr pDataParams,
                                                            byte bMode,
                                                            byte bI,
                                                            byte bQ,
                                                            UInt16 wPowerDownTimeMs,
                                                            UInt16 wDetectionTimeUs);

        /// <summary>
        /// Both the buffer pointer and the length are ref, so the native side returns where the
        /// received bytes are and how many there are.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_Receive")]
        private static extern UInt16 phhalHw_Pn518_Cmd_Receive(IntPtr pDataParams,
                                                               UInt16 wOption,
                                                               ref IntPtr ppRxBuffer,
                                                               ref UInt16 pRxLength);

        /// <summary>
        /// wTxLength gives how many bytes of pTxBuffer are sent. wOption is passed through
        /// unchanged.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_Transmit")]
        private static extern UInt16 phhalHw_Pn518_Cmd_Transmit(IntPtr pDataParams,
                                                                UInt16 wOption,
                                                                byte[] pTxBuffer,
                                                                UInt16 wTxLength);

        /// <summary>
        /// This overload forwards to the native E2PROM write entry point above, passing its single
        /// byte as a one-byte array.
        /// </summary>
        private static UInt16 phhalHw_Pn5180_Instr_WriteE2Prom(IntPtr pDataParams,
                                                               UInt16 wAddress,
                                                               byte bData)
        {
            // (byte)wAddress keeps only the low 8 bits, so the address must be at or below 255.
            // For example, 0x0034 passes as 0x34. The length is 1 to match the one-byte array.
            return phhalHw_Pn5180_Instr_WriteE2Prom(pDataParams, (byte)wAddress, new byte[] { bData }, 1);
        }

        /// <summary>
        /// This entry point takes a 16-bit address, unlike the Instr E2PROM calls. bDataLen still
        /// limits one call to 255 bytes.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_WriteE2Multiple")]
        private static extern UInt16 phhalHw_Pn518_Cmd_WriteE2Multiple(IntPtr pDataParams,
                                                                       UInt16 wAddress,
                                                                       byte[] pData,
                                                                       byte bDataLen);

        /// <summary>
        /// This overload forwards to the native E2PROM read entry point above, narrowing its 16-bit
        /// address and count to bytes.
        /// </summary>
        private static UInt16 phhalHw_Pn5180_Instr_ReadE2Prom(IntPtr pDataParams,
                                                              UInt16 wAddress,
                                                              UInt16 wNumBytes,
                                                              byte[] pData)
        {
            // Both casts keep only the low 8 bits, so address and count must stay at or below 255.
            // A count of 300 (0x12C), for example, would be passed as 0x2C = 44. pData must hold
            // at least wNumBytes bytes.
            return phhalHw_Pn5180_Instr_ReadE2Prom(pDataParams, (byte)wAddress, pData, (byte)wNumBytes);
        }

        /// <summary>
        /// wEEAddress is 16 bits while bRegAddress and bNumBytes are bytes. Arguments are passed
        /// through unchanged.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_LoadReg")]
        private static extern UInt16 phhalHw_Pn518_Cmd_LoadReg(IntPtr pDataParams,
                                                               UInt16 wEEAddress,
                                                               byte bRegAddress,
                                                               byte bNumBytes);

        /// <summary>
        /// The transmit and receive protocol selectors are separate bytes.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Instr_LoadRfConfiguration")]
        private static extern UInt16 phhalHw_Pn518_Instr_LoadRfConfiguration(IntPtr pDataParams,
                                                                             byte bTxProtocol,
                                                                             byte bRxProtocol);

        /// <summary>
        /// LoadKeyE2 takes only a key number byte.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_LoadKeyE2")]
        private static extern UInt16 phhalHw_Pn518_Cmd_LoadKeyE2(IntPtr pDataParams,
                                                                 byte bKeyNo);

        /// <summary>
        /// bNumberOfKeys counts keys, not bytes. pKeys must hold the bytes for that many keys
        /// starting at bKeyNo.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_StoreKeyE2")]
        private static extern UInt16 phhalHw_Pn518_Cmd_StoreKeyE2(IntPtr pDataParams,
                                                                  byte bKeyNo,
                                                                  byte[] pKeys,
                                                                  byte bNumberOfKeys);

        /// <summary>
        /// SoftReset takes only the native state.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_SoftReset")]
        private static extern UInt16 phhalHw_Pn518_Cmd_SoftReset(IntPtr pDataParams);

        /// <summary>
        /// wRxBufferLen is passed by reference and comes back as the number of bytes received.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn518_Cmd_AckReq")]
        private static extern UInt16 phhalHw_Pn518_Cmd_AckReq(IntPtr pDataParams,
                                                              byte[] pRxBuffer,
                                                              ref UInt16 wRxBufferLen);

        /// <summary>
        /// bRfOnConfiguration is a single byte passed to the native side unchanged.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_RfOn")]
        private static extern UInt16 phhalHw_Pn5180_Instr_RfOn(IntPtr pDataParams,
                                                               byte bRfOnConfiguration);

        /// <summary>
        /// RfOff takes no argument besides the native state.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_RfOff")]
        private static extern UInt16 phhalHw_Pn5180_Instr_RfOff(IntPtr pDataParams);

        /// <summary>
        /// bTBposSize gives the number of bytes in pTBpos that the native side uses.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_ConfigureTestBusDigital")]
        private static extern UInt16 phhalHw_Pn5180_Instr_ConfigureTestBusDigital(IntPtr pDataParams,
                                                                                  byte bTBSelect,
                                                                                  byte[] pTBpos,
                                                                                  byte bTBposSize);

        /// <summary>
        /// The two DAC configuration bytes are passed in the order DAC1, then DAC0.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Instr_ConfigureTestBusAnalog")]
        private static extern UInt16 phhalHw_Pn5180_Instr_ConfigureTestBusAnalog(IntPtr pDataParams,
                                                                                 byte bDAC1Config,
                                                                                 byte bDAC0Config);

        /// <summary>
        /// dwIrqWaitFor is a mask of IRQ_STATUS bits. dwIrqReg returns the status seen when the
        /// wait ended, so it may include bits that were not waited for.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_WaitIrq")]
        private static extern UInt16 phhalHw_Pn5180_WaitIrq(IntPtr pDataParams,
                                                             byte bEnableIrq,
                                                             byte bWaitUntilPowerUp,
                                                             UInt32 dwIrqWaitFor,
                                                             ref UInt32 dwIrqReg);

        /// <summary>
        /// Start and stop conditions use the START_ON and STOP_ON bit layout of TIMERn_CONFIG. The
        /// load value is limited to 20 bits, the reload field width.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_TimerStart")]
        private static extern UInt16 phhalHw_Pn5180_TimerStart(IntPtr pDataParams,
                                                                byte bTimer,
                                                                UInt32 dwStartCond,
                                                                UInt32 dwStopCond,
                                                                UInt32 wPrescaler,
                                                                UInt32 dwLoadValue);

        /// <summary>
        /// On return, pRxLength holds the received byte count and ppRxBuffer points to unmanaged
        /// memory holding that many bytes.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Autocoll")]
        private static extern UInt16 phhalHw_Pn5180_Autocoll(IntPtr pDataParams,
                                                              UInt16 wMode,
                                                              ref IntPtr ppRxBuffer,
                                                              ref UInt16 pRxLength,
                                                              ref UInt16 pProtParams);

        /// <summary>
        /// bIsTimeout is a byte flag. The delay is returned through pDelayUs, in microseconds by
        /// its name, as a UInt16 up to 65,535.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Int_GetDigiDelay")]
        private static extern UInt16 phhalHw_Pn5180_Int_GetDigiDelay(IntPtr pDataParams,
                                                                      byte bIsTimeout,
                                                                      ref UInt16 pDelayUs);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Transmit")]
        private static extern UInt16 phhalHw_Pn5180_Transmit(IntPtr pDataParams,
                                                              UInt16 wOption,
                                                              byte[] pTxBuffer,
                                                              UInt16 wTxLength);

        /// <summary>
        /// pRxLength is an out parameter, so its value is written only by the native side.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Receive")]
        private static extern UInt16 phhalHw_Pn5180_Receive(IntPtr pDataParams,
                                                             UInt16 wOption,
                                                             ref IntPtr ppRxBuffer,
                                                             out UInt16 pRxLength);

        /// <summary>
        /// The array parameters are read by the native side at fixed protocol lengths. Passing
        /// shorter arrays leads to reads past their end.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_SetListenParameters")]
        private static extern UInt16 phhalHw_Pn5180_SetListenParameters(IntPtr pDataParams,
                                                                         byte[] pSensRes,
                                                                         byte[] pNfcId1,
                                                                         byte SelRes,
                                                                         byte[] pPollingResp,
                                                                         byte bNfcId3);

        /// <summary>
        /// wConfig picks the LPCD setting and wValue supplies its new value. GetConfig reads back
        /// the value for the same key.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Int_LPCD_SetConfig")]
        private static extern UInt16 phhalHw_Pn5180_Int_LPCD_SetConfig(IntPtr pDataParams,
                                                                       UInt16 wConfig,
                                                                       UInt16 wValue);

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phhalHw_Pn5180_Int_LPCD_GetConfig")]
        private static extern UInt16 phhalHw_Pn5180_Int_LPCD_GetConfig(IntPtr pDataParams,
                                                                        UInt16 wConfig,
                                                                        out UInt16 pValue);

        #endregion
    }
}
