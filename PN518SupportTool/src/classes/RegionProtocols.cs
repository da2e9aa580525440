using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// The PROTOCOL region of the E2PROM: its offset and the RF configurations (protocols) stored
    /// there. Enumerating it walks the protocols.
    /// </summary>
    public class RegionProtocols : IEnumerable<Protocol>
    {
        /*********************Attributes************************************/
        private ulong regionoffset;
        private List<Protocol> listProtocol;
        /**********************Constructor**************************************/
        public RegionProtocols(ulong regionoffset, List<Protocol> listProtocol)
        {
            this.regionoffset = regionoffset;
            this.listProtocol = listProtocol == null ? new List<Protocol>() : new List<Protocol>(listProtocol);
        }
        /**********************************************Accessors*************************************/
        public ulong getRegionOffset()
        {
            return regionoffset;
        }

        public List<Protocol> getListProtocol()
        {
            return listProtocol;
        }

        public IEnumerator<Protocol> GetEnumerator()
        {
            return listProtocol.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Equal when the offsets match and the protocols match in order (Protocol.Equals).
        /// </summary>
        public override bool Equals(object obj)
        {
            RegionProtocols region = obj as RegionProtocols;
            if (region == null)
                return false;
            return region.getRegionOffset() == this.regionoffset && region.getListProtocol().SequenceEqual(this.listProtocol);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
