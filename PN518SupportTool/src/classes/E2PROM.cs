/*
 * Models an E2PROM memory map made of data regions and at most one protocol region, and rejects
 * any region whose byte range would overlap one already held. Data regions are half-open ranges
 * from offset to offset plus length. The protocol region's size is derived as five bytes per
 * register across all its protocols. Both addRegion overloads check for overlap before storing,
 * and getRegionData(address) resolves an address to the data region that contains it. Equality
 * compares the protocol region and the data regions regardless of insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PN518SupportTool.classes
{
    public class E2PROM
    {

        /// <summary>
        /// Null when no protocol region has been set; the parameterless constructor starts it that
        /// way.
        /// </summary>
        RegionProtocols regionProtocol;
        /// <summary>
        /// Held in insertion order; getRegionData() hands out this same list, not a copy.
        /// </summary>
        List<RegionData> regionData;

        /// <summary>
        /// Constructor to define all areas within the E2PROM
        /// </summary>
        public E2PROM(RegionProtocols regionProtocol, List<RegionData> regionData)
        {

            // Stores the arguments as given; no overlap check is run here, unlike in addRegion.
            this.regionProtocol = regionProtocol;
            this.regionData = regionData;
        }


        public E2PROM() {
            regionData = new List<RegionData>();
            regionProtocol = null;
        }

        /// <summary>
        /// Returns the first region whose range [offset, offset+length) contains the address, or
        /// null. For example, offset 0x10 with length 8 covers 0x10 to 0x17. The protocol region is
        /// not searched.
        /// </summary>
        public RegionData getRegionData(ulong address)
        {
           
            foreach (RegionData tmp in regionData)
            {
                if (address >= tmp.getRegionOffset() && address < tmp.getRegionOffset()+ tmp.getRegionLength())
                {
                    return tmp;
                }
            }
            return null;
        }

        public void addRegion(RegionData regionToAdd) {
            //controll interweaving of regions 
            ulong dataMin = regionToAdd.getRegionOffset();
            ulong dataMax = dataMin + regionToAdd.getRegionLength();
            ulong protocolMin;
            ulong protocolMax;
         
            if (regionProtocol != null)
            {
                protocolMin = regionProtocol.getRegionOffset();
                // Start and end both begin at the protocol offset, and the loop then adds five
                // bytes per register. For example, two protocols with 3 and 4 registers give an
                // end 35 bytes after the start.
                protocolMax = regionProtocol.getRegionOffset();

                foreach(Protocol protocol in regionProtocol.getListProtocol())
                {
                    protocolMax = protocolMax + (ulong) (protocol.getListRegister().Count * 5);
                }

                // The region is accepted only when the new range lies wholly at or after the end,
                // or wholly before the start, of the existing range; ranges that only touch at an
                // end pass.
                if (!(dataMax > protocolMax && dataMin >= protocolMax || dataMax <= protocolMin && dataMin < protocolMin))
                throw new E2PROMmappingException("interweaving of the regions");
            }
            
            //controll interweaving of data
            if (regionData != null)
            {
                foreach (RegionData tmp in regionData)
                {
                    // protocolMin and protocolMax are reused here to hold each existing data
                    // region's bounds.
                    protocolMin = tmp.getRegionOffset();
                    protocolMax = tmp.getRegionOffset() + tmp.getRegionLength();

                    if (!(dataMax > protocolMax && dataMin >= protocolMax || dataMax <= protocolMin && dataMin < protocolMin))
                        throw new E2PROMmappingException("interweaving of the regions");
                }
            }
            regionData.Add(regionToAdd);
        }

        /// <summary>
        /// Places the protocol span directly after a data region named ProtocolLookup when one
        /// exists, otherwise at the region's own offset. It stores the region only if that span
        /// shares no byte with any data region, replacing any earlier protocol region.
        /// </summary>
        public void addRegion(RegionProtocols regionToAdd)
        {
            //controll interweaving of regions  
            ulong dataMin = regionToAdd.getRegionOffset();
            ulong protocolsMax = 0;
            //find offset where the region Protocol starts
            foreach (RegionData tmp in regionData)
            {
                // If several regions carry this name, the last one in the list decides the start.
                // For example, a lookup at 0 with length 16 moves the start to 16.
                if (tmp.getRegionName() == "ProtocolLookup")
                {
                    dataMin = tmp.getRegionLength() + tmp.getRegionOffset();
                }
            }
            foreach (Protocol protocol in regionToAdd.getListProtocol())
            {
                // protocolsMax first adds up the register sizes in bytes; the start is added after
                // the loop, so that it is the end address of the region.
                protocolsMax = protocolsMax + (ulong)(protocol.getListRegister().Count * 5);
            }
            // Continuing the example, 5 registers in total give 25 bytes, so the span runs from 16
            // up to 41; the lookup region 0 to 16 only touches it and passes.
            protocolsMax += dataMin;
            ulong protocolMin, protocolMax;
            if (regionData != null)
            {
                //controll interweaving of the regions: Protocol and data
                foreach (RegionData tmp in regionData)
                {
                    protocolMin = tmp.getRegionOffset();
                    protocolMax = tmp.getRegionOffset() + tmp.getRegionLength();

                    // Any shared byte is rejected, a data range inside the protocol span too;
                    // ranges that only touch at an end are accepted.
                    if (dataMin < protocolMax && protocolsMax > protocolMin)
                        throw new E2PROMmappingException("interweaving of the regions");
                }
            }

            regionProtocol = regionToAdd;

        }

        public RegionProtocols getRegionProtocol()
        {
            return this.regionProtocol;
        }

        public List<RegionData> getRegionData()
        {
            return this.regionData;
        }


        public override bool Equals(object obj)
        {
            E2PROM temp = obj as E2PROM;

            if (temp == null)
                return false;

            // Data regions are sorted by offset on both sides before SequenceEqual, so insertion
            // order does not matter, and elements are compared with RegionData's own Equals. The
            // protocol region is compared with object.Equals, which treats two nulls as equal.
            return object.Equals(temp.getRegionProtocol(), this.regionProtocol)
                && (temp.getRegionData().OrderBy(o => o.getRegionOffset()).SequenceEqual(this.regionData.OrderBy(o => o.getRegionOffset())));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
