/*
 * Holds one bit's position within a 32-bit register together with its AccessRight; the position is
 * fixed at construction, while the right can be set later and stays at the enum's default until
 * then.
 */
namespace PN518SupportTool.classes
{
    public class BitRegister
    {
        /**************************auibut********************/
        private byte position;
        private AccessRight right;
        /***********************constructor***********************/
        public BitRegister(byte position)
        {
            // Only 0 to 31 are accepted, so 31 is the top bit; a value such as 32 throws
            // RegisterLayoutException and no object is made.
            if (position >= 0 && position <= 31)
                this.position = position;
            else
                throw new RegisterLayoutException("Bit position unrecognizable, it must be between 31 and 0");
        }
        /********************seteur*********************/
        public void setRight(AccessRight right)
        {
            this.right = right;
        }
        /********************getter*******************/
        public byte getPosition()
        {
            return position;
        }
        /******************************/
        public AccessRight getRight()
        {
            return right;
        }
    }
}
