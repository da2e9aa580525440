/*
 * Carries device-context info in the DeviceInfo shape, reusing its formatting.
 */
using PCSC;

namespace ARMBoard
{
    public class DeviceCtInfo : DeviceInfo
    {

        public DeviceCtInfo(uint infoNum, byte[] infoBuf)
        {
            info_num = infoNum;
            info_buf = infoBuf;
        }
    }
}
