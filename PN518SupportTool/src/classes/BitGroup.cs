using System;
using System.Collections.Generic;
using System.Linq;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// As some register bits are groupped within a single 
    /// functional group it is possible to define a list of
    /// bits as group.
    /// </summary>
    public class BitGroup
    {
        /// <summary>
        /// No two bits in this list share a position; AddBit enforces it.
        /// </summary>
        private List<BitRegister> group;
        private string description;
        private string name;
        /* 
	 * Similar to BitRegister one group can have digital values.
	 * They are described within the group_option attributes.
	 */
        private List<GroupBitConfiguration> option;

        public BitGroup()
        {
            this.group = new List<BitRegister>();
            this.option = new List<GroupBitConfiguration>();
            this.description = "";
            this.name = "";
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy.
        /// </summary>
        public void setOption(List<GroupBitConfiguration> liste)
        {
            this.option = liste;
        }

        /// <summary>
        /// Returns the bit with the highest position; First throws InvalidOperationException when
        /// the group is empty.
        /// </summary>
        public BitRegister getMsb()
        {
            return group.OrderBy(o => o.getPosition()).Reverse().First();
        }

        /// <summary>
        /// Return a list of groupBitConfiguration corresponding to the value
        /// within the range of the register.
        /// </summary>
        /// <returns>the description corresponding to the value
        /// within the range of the register</returns>
        public List<GroupBitConfiguration> getOption()
        {
            // Returns the live list, so changes by the caller alter the group.
            return this.option;
        }
        /// <summary>
        /// Adds a new bit configuration to the register
        /// </summary>
        /// <param name="opt">correspondin value</param>
        public void AddOption(GroupBitConfiguration opt)
        {
                this.option.Add(opt);
        }
        /// <summary>
        /// Describes a group
        /// </summary>
        /// <param name="descr">description of the group to set</param>
        public void setDescription(string descr)
        {
            this.description = descr;
        }
        /// <summary>
        /// Sets the name of the group
        /// </summary>
        /// <param name="name">new name</param>
        public void setName(string name)
        {
            this.name = name;
        }
        /// <summary>
        /// returns the name of the group
        /// </summary>
        /// <returns>returns the name of the group</returns>
        public string getName()
        {
            return this.name;
        }
        /// <summary>
        /// Add a bit to the group
        /// </summary>
        /// <param name="b">new bit to add</param>
        public void AddBit(BitRegister b)
        {
            // A duplicate position is rejected before anything is added, so the group is unchanged
            // on failure.
            foreach (BitRegister b2 in group)
            {
                if (b.getPosition() == b2.getPosition())
                    throw new RegisterLayoutException("The bit position is already used");
            }

            group.Add(b);

        }
        /// <summary>
        /// Returns the bit list of the group
        /// </summary>
        /// <returns>bit list of the group</returns>
        public List<BitRegister> getBit()
        {
            // Returns the live list; adding to it directly bypasses the duplicate position check.
            return this.group;
        }

        /// <summary>
        /// Returns the description of the group
        /// </summary>
        /// <returns>description of the group</returns>
        public string getDescription()
        {
           return this.description;
        }


        /// <summary>
        /// Returns the enumerator of the bit list of the group
        /// </summary>
        /// <returns>enumerator of the bit list</returns>
	    public List<BitRegister>.Enumerator GetEnumerator()
	    {
	        // Lets callers use foreach on a group directly.
	        return group.GetEnumerator();
	    }
    }

}
