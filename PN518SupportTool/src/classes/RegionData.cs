using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 87, 1591
namespace PN518SupportTool.classes {
    /// <summary>
    /// RegionData represent data of a E2PROM region
    /// </summary>
    public class RegionData {
        /// <summary>Name of the Region</summary>
        private string regionname;
        /// <summary>Memory offset of the region in the E2PROM</summary>
        private ulong regionoffset;
        /// <summary>Length of the region</summary>
        private ulong regionlength;
        /// <summary>Accessright of the region, may be RO, RW or NOT_ACCESSIBLE</summary>
        private RegionAccess regionaccess;
        /// <summary>data that should be filled in the region</summary>
        private List<byte> data;


        /// <summary>
        /// Constructor that setup all the attributs 
        /// </summary>
        /// <param name="regionname">name of the new region to add</param>
        /// <param name="regionoffset">memory offset of the new region</param>
        /// <param name="regionlength">length of the new region</param>
        /// <param name="regionaccess">access right of the new region</param>
        public RegionData(string regionname, ulong regionoffset, ulong regionlength, RegionAccess regionaccess) {
            // Data starts empty. Nothing here fills it to regionlength, so it may hold fewer bytes
            // than the region is long.
            this.data = new List<byte>();
            this.regionname = regionname;
            this.regionoffset = regionoffset;
            this.regionlength = regionlength;
            this.regionaccess = regionaccess;
        }

        /// <summary>
        /// E2P region_addData add a data to our region, raise an exception if the data
        /// size exceed the region size
        /// </summary>
        /// <param name="dataToAdd">data to be entered in the region</param>
        /// <exception cref="E2PROMmappingException">size of the data exceed the lenght of the region</exception>
        public void addData(List<byte> dataToAdd) {
            // The check covers the total after appending, so several calls cannot together exceed
            // the length. For example, with length 16, adding 10 bytes and then 7 bytes throws on
            // the second call. A failed call appends nothing. The int sum is cast to ulong, so it
            // compares correctly against lengths above int range.
            if ((ulong)(dataToAdd.Count + data.Count) > regionlength)
                throw new E2PROMmappingException("data number overflow, size(bytes) of the region is " + regionlength);
            data.AddRange(dataToAdd);
        }

        /// <summary>E2P_region_clearData empty the data of a region</summary>
        public void clearData() {
            this.data.Clear();
        }

        /// <summary>
        /// getRegionOffset return the memoryOffset of the region 
        /// (the position of the first byte of the region in the memory)
        /// </summary>
        /// <returns></returns>
        public ulong getRegionOffset() {
            return regionoffset;
        }

        /// <summary>
        /// Get the accesright of the region
        /// </summary>
        /// <returns>the accesright to the region</returns>
        public RegionAccess getRegionAccess() {
            return regionaccess;
        }

        /// <summary>
        /// Return the length of the region
        /// </summary>
        /// <returns></returns>
        public ulong getRegionLength() {
            return regionlength;
        }

        /// <summary>
        /// Get the data in the region
        /// </summary>
        /// <returns></returns>
        public List<byte> getData() {
            // The live list is returned, so callers can bypass the length check in addData.
            return data;
        }

        /// <summary>
        /// Return the name of the region
        /// </summary>
        /// <returns></returns>
        public string getRegionName() {
            return regionname;
        }

        /// <summary>
        ///  To compare 2 RegionData
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>true if the 2 objects are the same else false</returns>
        public override bool Equals(object obj) {
            RegionData regionData = (RegionData)obj;
            // The name and the data are not compared, so two regions with the same access, length
            // and offset are equal even when their contents differ. Passing a non-RegionData
            // object throws InvalidCastException.
            return regionData.getRegionAccess().Equals(this.regionaccess)
                && regionData.getRegionLength() == this.regionlength
                && regionData.getRegionOffset() == this.regionoffset;
        }

        /// <summary>
        /// GetHashCode default function called by windows
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() {
            // The hash stays reference-based although Equals compares values, so hashed
            // collections will not treat equal regions as duplicates.
            return base.GetHashCode();
        }
    }
}
