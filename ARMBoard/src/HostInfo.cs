/*
 * Carries host-side info in the DeviceInfo shape, sharing its formatting.
 */
using PCSC;

namespace ARMBoard
{
    public class HostInfo : DeviceInfo
    {

        public HostInfo(uint infoNum, byte[] infoBuf)
        {
            info_num = infoNum;
            info_buf = infoBuf;
        }
    }
}
