/*
 * Holds one shared communication constant, the user buffer length.
 */
using PCSC;

namespace ARMBoard
{
    public class ComDefs
    {
        public const ushort USER_BUFLEN  = 1200;
    }
}
