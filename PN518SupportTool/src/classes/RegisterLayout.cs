/*
 * Holds a register's bit groups and rejects any group whose bit span overlaps a stored one, so
 * stored spans stay disjoint.
 */
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
    public class RegisterLayout
    {
        System.Collections.Generic.List<BitGroup> map;

        public RegisterLayout()
        {
            map = new List<BitGroup>();
        }

        public void AddGroup(BitGroup groupToAdd)
        {
            byte posLSB = groupToAdd.getMsb().getPosition();
            // The span runs downward from the MSB position, so posLSB holds the top bit and posMSB
            // the bottom one; MSB 7 with 4 bits covers 7..4.
            byte posMSB = (byte)(posLSB - groupToAdd.getBit().Count + 1);

            byte xposLSB;
            byte xposMSB;

            foreach (BitGroup e in map)
            {
                xposLSB = e.getMsb().getPosition();
                xposMSB = (byte)(xposLSB - e.getBit().Count + 1);

                // This amounts to bottom <= other top and top >= other bottom; 3..2 beside 7..4
                // passes, while 5..4 throws.
                if ((posLSB <= xposLSB || posMSB <= xposLSB) && (posLSB >= xposMSB || posMSB >= xposMSB))
                {
                    throw new RegisterLayoutException("There is already a group of bits at this position");
                }

            }

            map.Add(groupToAdd);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<BitGroup> getMap()
        {
            return map;
        }

        public List<BitGroup>.Enumerator GetEnumerator()
        {
            return map.GetEnumerator();
        }
    }
}
