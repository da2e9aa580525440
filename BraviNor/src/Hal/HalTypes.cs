namespace BraviNor.Hal
{
    /// <summary>
    /// Settings of the generic HAL (SetConfig / GetConfig). A setting that the callers name in
    /// several ways is one value under each of its names.
    /// </summary>
    public enum Config : int
    {
        /// <summary>Append a CRC to transmitted frames (1) or not (0).</summary>
        TX_CRC = 0x0001,
        TXCRC = TX_CRC,
        CRC_TX_CONFIG = TX_CRC,
        /// <summary>Check and strip the CRC of received frames (1) or not (0).</summary>
        RX_CRC = 0x0002,
        RXCRC = RX_CRC,
        CRC_RX_CONFIG = RX_CRC,
        /// <summary>Number of valid bits in the last transmitted byte (0 = all).</summary>
        TX_LAST_BITS = 0x0003,
        /// <summary>Bit position at which reception starts.</summary>
        RX_BIT_CTRL = 0x0004,
        TX_DATARATE_FRAMING = 0x0005,
        RX_DATARATE_FRAMING = 0x0006,
        /// <summary>Wait time before reception, in microseconds.</summary>
        RX_WAIT_US = 0x0007,
        /// <summary>Receive timeout, in microseconds.</summary>
        TIMEOUT_VALUE_US = 0x0008,
        /// <summary>Time the field stays on after a field reset before the next command.</summary>
        FIELD_RECOVERY_TIME = 0x0009,
        RECOVERY_TIMEOUT = FIELD_RECOVERY_TIME,
        TIMER_RELOAD_VALUE = FIELD_RECOVERY_TIME
    }

    /// <summary>
    /// Protocol that ApplyProtocolSettings loads, numbered as the tool numbers its card types.
    /// </summary>
    public enum CardType : byte
    {
        ISO14443_A_PICC = 0x01,
        ISO_IEC_14443_TYPE_A = ISO14443_A_PICC,
        ISO14443B_TYPE = 0x02,
        SLI15693_TAG = 0x04
    }

    /// <summary>
    /// RF data rate: the index that the protocol's RF configurations and the ISO 14443-4 DRI / DSI
    /// take for it.
    /// </summary>
    public enum RfDataRate : byte
    {
        ftBaud106K = 0x00,
        ftBaud212K = 0x01,
        ftBaud424K = 0x02,
        ftBaud848K = 0x03
    }

    /// <summary>
    /// MIFARE Classic key type of MfcAuthenticate.
    /// </summary>
    public enum KeyType : byte { }

    /// <summary>
    /// HAL of a SAM AV2; named as the lower layer of the SAM-based MIFARE wrappers.
    /// </summary>
    public class HalSamAV2 : Generic
    {
        public enum Error : byte { }
    }

    /// <summary>
    /// HAL of a device under test; named as the lower layer of the DUT protocol wrappers.
    /// </summary>
    public class DUT : Generic
    {
    }

    /// <summary>
    /// HAL of an Rd710 reader; named as the lower layer of palI14443p4.Rd710.
    /// </summary>
    public class Rd710 : Generic
    {
    }
}
