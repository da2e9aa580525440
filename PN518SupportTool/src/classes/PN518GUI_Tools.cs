using System;
using System.Collections.Generic;
using System.Globalization;
using BraviNor;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Helpers shared by the layers and the window: status checks, byte order and hex text, and
    /// register look-ups in the loaded configuration.
    /// </summary>
    public static class PN518GUI_Tools
    {
        /// <summary>
        /// Marks the status message as a command error carrying the library status when that
        /// status is not a success; a success leaves the message as it is, so an earlier error
        /// stays.
        /// </summary>
        public static void CheckSuccess(Status_t status, ref StatusMessage statusMessage)
        {
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                statusMessage.setType(LogEventType.COMMAND_STATUS_ERROR);
                statusMessage.setStatus(status);
            }
        }

        /// <summary>
        /// The value as 4 bytes, most significant first: 0x11223344 gives 11 22 33 44.
        /// </summary>
        public static byte[] convertToArrayMSB(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// Bytes received least significant first (an ATQA, a UID), turned most significant first:
        /// a reversed copy. Null stays null.
        /// </summary>
        public static byte[] convertToArrayMSB(byte[] value)
        {
            if (value == null)
                return null;
            byte[] result = (byte[])value.Clone();
            Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// Bytes most significant first as a number: 11 22 33 44 gives 0x11223344. Only the last 4
        /// bytes count.
        /// </summary>
        public static uint convertToUint(byte[] value)
        {
            uint result = 0;
            foreach (byte b in value)
                result = (result << 8) | b;
            return result;
        }

        /// <summary>
        /// Two upper-case hex digits per byte, no separator: 0A 1B gives "0A1B". Null gives "".
        /// </summary>
        public static string translateDecToHex(byte[] value)
        {
            return value == null ? "" : Convert.ToHexString(value);
        }

        /// <summary>
        /// A 32-bit value as 8 upper-case hex digits.
        /// </summary>
        public static string translateDecToHex(uint value)
        {
            return value.ToString("X8");
        }

        /// <summary>
        /// A byte as 2 upper-case hex digits.
        /// </summary>
        public static string translateDecToHex(byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Hex text (an optional "0x" in front) to bytes, first digits first: "0A1B" gives 0A 1B.
        /// An odd number of digits counts as a leading 0, so "5" gives 05 and "123" gives 01 23.
        /// Throws FormatException on a character that is not a hex digit.
        /// </summary>
        public static byte[] translateHexToDec(string hex)
        {
            hex = hex.Trim();
            if (hex.StartsWith("0x") || hex.StartsWith("0X"))
                hex = hex.Substring(2);
            if (hex.Length % 2 != 0)
                hex = "0" + hex;
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            return result;
        }

        /// <summary>
        /// Hex text (an optional "0x" in front) as a number; text that is not a 32-bit hex number
        /// gives 0.
        /// </summary>
        public static uint ParseHexString(string hex)
        {
            hex = hex.Trim();
            if (hex.StartsWith("0x") || hex.StartsWith("0X"))
                hex = hex.Substring(2);
            uint value;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, null, out value))
                return 0;
            return value;
        }

        /// <summary>
        /// The first register of the list at this logical address, or null.
        /// </summary>
        public static Register getRegister(List<Register> registerList, byte address)
        {
            foreach (Register register in registerList)
            {
                if (register.getAddress() == address)
                    return register;
            }
            return null;
        }

        /// <summary>
        /// The protocol with this index that the register at this address belongs to, or null.
        /// </summary>
        public static Protocol getProtocol(List<Register> registerList, byte address, byte index)
        {
            Register register = getRegister(registerList, address);
            if (register == null)
                return null;
            foreach (Protocol protocol in register.getListProtocol().Keys)
            {
                if (protocol.getIndex() == index)
                    return protocol;
            }
            return null;
        }
    }
}
