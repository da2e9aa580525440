/*
 * Describes a protocol as a name, an index and an EEPROM offset plus an ordered list of registers,
 * where a register's position in the list sets where it lives in EEPROM. Lookups match registers
 * by their logical address and return the first hit. Two protocols are equal when offsets match
 * and the register lists are equal item by item in order, whatever their names and indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PN518SupportTool.classes
{
    public class Protocol
    {
        /*********************Attributes************************************/
        private List<Register> listRegister;
        /*******************************************************/
        private string name;
        private byte index;
        private ulong offset = 0;
        /**********************Constructor**************************************/
        public Protocol(string name,  List<Register> list, byte index, ulong E2promOffset)
        {
            // Removing spaces rejects both empty and all-space names with ProtocolException; a
            // null name fails on the Replace call with NullReferenceException instead.
            if (name.Replace(" ", "") == "")
            {
                throw new ProtocolException("name of the protocol must not be empty");
            }
            this.name = name;
            this.index = index;
            this.offset = E2promOffset;
            // The list is copied, so later additions to the caller's list don't change this
            // protocol; setListRegister, by contrast, keeps the reference it is given.
            if (list != null)
                this.listRegister = new List<Register>(list);
            else
                this.listRegister = new List<Register>();
        }
        /****************************************************************/
        public Protocol()
        {
            // Leaves name null and index and offset 0 until the setters run.
            this.listRegister = new List<Register>();
        }
        /**********************************************Accesseurs****geter*************************************/
        public ulong getEEPROMAddress(Register register)
        {
            ulong i = 0;
            foreach (Register reg in this.listRegister)
            {
                if (register.getAddress() == reg.getAddress())
                    return offset + (i) * 5;

                i++;
            }
            return 0;
        }
        /************************************************************************************************/
        public Register getRegister(byte registerLogicalAddress)
        {
            foreach (Register reg in this.listRegister)
            {
                if (reg.getAddress() == registerLogicalAddress)
                    return reg;
            }
            return null;
        }

        public void setName(string name)
        {
            if (name.Replace(" ", "") == "")
            {
                throw new ProtocolException("name of the protocol must not be empty");
            }
            this.name = name;
        }

        public byte getIndex()
        {
            return index;
        }

        public void setIndex(byte index)
        {
            this.index = index;
        }


        public string getName()
        {
            return name;
        }

        public void setOffset(ulong offset)
        {
            this.offset = offset;
        }
        /**************************************************************************************/
        public List<Register> getListRegister()
        {
            return this.listRegister;
        }
        /********************************************************************/
        public ulong getOffset()
        {
            return this.offset;
        }
        /******************************************************************************/
        public void setListRegister(List<Register> listRegister)
        {
            this.listRegister = listRegister;
        }

        public override bool Equals(object obj)
        {
            // The cast throws InvalidCastException for any object that isn't a Protocol.
            Protocol protocol = (Protocol)obj;
            if (protocol.getOffset() == this.offset)
            {
               // SequenceEqual compares the registers pairwise with their own Equals and needs the
               // same count and order.
               return protocol.getListRegister().SequenceEqual(this.listRegister);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
