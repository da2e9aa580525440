/*
 * Names a test signal and ties it to a 4-bit code, both checked at construction; two signals count
 * as equal when they share either the code or the name.
 */
using System;

namespace PN518SupportTool.classes
{
    public class TestSignal
    {
        /***************************************attribute************************************/
        private string name;
        private byte lownibble;
        /************************************** constructor*********************************/
        public TestSignal(string name, byte lownibble)
        {
            if (name.Replace(" ", "") == "")
            {
                throw new TestSignalException("Name of the test signal must not be empty");
            }
            // The low nibble must fit in 4 bits, so only 0 to 15 pass and 16 throws
            // TestSignalException.
            if (lownibble > 15)
            {
                throw new TestSignalException("Low nibble of the test signal must have a value inferior or equals to 15");
            }
            this.name = name;
            this.lownibble = lownibble;
        }
        /**************************************************Getter**********getter********************************/
        public string getName()
        {
            return name;
        }
        public byte getLowNibble()
        {
            return lownibble;
        }

        public override bool Equals(object obj)
        {
            TestSignal sigobj = (TestSignal)obj;
            // Either match is enough: ("A", 3) equals ("B", 3) and also ("A", 5). The cast throws
            // InvalidCastException for other types.
            return ((sigobj.getLowNibble() == this.getLowNibble()) || (sigobj.getName() == this.getName()));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
