/*
 * Plain holder pairing a text description with a uint bit value, both set through setters after
 * the empty constructor; until then they stay null and 0.
 */
namespace PN518SupportTool.classes
{
    public class GroupBitConfiguration
    {
        /************************************************/
        private string description;
        /// <summary>
        /// Nothing here limits which bits the value may use.
        /// </summary>
        private uint bitvalue;

        public GroupBitConfiguration()
        {

        }
        /************************************************/
        public string getDescription()
        {
            return description;
        }
        public uint getBitValue()
        {
            return bitvalue;
        }
        public void setDescription(string description)
        {
            this.description = description;
        }
        public void setBitValue(uint value)
        {
            this.bitvalue = value;
        }
    }
}
