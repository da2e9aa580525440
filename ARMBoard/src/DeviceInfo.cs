/*
 * Holds an info number with its raw byte buffer and renders both as text. IsString accepts the
 * buffer only if every byte is zero or in the range 0x20 to 0x7F. ToString uses that check to
 * print the bytes either as characters or as hex pairs, then appends the length.
 */
using System;
using System.Text;
using PCSC;

namespace ARMBoard
{
    /// <summary>
    /// Базовый класс для device information serises (device, ctxt, host).
    /// Нужен для того, чтобы можно было сделать полиморфный return
    /// кастомного буфера (информации об устройстве).
    /// </summary>
    public class DeviceInfo : IHDInfo
    {
        protected byte[] info_buf;
        protected uint info_num;

        /// <summary>
        /// Leaves info_num at 0 and info_buf null; subclasses assign both fields themselves.
        /// </summary>
        public DeviceInfo()
        {
        }

        public DeviceInfo(uint infoNum, byte[] infoBuf)
        {
            info_num = infoNum;
            info_buf = infoBuf;
        }

        public uint InfoNum
        {
            get
            {
                return info_num;
            }
        }

        public byte[] InfoBuf
        {
            get
            {
                return info_buf;
            }
        }

        public bool IsString()
        {
            var array = InfoBuf;
            if (array != null)
            {
                var is_string = true;
                foreach (var item in array)
                {
                    // For example, 0x41 and 0x00 pass, while 0x0A and 0x80 fail.
                    if ((item < 0x20 && item > 0x00) || item > 0x7F)      // test ASCII control code values 0x01 - 0x1F
                    {
                        is_string = false;                // and above ASCII code 0x7F
                        break;
                    }
                }
                return is_string;
            }

            // A null buffer counts as not a string.
            return false;
        }

        public override string ToString()
        {
			String s = "InfoNum = " + InfoNum.ToString() + "\nInfoBuf = ";
			StringBuilder sb = new StringBuilder(s);

            // ToString expects InfoBuf to be set, since both branches loop over it.
            if (IsString() == true)
            {
                foreach (var item in InfoBuf)
                    sb.Append((char)item);
            }
            else
            {
                foreach (var item in InfoBuf)
                {
                    // Each byte becomes two uppercase hex digits and a space, so {0x01, 0xAB}
                    // prints "01 AB ".
                    sb.AppendFormat("{0:X2} ", item);
                }
            }
						sb.Append("\nLength = ");
						sb.AppendFormat("{0}", InfoBuf.Length);
            return sb.ToString();
        }
    }
}
