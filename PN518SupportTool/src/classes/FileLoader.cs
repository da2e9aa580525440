/*
 * Reads four XML formats into the GUI's model objects and writes an E2PROM back out as XML. Each
 * loader streams its file with an XmlTextReader. A start tag creates fresh objects and resets that
 * element's flags in a visited dictionary, its attributes fill shared local variables, and the
 * matching end tag checks the required flags before attaching the object to its parent.
 * loadRegisterLayout must run first, because both E2PROM loaders look registers up in its list by
 * logical address. exportFileDump writes the element and attribute layout that loadFileEEPROM
 * reads, and detected errors leave as FileLoaderException naming the file and usually the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using System.IO;

namespace PN518SupportTool.classes
{
     /// <summary>
     /// Static class that store all the methods to load and export all the needed files of the GUI.
     /// </summary>
    static class FileLoader
    {
        /// <summary>
        /// Load the specified file with E2PROM mapping attributes and store them in both E2PROM and List of Register parameters.
        /// The xml XSD structure of the file is checked building the E2PROM.
        /// </summary>
        /// <param name="path">Path of the file with E2PROM mapping.</param>
        /// <param name="mapping">E2PROM reference where will be stores the E2PROM mapping.</param>
        /// <param name="registerList">List of <see cref="Register"/> reference which will store the registers.</param>
        /// <exception cref="FileLoaderException">E2PROM mapping xml file not accessible, or badly written.</exception>
        
        public static void loadFileEEPROM(string path, out E2PROM mapping, ref List<Register> registerList)
        {

            // The reader is declared outside the try so the catch blocks and the final checks can
            // use it. Each explicit error path below calls Close before throwing, and the normal
            // path closes it once the loop and the protocol-region check have passed.
            XmlTextReader reader = null;

            //Temporary variables storing the objects specifications
            RegionProtocols regionProtocol = null;
            // Created only by the E2PROMmapping start tag. Regions are added to it one at a time
            // as each Region end tag passes its checks. It reaches the caller through mapping only
            // after the whole file has been read and a protocol region was found.
            E2PROM e2prom = null;
            // Protocols of the Region currently open. The list is replaced at each Region start,
            // extended by addProtocolInList at each Protocol end tag, and handed to
            // RegionProtocols when a PROTOCOL region closes.
            List<Protocol> protocols = null;
            Protocol protocol = null;
            // index and offsetProtocol hold the open Protocol's values and are reset at its start
            // tag. A Protocol's attributes are read before any of its Register children, so index
            // still holds the enclosing protocol's index when a Register end tag looks up its
            // protocol.
            byte index = 0;
            UInt64 offsetProtocol = 0;
            // Registers of the open Protocol, appended at each Register end tag. The Protocol
            // receives the list through setListRegister only when it closes. By then the list is
            // complete, and its Count fixes the protocol's byte span in addProtocolInList.
            List<Register> registers = null;
            byte addressR = 0;
            UInt32 valueR = 0;
            // True while the open Region was declared PROTOCOL. It is set from regionType and read
            // at the Region end tag, where it chooses between building a RegionProtocols and a
            // RegionData.
            bool onProtocol = false;
            string name = "";
            // offset has two roles. It is the start address of the current Region, and it is also
            // the lowest offset any Protocol nested in that Region may use, as checked at the
            // Protocol end tag.
            UInt64 offset = 0;
            UInt64 length = 0;
            RegionAccess access = RegionAccess.NOT_ACCESSIBLE;
            // listdata holds the bytes of one Data element. It is merged into buffer only when
            // that element's end tag confirms dataValue was present, so the bytes of a rejected
            // Data element never reach the region.
            List<byte> listdata = null;
            List<byte> buffer = null;
            try
            {
                // The reader is created inside the try, so an exception raised while the file is
                // opened or read falls into the catch blocks below. There a missing file or folder
                // becomes a FileLoaderException with a "not found" message.
                reader = new XmlTextReader(path);
                // With no resolver, external entities and DTDs are not fetched while the file is
                // read.
                reader.XmlResolver = null;

                //Attributes checking dictionnary
                Dictionary<string, bool> visited = new Dictionary<string, bool>()
                {
                    {"regionName",false},
                    {"regionAccess",false},
                    {"regionLength",false},
                    {"regionOffset",false},
                    {"regionType",false},
                    {"dataValue",false},
                    {"protocolIndex",false},
                    {"protocolOffset",false},
                    {"registerLogicalAddress",false},
                    {"registerValue",false}
                };
                // Attributes are read on the start tag, and the required-attribute checks run on
                // the end tag. XmlTextReader gives no EndElement for a self-closing element, so
                // every element must be written with an explicit end tag, as exportFileDump does.
                // Otherwise the element is never checked or stored.
                while (reader.Read()) //Read the file following the XML structure
                {

                    // Only Element and EndElement nodes are handled. Whitespace, comments and
                    // declarations pass through without effect.
                    switch (reader.NodeType)
                    {
                        // Start tags are handled in two steps. The first switch prepares fresh
                        // state for the element, then the attribute loop fills it. An element name
                        // outside the five handled here ends the load, so unknown markup is
                        // refused rather than skipped.
                        case XmlNodeType.Element:
                            switch (reader.Name)
                            {
                                case "E2PROMmapping":
                                    e2prom = new E2PROM();
                                    break;
                                case "Region":
                                    // The flags and values are reset at each Region start, so one
                                    // region's attributes never carry over to the next.
                                    visited["regionName"] = false;
                                    visited["regionOffset"] = false;
                                    visited["regionAccess"] = false;
                                    visited["regionLength"] = false;
                                    visited["regionType"] = false;
                                    offset = 0;
                                    length = 0;
                                    access = RegionAccess.NOT_ACCESSIBLE;
                                    protocols = new List<Protocol>();
                                    // buffer collects the bytes of every Data child of this region
                                    // in document order. It is handed to the region when the
                                    // region closes.
                                    buffer = new List<byte>();
                                    // Cleared at each Region start, so a Region that lacks
                                    // regionType is not taken for a PROTOCOL region because of the
                                    // one before it. Its end tag then refuses it for the missing
                                    // attribute.
                                    onProtocol = false;
                                    break;
                                case "Data":
                                    visited["dataValue"] = false;
                                    // Each Data element starts with an empty byte list. Bytes from
                                    // an earlier Data element cannot carry into this one, because
                                    // the earlier list was either merged into buffer or abandoned
                                    // with an exception.
                                    listdata = new List<byte>();
                                    break;
                                case "Protocol":
                                    // protocolName is not in the initial dictionary, and assigning
                                    // through the indexer adds the key the first time. In this
                                    // loader a protocolName attribute is accepted, but it is
                                    // neither stored nor required at the end tag.
                                    visited["protocolName"] = false;
                                    visited["protocolIndex"] = false;
                                    visited["protocolOffset"] = false;
                                    // A fresh Protocol for this element. It receives its offset,
                                    // index and register list only at the Protocol end tag, after
                                    // every Register child has been read and added to registers.
                                    protocol = new Protocol();
                                    index = 0;
                                    offsetProtocol = 0;
                                    registers = new List<Register>();
                                    break;
                                case "Register":
                                    visited["registerValue"] = false;
                                    visited["registerLogicalAddress"] = false;
                                    // addressR and valueR are zeroed so that a Register missing
                                    // one attribute cannot reuse the previous register's numbers.
                                    // The end tag still refuses a Register that lacks either
                                    // attribute.
                                    addressR = 0;
                                    valueR = 0;
                                    break;
                                default :
                                    // The message names the unknown element and its line. The
                                    // reader is closed before the throw so the file is released,
                                    // and every other error path in the loop follows the same
                                    // pattern.
                                    string msg = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                            }
                            //Reading scanning all attributes of the XML node element
                            while (reader.MoveToNextAttribute())
                            {
                                // The attribute switch does not look at which element carries the
                                // attribute. Each known name updates its shared variable and
                                // visited flag wherever it appears, and only names outside this
                                // list are refused.
                                switch (reader.Name)
                                {
                                    case "regionName":
                                        visited[reader.Name] = true;
                                        // The name is stored as written. No end-tag check asks for
                                        // regionName, so it is optional in this loader.
                                        name = reader.Value;
                                        break;
                                    // Accepted on each Register, matching what exportFileDump
                                    // writes, but the value itself is never read. Registers are
                                    // matched by logical address alone.
                                    case "registerName":
                                        visited[reader.Name] = true;
                                        break;
                                    case "regionAccess":
                                        visited[reader.Name] = true;
                                        // Matching is case-sensitive, so "rw" is refused. The
                                        // three accepted spellings are the RegionAccess member
                                        // names, which is what exportFileDump produces with
                                        // ToString.
                                        if (reader.Value == "NOT_ACCESSIBLE") { access = RegionAccess.NOT_ACCESSIBLE; }
                                        else if (reader.Value == "RO") { access = RegionAccess.RO; }
                                        else  if (reader.Value == "RW") { access = RegionAccess.RW; }
                                        else
                                        {
                                            string msg = "Region access rights unrecognizable (must be NOT_ACCESSIBLE,RO,RW)(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionLength":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            // Substring(2) removes the first two characters
                                            // without checking that they are "0x". An input
                                            // shorter than two characters, non-hex digits, or a
                                            // value too large for the target type all throw, and
                                            // the catch below turns each of these into one message
                                            // that includes the line.
                                            string s = reader.Value.Substring(2);
                                            // For example, "0x10" becomes "10" and parses as 16.
                                            // Base 16 accepts both upper- and lower-case hex
                                            // digits, and anything beyond 64 bits overflows into
                                            // the catch.
                                            length = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Region length unrecognizable (must be 0xFF... 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionOffset":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // Parsed the same way as the length. "0xF0" gives 240.
                                            // The result is both the start of the region and the
                                            // floor for the offsets of protocols nested in it.
                                            offset = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Region offset unrecognizable (must be 0xFF... 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionType":

                                        visited[reader.Name] = true;
                                        // Case-sensitive. Only DATA and PROTOCOL are accepted, and
                                        // any other text stops the load at this attribute's line.
                                        if (reader.Value == "DATA")
                                        {
                                            onProtocol = false;
                                        }
                                        else if (reader.Value == "PROTOCOL")
                                        {
                                            onProtocol = true;
                                            // regionProtocol is assigned only when a PROTOCOL
                                            // region closes. A second PROTOCOL region is therefore
                                            // stopped here, at its regionType attribute.
                                            if (regionProtocol != null)
                                            {
                                                string msg = "Only one region of type PROTOCOL is allowed (file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                        }
                                        else
                                        {
                                            string msg = "Region type unrecognizable (must be DATA,PROTOCOL)(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "dataValue":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // The text after the first two characters goes to
                                            // PN518GUI_Tools.translateHexToDec, and the bytes it
                                            // returns are appended to this Data element's list.
                                            // Any exception it raises is reported with the
                                            // data-value message and the line.
                                            listdata.AddRange(PN518GUI_Tools.translateHexToDec(s));
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Data value unrecognizable (must be 0xFF.. 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    // Read and discarded. This loader never passes the name to the
                                    // Protocol it builds, so protocols from this file carry no
                                    // name taken from the file.
                                    case "protocolName":
                                        break;
                                    case "protocolIndex":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // One byte. "0x03" gives 3, while "0x100" overflows a
                                            // byte and is refused with the message below. The
                                            // index must also be unique within the region, which
                                            // addProtocolInList enforces.
                                            index = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Protocol index unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "protocolOffset":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // 64-bit offset of the protocol block, in the same
                                            // address space as regionOffset, since the end tag
                                            // compares the two directly.
                                            offsetProtocol = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Protocol offset unrecognizable (must be 0xFF.. 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "registerLogicalAddress":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // One byte. It has to match an address set by
                                            // loadRegisterLayout, because the Register end tag
                                            // looks the register up by this value.
                                            addressR = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Register address unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "registerValue":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // "0x12AB" parses to 4779. More than eight significant
                                            // hex digits overflow UInt32 and are refused.
                                            valueR = Convert.ToUInt32(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Register value unrecognizable (must be 0xFFFFFFFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    default: 
                                        // Any attribute name not listed above, including a
                                        // misspelt one, stops the load with its name and line.
                                        string msg1 = "Attribute element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg1);
                                }

                            }
                            break;
                        // XmlTextReader reports an end tag only when it matches the most recently
                        // opened element, and otherwise throws XmlException. Each case below
                        // therefore sees the state set by its own start tag and attributes, plus
                        // whatever its children added.
                        case XmlNodeType.EndElement:
                            switch (reader.Name)
                            {
                                case "E2PROMmapping":
                                    break;
                                case "Region":
                                    // Errors raised at end tags carry the line of the closing tag,
                                    // not the line of the start tag that lacked the attribute.
                                    // regionType and regionOffset are required for both region
                                    // types and are checked in that order.
                                    if(!visited["regionType"]){
                                        string msg = "Attribute element \"regionType\" not present (must be: DATA or PROTOCOL)(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["regionOffset"])
                                    {
                                        string msg = "Attribute element \"regionOffset\" not present (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (onProtocol)
                                    {
                                        // The protocol region gets only an offset and the
                                        // protocols gathered inside it. regionLength and
                                        // regionAccess are not required for this type of region.
                                        regionProtocol = new RegionProtocols(offset, protocols);
                                        try
                                        {
                                            // E2PROM.addRegion may refuse the region with an
                                            // E2PROMmappingException. Its own message is kept, and
                                            // the file name and closing-tag line are appended.
                                            e2prom.addRegion(regionProtocol);
                                        }
                                        catch (E2PROMmappingException e)
                                        {
                                            string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    else
                                    {
                                        // A data region needs both a length and an access right.
                                        // Length is checked first, so a region missing both
                                        // attributes reports regionLength.
                                        if (!visited["regionLength"])
                                        {
                                            string msg = "Attribute element \"regionLength\" not present.It must be specified for all regions, except for region containing the protocols (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        if (!visited["regionAccess"])
                                        {
                                            string msg = "Attribute element \"regionAccess\" not present (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        // A readable region must end at or below address 0xFF. For
                                        // example, offset 0xEF with length 0x10 ends at 0xFF and
                                        // is accepted, while offset 0xF0 with length 0x10 reaches
                                        // 0x100 and is rejected. NOT_ACCESSIBLE regions skip this
                                        // limit.
                                        if (access != RegionAccess.NOT_ACCESSIBLE && offset + length > 0xFF)
                                        {
                                            string msg = "The current region could not be accessible through a ReadE2 command (address unreachable) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        // RegionData takes the name, offset, length and access.
                                        // The bytes gathered from the Data children follow through
                                        // addData, and addRegion then places the region in the
                                        // mapping. Either call may raise E2PROMmappingException,
                                        // which is reported with the closing tag's line.
                                        RegionData region = new RegionData(name, offset, length, access);
                                        try
                                        {
                                            region.addData(buffer);
                                            e2prom.addRegion(region);
                                        }
                                        catch (E2PROMmappingException e)
                                        {
                                            string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    break;
                                case "Data":
                                    // A Data element without dataValue is refused at its end tag,
                                    // so its unfilled list never reaches buffer.
                                    if (!visited["dataValue"])
                                    {
                                        string msg = "Attribute element \"dataValue\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    else
                                    {
                                        // A Data element's bytes are added to the region only
                                        // after its dataValue has been confirmed present.
                                        buffer.AddRange(listdata);
                                    }
                                    break;
                                case "Protocol":
                                    // offset and index are both required for a Protocol, and
                                    // offset is checked first.
                                    if (!visited["protocolOffset"])
                                    {
                                        string msg = "Attribute element \"protocolOffset\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["protocolIndex"])
                                    {
                                        string msg = "Attribute element \"protocolIndex\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // The protocol is filled only now, when its register list is
                                    // complete, because addProtocolInList computes the protocol's
                                    // byte span from that list's Count.
                                    protocol.setOffset(offsetProtocol);
                                    protocol.setIndex(index);
                                    protocol.setListRegister(registers);

                                    // offset still holds the enclosing Region's regionOffset,
                                    // because child elements are read after the Region start tag.
                                    // A protocol may not start below the region that contains it.
                                    if (protocol.getOffset() < offset)
                                    {
                                        string msg = "Incorrect offset of the protocol in EEPROM, check the region protocol offset (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // Example: in a region at 0x10, a protocol at 0x08 is refused
                                    // by the check above. A protocol at 0x10 with two registers
                                    // spans 0x10 up to 0x1A, exclusive, and goes on to
                                    // addProtocolInList.
                                    if (!addProtocolInList(protocol, ref protocols))
                                    {
                                        string msg = "Interweaving of the protocol in EEPROM or index already used (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);

                                    }
                                    break;
                                case "Register":
                                    // Both the logical address and the value are required, and the
                                    // address is checked first.
                                    if (!visited["registerLogicalAddress"])
                                    {
                                        string msg = "Attribute element \"registerLogicalAddress\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["registerValue"])
                                    {
                                        string msg = "Attribute element \"registerValue\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // The register must already exist in registerList, matched by
                                    // its logical address. The register layout has to be loaded
                                    // before this file.
                                    Register reg = PN518GUI_Tools.getRegister(registerList, addressR);
                                    // A null result means no register with this logical address is
                                    // in the list passed in. The load stops here and no register
                                    // is created.
                                    if (reg == null)
                                    {
                                        string msg = "Register address does not match with the previous XML configuration(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // The value is attached to the protocol that the register list
                                    // already links to this address and index, not to the Protocol
                                    // object being built here.
                                    Protocol prot =  PN518GUI_Tools.getProtocol(registerList,addressR,index);
                                    // index is the enclosing Protocol's index, taken from its
                                    // start tag before any Register child was read. For a register
                                    // at 0x05 inside protocol 0x02, the lookup asks for protocol 2
                                    // together with address 5.
                                    if (prot == null)
                                    {
                                        string msg = "Resgister not related to the protocol according to E2PROM XML configuration(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // valueR goes to addProtocol on the Register instance taken
                                    // from registerList, so whatever addProtocol changes is
                                    // changed on an object the caller already holds. This method
                                    // does not undo that change if a later element fails.
                                    reg.addProtocol(prot, valueR);
                                    // The same Register instance can appear in several protocols.
                                    // Each protocol's value is kept through addProtocol.
                                    registers.Add(reg);
                                    break;
                                default :
                                    string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }
                        break;
                    }
                }

                
            }
            catch (FileNotFoundException)
            {
                 // A missing file and a missing folder produce the same "not found" message.
                 string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (DirectoryNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (XmlException e)
            {
                // Malformed XML ends up here, including mismatched or unclosed tags. The reader's
                // own message is appended after the file name.
                string msg = "File:" + path + " with illegal xml syntax. " + e.Message;
                reader.Close();
                throw new FileLoaderException(msg);
            }

            // A data-only file is refused. At least one PROTOCOL region has to be present.
            if (e2prom.getRegionProtocol() == null)
            {
                string msg = "File:" + path + " does not contain a RegionProtocol. If you don't want to modify protocols setting, you can dump the E2PROM and load the new created file with only RegionData modified.";
                reader.Close();
                throw new FileLoaderException(msg);
            }

            reader.Close();
            // mapping is assigned only here. Every failure above leaves by exception before this
            // point, so the caller never receives a partly built mapping from a failed load.
            mapping = e2prom;
        }
        /// <summary>
        /// Load the specified file with E2PROM mapping attributes and store them in both E2PROM and List of Register parameters.
        /// The xml XSD structure of the file is checked building the E2PROM.
        /// </summary>
        /// <param name="path">Path of the file with E2PROM mapping.</param>
        /// <param name="mapping">E2PROM reference where will be stores the E2PROM mapping.</param>
        /// <param name="registerList">List of <see cref="Register"/> reference.</param>
        /// <exception cref="FileLoaderException">E2PROM mapping xml file not accessible, or badly written.</exception>
        public static void loadFileE2PromMapping(string path, out E2PROM mapping, ref List<Register> registerList)
        {

            // Same streaming scheme as loadFileEEPROM, but this loader builds the structure rather
            // than the contents. Data elements and the dataValue and registerValue attributes are
            // accepted and skipped, protocol names are required, and each register is linked to
            // the Protocol object built here.
            XmlTextReader reader = null;

            //Temporary variables storing the objects specifications
            RegionProtocols regionProtocol = null;
            E2PROM e2prom = null;
            List<Protocol> protocols = null;
            Protocol protocol = null;
            // Holds the open Protocol's name until its end tag, where setName may refuse it. It is
            // cleared at each Protocol start.
            string protocolName="";
            byte index = 0;
            UInt64 offsetProtocol = 0;
            List<Register> registers = null;
            byte addressR = 0;
            bool onProtocol = false;
            string name = "";
            UInt64 offset = 0;
            UInt64 length = 0;
            RegionAccess access = RegionAccess.NOT_ACCESSIBLE;
            try
            {
                reader = new XmlTextReader(path);
                reader.XmlResolver = null;

                //Attributes checking dictionnary
                Dictionary<string, bool> visited = new Dictionary<string, bool>()
                {
                    {"regionName",false},
                    {"regionAccess",false},
                    {"regionLength",false},
                    {"regionOffset",false},
                    {"regionType",false},
                    {"dataValue",false},
                    {"protocolName",false},
                    {"protocolIndex",false},
                    {"protocolOffset",false},
                    {"registerLogicalAddress",false},
                    {"registerValue",false}
                };
                while (reader.Read())
                {

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (reader.Name)
                            {
                                case "E2PROMmapping":
                                    e2prom = new E2PROM();
                                    break;
                                case "Region":
                                    visited["regionName"] = false;
                                    visited["regionOffset"] = false;
                                    visited["regionAccess"] = false;
                                    visited["regionLength"] = false;
                                    visited["regionType"] = false;
                                    // The name is cleared at each Region start, so a Region
                                    // without regionName is built with an empty name.
                                    name = "";
                                    offset = 0;
                                    length = 0;
                                    access = RegionAccess.NOT_ACCESSIBLE;
                                    protocols = new List<Protocol>();
                                    onProtocol = false;
                                    break;
                                // Data elements are accepted and skipped, and their dataValue
                                // attribute is ignored. The regions built by this loader therefore
                                // carry no data bytes.
                                case "Data":
                                    break;
                                case "Protocol":
                                    visited["protocolName"] = false;
                                    visited["protocolIndex"] = false;
                                    visited["protocolOffset"] = false;
                                    protocol = new Protocol();
                                    protocolName = "";
                                    index = 0;
                                    offsetProtocol = 0;
                                    registers = new List<Register>();
                                    // onProtocol comes from the enclosing Region's regionType, so
                                    // Protocol elements are accepted only inside a PROTOCOL
                                    // region.
                                    if (!onProtocol)
                                    {
                                        string msg = "Only region of type PROTOCOL can store Protocols (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);          
                                    }
                                    break;
                                case "Register":
                                    visited["registerValue"] = false;
                                    visited["registerLogicalAddress"] = false;
                                    // Only the logical address matters for a register in a mapping
                                    // file, so it is the only register value reset here.
                                    addressR = 0;
                                    break;
                                default :
                                    string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "regionName":
                                        visited[reader.Name] = true;
                                        name = reader.Value;
                                        break;
                                    // Accepted but neither stored nor flagged in visited, so it is
                                    // always optional.
                                    case "registerName":
                                        break;
                                    case "regionAccess":
                                        visited[reader.Name] = true;
                                        if (reader.Value == "NOT_ACCESSIBLE") { access = RegionAccess.NOT_ACCESSIBLE; }
                                        else if (reader.Value == "RO") { access = RegionAccess.RO; }
                                        else  if (reader.Value == "RW") { access = RegionAccess.RW; }
                                        else
                                        {
                                            string msg = "Region access rights unrecognizable (must be NOT_ACCESSIBLE,RO,RW)(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionLength":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // "0x0A" gives 10. Every kind of parse failure,
                                            // whether a short string, a non-hex character or an
                                            // overflow, shares the one message below.
                                            length = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Region length unrecognizable (must be 0xFF... 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionOffset":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // The region offset, also used at the Protocol end tag
                                            // as the lowest offset a nested protocol may use.
                                            offset = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Region offset unrecognizable (must be 0xFF... 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "regionType":
                                        visited[reader.Name] = true;
                                        if (reader.Value == "DATA")
                                        {
                                            // DATA clears onProtocol, so any Protocol child of
                                            // this region is refused at its start tag.
                                            onProtocol = false;
                                        }
                                        else if (reader.Value == "PROTOCOL")
                                        {
                                            onProtocol = true;
                                            if (regionProtocol != null)
                                            {
                                                string msg = "Only one region of type PROTOCOL is allowed (file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                        }
                                        else
                                        {
                                            string msg = "Region type unrecognizable (must be DATA,PROTOCOL)(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "dataValue":
                                        break;
                                    case "protocolName":
                                        visited[reader.Name] = true;
                                        // Stored as written. setName decides at the Protocol end
                                        // tag whether the name is acceptable.
                                        protocolName = reader.Value;
                                        break;
                                    case "protocolIndex":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // "0x01" gives 1. The index must differ from the index
                                            // of every other protocol already in the region, which
                                            // addProtocolInList checks.
                                            index = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Protocol index unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "protocolOffset":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // Compared with the enclosing region's offset at the
                                            // end tag, so both values are addresses in the same
                                            // EEPROM space.
                                            offsetProtocol = Convert.ToUInt64(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Protocol offset unrecognizable (must be 0xFF.. 64bits) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "registerLogicalAddress":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // Must be a single byte, and it has to match an
                                            // address loaded by loadRegisterLayout, since the end
                                            // tag looks the register up by it.
                                            addressR = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Register address unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "registerValue":
                                        // The text is never parsed, so even a value that is not
                                        // hex passes here.
                                        break;
                                    default: 
                                        string msg1 = "Attribute element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg1);
                                }

                            }
                            break;
                        case XmlNodeType.EndElement:
                            switch (reader.Name)
                            {
                                case "E2PROMmapping":
                                    break;
                                case "Region":
                                    if (!visited["regionType"])
                                    {
                                        string msg = "Attribute element \"regionType\" not present (must be: DATA or PROTOCOL)(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["regionOffset"])
                                    {
                                        string msg = "Attribute element \"regionOffset\" not present (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (onProtocol)
                                    {
                                        // The protocols list was filled by the Protocol end tags
                                        // inside this region, and it is handed to RegionProtocols
                                        // as it stands.
                                        regionProtocol = new RegionProtocols(offset, protocols);
                                        try
                                        {
                                            e2prom.addRegion(regionProtocol);
                                        }
                                        catch (E2PROMmappingException e)
                                        {
                                            string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    else
                                    {
                                        // Here access is checked before length, so a data region
                                        // lacking both attributes reports regionAccess.
                                        if (!visited["regionAccess"])
                                        {
                                            string msg = "Attribute element \"regionAccess\" not present (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        if (!visited["regionLength"])
                                        {
                                            string msg = "Attribute element \"regionLength\" not present.It must be specified for all regions, except for region containing the protocols (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        // Same rule as the data-file loader: a region that is not
                                        // NOT_ACCESSIBLE must satisfy offset + length ≤ 0xFF.
                                        if (access != RegionAccess.NOT_ACCESSIBLE && offset + length > 0xFF)
                                        {
                                            string msg = "The current region could not be accessible through a ReadE2 command (address unreachable) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        // addData is never called here, so the region holds only
                                        // its name, offset, length and access.
                                        RegionData region = new RegionData(name, offset, length, access);
                                        try
                                        {
                                            e2prom.addRegion(region);
                                        }
                                        catch (E2PROMmappingException e)
                                        {
                                            string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    break;
                                case "Data":
                                    break;
                                case "Protocol":
                                    // All three Protocol attributes are required, and they are
                                    // checked in the order name, offset, index.
                                    if (!visited["protocolName"])
                                    {
                                        string msg = "Attribute element \"protocolName\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["protocolOffset"])
                                    {
                                        string msg = "Attribute element \"protocolOffset\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["protocolIndex"])
                                    {
                                        string msg = "Attribute element \"protocolIndex\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    try
                                    {
                                        // The name is set first so that a rejected name is
                                        // reported before the offset and index checks run.
                                        protocol.setName(protocolName);
                                    }
                                    catch (ProtocolException e)
                                    {
                                        string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    
                                    protocol.setOffset(offsetProtocol);
                                    protocol.setIndex(index);
                                    protocol.setListRegister(registers);

                                    // Example: in a region at 0x80, a protocol at 0x7F is refused,
                                    // while one at 0x80 is accepted.
                                    if (protocol.getOffset() < offset)
                                    {
                                        string msg = "Incorrect offset of the protocol in EEPROM, check the region protocol offset (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // Only a protocol that passes the offset, overlap and index
                                    // checks joins the region's list. Its registers were already
                                    // linked to it by addProtocol at their own end tags, and a
                                    // refusal here stops the load without removing those links.
                                    if (!addProtocolInList(protocol, ref protocols))
                                    {
                                        string msg = "Interweaving of the protocol in EEPROM or index already used (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);

                                    }
                                    break;
                                case "Register":
                                    if (!visited["registerLogicalAddress"])
                                    {
                                        string msg = "Attribute element \"registerLogicalAddress\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // The register must come from registerList, which the caller
                                    // fills from a register layout file before calling this
                                    // loader.
                                    Register reg = PN518GUI_Tools.getRegister(registerList, addressR);
                                    if (reg == null)
                                    {
                                        string msg = "Register address does not match with the previous XML configuration(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // In a mapping file, registerValue is ignored. Each register
                                    // is bound to the protocol being built with a starting value
                                    // of 0.
                                    reg.addProtocol(protocol, 0);
                                    // The Register instance from registerList goes into this
                                    // protocol's list, so exportFileDump later reads its name and
                                    // address from that same object.
                                    registers.Add(reg);
                                    break;
                                default :
                                    string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }
                        break;
                    }
                }


            }
            catch (FileNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder is reported exactly like a missing file.
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (XmlException e)
            {
                string msg = "File:" + path + " with illegal xml syntax. " + e.Message;
                reader.Close();
                throw new FileLoaderException(msg);
            }
            if (e2prom.getRegionProtocol() == null)
            {
                // A mapping file must also contain a PROTOCOL region.
                string msg = "File:" + path + " does not contain a RegionProtocol.";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            
            reader.Close();
            // The mapping reaches the caller only when both the loop and the protocol-region check
            // succeed.
            mapping = e2prom;
        }
        /// <summary>
        /// Add the specified protocol in the list of protocols.
        /// Check is the protocol is correct in comparison with the list of protocol.
        /// </summary>
        /// <param name="protocol">Protocol to add in the list.</param>
        /// <param name="listProtocol">List of protocol reference.</param>
        /// <returns>TRUE if the protocol has successfully been added FALSE otherwise.</returns>
        private static bool addProtocolInList(Protocol protocol,ref List<Protocol> listProtocol)
        {
            UInt64 startAddressP = protocol.getOffset();
            // Each register takes 5 bytes of EEPROM in a protocol block, so the block spans
            // [offset, offset + 5 × registers). For example, offset 0x10 with 3 registers gives
            // 0x10 up to 0x1F, with 0x1F itself not included.
            UInt64 endAddressP = protocol.getOffset() + (UInt64)(5 * protocol.getListRegister().Count);
            // Each protocol already in the list is compared in turn. The first conflict ends the
            // search with false, and the list is left unchanged.
            foreach(Protocol pr in listProtocol){
                UInt64 startAddressPP = pr.getOffset();
                UInt64 endAddressPP = pr.getOffset() + (UInt64)(5 * pr.getListRegister().Count);
                // Rejects the new protocol when its byte span shares at least one byte with an
                // existing one. Blocks that only touch are accepted: 0x10–0x1F followed by a block
                // starting at 0x1F passes. A new block that fully contains an existing one, or
                // lies inside it, is rejected.
                if ((endAddressP <= endAddressPP || startAddressP < endAddressPP) && (endAddressP > startAddressPP || startAddressP >= startAddressPP)) { 
                    // Example against an existing block from 0x10 up to 0x1F: a new block at 0x14
                    // with two registers ends at 0x1E, and since 0x1E ≤ 0x1F and 0x1E > 0x10 it is
                    // refused. A block at 0x08 with one register ends at 0x0D and is accepted. An
                    // empty protocol at 0x12 has start equal to end and is refused.
                    return false;
                }
                // The protocol index must also be unique in the region. Both this check and the
                // overlap check return false, so the caller reports them with one shared message.
                if (protocol.getIndex() == pr.getIndex()) {
                    return false;
                }
            }
            // A protocol is added only after it has been compared against every protocol already
            // in the list. The list therefore never holds an overlapping pair or a repeated index.
            listProtocol.Add(protocol);
            return true;
        }

        /// <summary>
        /// Load the specified file with the outputpins,analogtestsignals and debugsignalsgroups parameters.
        /// </summary>
        /// <param name="path">Path of the file with test-signals attributes.</param>
        /// <param name="listoutputpin">List of <see cref="OutputPin"/> parameter to store the pins.</param>
        /// <param name="listanalogtestsignal">List of <see cref="AnalogTestSignal"/> parameter to store the analog debug signals.</param>
        /// <param name="listdebugsignalsgroup">List of <see cref="DebugSignalsGroup"/> parameter to store the debug groups.</param>
        /// <exception cref="FileLoaderException">Path inaccessible or badly formatted.</exception>
        public static void loadFileTestSignals(string path, out List<OutputPin> listoutputpin, out List<AnalogTestSignal> listanalogtestsignal, out List<DebugSignalsGroup> listdebugsignalsgroup)
        {
            XmlTextReader reader = null;
            // The three result lists are built locally and assigned to the out parameters only at
            // the end, after the BUSY and AUX2 check, so a failed load hands back no partial
            // lists.
            List<OutputPin> listPin = new List<OutputPin>();
            List<AnalogTestSignal> listAnalog = new List<AnalogTestSignal>();
            List<DebugSignalsGroup> listDebug = new List<DebugSignalsGroup>();

            //Temporary variables storing the objects specifications
            string pinName = "";
            // These values belong to the element currently open and are not reset at each start
            // tag. The visited flags, which are reset there, are what guarantee that a required
            // value came from the current element.
            byte highnibble = 0;
            OutputPinType type = OutputPinType.ANALOG;
            byte function = 0;
            string analogfunc = "";
            string groupname = "";
            byte requestDebug = 0;
            // Signals of the open Debugsignalgroup. The list is replaced at each group start, and
            // each signal end tag appends to whichever list is current.
            List<TestSignal> listSignal = new List<TestSignal>();
            string signalName = "";
            byte lownibble = 0;

            try
            {

                reader = new XmlTextReader(path);
                reader.XmlResolver = null;

                //Attributes checking dictionnary
                Dictionary<string, bool> visited = new Dictionary<string, bool>()
                {
                    {"debugFunction",false},
                    {"pinOutputType",false},
                    {"highnibble",false},
                    {"function",false},
                    {"parameter",false},
                    {"nameDebugSignalGroup",false},
                    {"groupDebugSignal",false},
                    {"nameSignal",false},
                    {"lownibble",false}
                };
                // One pass over the file. Pins, analog signals and groups are appended in document
                // order, each after its own duplicate test.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:

                            // Testsignals, the root element, needs no state. Any element name
                            // other than the five listed stops the load.
                            switch (reader.Name)
                            {
                                case "Testsignals":
                                    break;
                                case "Outputpin":
                                    visited["debugFunction"] = false;
                                    visited["highnibble"] = false;
                                    visited["pinOutputType"] = false;
                                    break;
                                case "Analogdebug":
                                    visited["parameter"] = false;
                                    visited["function"] = false;
                                    break;
                                // A signal is expected inside a Debugsignalgroup, whose start tag
                                // created the list that this signal's end tag adds to.
                                case "signal":
                                    visited["lownibble"] = false;
                                    visited["nameSignal"] = false;
                                    break;
                                case "Debugsignalgroup":
                                    visited["nameDebugSignalGroup"] = false;
                                    visited["groupDebugSignal"] = false;
                                    // Each group starts a fresh signal list. Signals are checked
                                    // for duplicates only within their own group.
                                    listSignal = new List<TestSignal>();
                                    break;
                                default : 
                                    string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "debugFunction":
                                        visited[reader.Name] = true;
                                        // debugFunction becomes the name passed to OutputPin. It
                                        // is also the name matched against BUSY and AUX2 once the
                                        // whole file has been read.
                                        pinName = reader.Value;
                                        break;
                                    case "pinOutputType":
                                        visited[reader.Name] = true;
                                        // Case-sensitive. Only ANALOG, DIGITAL and BOTH are
                                        // accepted.
                                        if (reader.Value == "ANALOG") { type = OutputPinType.ANALOG; }
                                        else if (reader.Value == "DIGITAL") { type = OutputPinType.DIGITAL; }
                                        else if (reader.Value == "BOTH") { type = OutputPinType.BOTH; }
                                        else
                                        {
                                            string msg = "OutputPinType unrecognizable must be:ANALOG, BOTH or DIGITAL(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "highnibble":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // "0x0A" gives 10, while "0x100" overflows a byte and
                                            // is refused.
                                            highnibble = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "High nibble value unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "function":
                                        visited[reader.Name] = true;
                                        // Free text kept as the analog signal's function. It is
                                        // passed as the second constructor argument.
                                        analogfunc = reader.Value;
                                        break;
                                    case "parameter":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // The AnalogDebug attribute "parameter" is stored in
                                            // the variable function, and its "function" text is
                                            // stored in analogfunc.
                                            function = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Parameter value of AnalogDebug unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "nameDebugSignalGroup":
                                        visited[reader.Name] = true;
                                        // Name given to the group, passed as the second
                                        // DebugSignalsGroup argument.
                                        groupname = reader.Value;
                                        break;
                                    case "groupDebugSignal":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // "0x04" gives 4. The byte is passed as the third
                                            // DebugSignalsGroup argument.
                                            requestDebug = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Groupdebug value unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    case "nameSignal":
                                        visited[reader.Name] = true;
                                        // Name given to the TestSignal built at this signal's end
                                        // tag.
                                        signalName = reader.Value;
                                        break;
                                    case "lownibble":
                                        visited[reader.Name] = true;
                                        try
                                        {
                                            string s = reader.Value.Substring(2);
                                            // One byte, for example "0x07" gives 7. It is passed
                                            // with the name to the TestSignal constructor.
                                            lownibble = Convert.ToByte(s, 16);
                                        }
                                        catch (Exception)
                                        {
                                            string msg = "Lownibble value of signal unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                        break;
                                    default: 
                                        string msg1 = "Attribute element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg1);
                                }

                            }
                            break;
                        case XmlNodeType.EndElement:
                            switch (reader.Name)
                            {
                                case "Testsignals":
                                    break;
                                case "Outputpin":
                                    // Every pin needs pinOutputType and debugFunction, and they
                                    // are checked in that order.
                                    if (!visited["pinOutputType"])
                                    {
                                        string msg = "Attribute element \"pinOutputType\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["debugFunction"])
                                    {
                                        string msg = "Attribute element \"debugFunction\" not present. Specify a debug fonction to ease the use of the tool.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // An ANALOG pin takes no high nibble. DIGITAL and BOTH pins
                                    // must supply one.
                                    if (type == OutputPinType.ANALOG)
                                    {
                                        OutputPin pin;
                                        try
                                        {
                                            // OutputPin may refuse the name or the type with an
                                            // OutputPinException. It is reported with the closing
                                            // tag's line.
                                            pin = new OutputPin(pinName, type);
                                        }
                                        catch (OutputPinException ex)
                                        {
                                            string msg = ex.Message + "( file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }

                                        // Duplicates are decided by OutputPin.Equals against every
                                        // pin already in the list.
                                        if (!addOutputPin(pin, ref listPin))
                                        {
                                            string msg = "A similar OutputPin is already used (same name, highnibble)( file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    else
                                    {
                                        if (!visited["highnibble"])
                                        {
                                            string msg = "Attribute element \"highnibble\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }

                                        OutputPin pin;
                                        try
                                        {
                                            // The three-argument constructor also receives the
                                            // high nibble parsed from this element.
                                            pin = new OutputPin(pinName, type, highnibble);
                                        }
                                        catch (OutputPinException ex)
                                        {
                                            string msg = ex.Message + "( file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }

                                        if (!addOutputPin(pin, ref listPin))
                                        {
                                            string msg = "A similar OutputPin is already used (same name, highnibble)( file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    break;
                                case "Analogdebug":
                                    // parameter and function are both required, and parameter is
                                    // checked first.
                                    if (!visited["parameter"])
                                    {
                                        string msg = "Attribute element \"parameter\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["function"])
                                    {
                                        string msg = "Attribute element \"function\" not present. Specify a function to ease the use of the tool.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    AnalogTestSignal analog;
                                    try
                                    {
                                        // The parsed parameter byte is passed first, and the
                                        // function text second.
                                        analog = new AnalogTestSignal(function, analogfunc);
                                    }
                                    catch (AnalogTestSignalException ex)
                                    {
                                        string msg = ex.Message + "( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // Duplicates are decided by AnalogTestSignal.Equals against
                                    // every analog signal already loaded in the file.
                                    if (!addAnalogTestSignal(analog, ref listAnalog))
                                    {
                                        string msg = "A similar AnalogTestSignal is already used (same name, paramter)( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "signal":
                                    // lownibble and nameSignal are both required, and lownibble is
                                    // checked first.
                                    if (!visited["lownibble"])
                                    {
                                        string msg = "Attribute element \"lownibble\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["nameSignal"])
                                    {
                                        string msg = "Attribute element \"nameSignal\" not present. Specifiy a name to ease the use of the tool.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    TestSignal signal;
                                    try
                                    {
                                        // TestSignal may refuse the name or nibble with a
                                        // TestSignalException. It is reported with the closing
                                        // tag's line.
                                        signal = new TestSignal(signalName, lownibble);
                                    }
                                    catch (TestSignalException ex)
                                    {
                                        string msg = ex.Message + "( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // addTestSignal compares the new signal with each one in the
                                    // current list using TestSignal.Equals.
                                    if (!addTestSignal(signal, ref listSignal))
                                    {
                                        string msg = "A similar TestSignal is already used in the group(same name, lownibble)( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "Debugsignalgroup":
                                    // groupDebugSignal and nameDebugSignalGroup are both required,
                                    // checked in that order, before the group is built from the
                                    // signals gathered since its start tag.
                                    if (!visited["groupDebugSignal"])
                                    {
                                        string msg = "Attribute element \"groupDebugSignal\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    if (!visited["nameDebugSignalGroup"])
                                    {
                                        string msg = "Attribute element \"nameDebugSignalGroup\" not present.Specify a name to ease the use of the tool. (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    DebugSignalsGroup group;
                                    try
                                    {
                                        // The group receives a copy of the signal list, so it does
                                        // not share a list with the next group.
                                        group = new DebugSignalsGroup(new List<TestSignal>(listSignal), groupname, requestDebug);
                                    }
                                    catch (DebugSignalGroupException ex)
                                    {
                                        string msg = ex.Message + "( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }

                                    // Groups are compared with DebugSignalsGroup.Equals against
                                    // every group loaded so far in the file.
                                    if (!addDebugSignalGroup(group, ref listDebug))
                                    {
                                        string msg = "A similar DebugSignalGroup is already used in the group(same name, group)( file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                default :
                                    string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }
                        break;
                    }
                }
            }
            catch (FileNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (DirectoryNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (XmlException e)
            {
                // Malformed XML, including mismatched tags, is reported with the reader's own
                // message appended.
                string msg = "File:" + path + " with illegal xml syntax. " + e.Message;
                reader.Close();
                throw new FileLoaderException(msg);
            }

            reader.Close();

            // After parsing, there must be exactly one BUSY pin and exactly one AUX2 pin, each of
            // type ANALOG or BOTH. The reader is already closed at this point, so this error
            // carries no line number.
            var oPAUX1 = from o in listPin where (o.getName() == "BUSY" && (o.getType() == OutputPinType.ANALOG || o.getType() == OutputPinType.BOTH)) select o;
            var oPAUX2 = from o in listPin where (o.getName() == "AUX2" && (o.getType() == OutputPinType.ANALOG || o.getType() == OutputPinType.BOTH)) select o;

            // Example: BUSY as ANALOG, BUSY as DIGITAL and AUX2 as BOTH give counts of 1 and 1 and
            // pass. A file with no AUX2, or with AUX2 only as DIGITAL, gives a count of 0 and
            // fails.
            if (oPAUX1.Count() != 1 || oPAUX2.Count() != 1)
            {
                string msg = "File:" + path + " must contain just 2 outputpins of type ANALOG/BOTH named BUSY and AUX2";
                throw new FileLoaderException(msg);
            }
            
                   
            listoutputpin = listPin;
            listanalogtestsignal = listAnalog;
            listdebugsignalsgroup = listDebug;
            
        }
        /// <summary>
        /// Load the specified file and returns the List of <see cref="Register"/> described in it.
        /// </summary>
        /// <param name="path">Path of the file with Register layout specification.</param>
        /// <returns>List of <see cref="Register"/> build.</returns>
        /// <exception cref="FileLoaderException">Path inaccessible or badly formated</exception>
        public static List<Register> loadRegisterLayout(string path)
        {
            XmlTextReader reader = null;
            // Registers are appended at each Register end tag, after the duplicate test, in
            // document order.
            List<Register> listRegister = new List<Register>();

            //Temporary variables storing the objects specifications
            Register register = null;
            RegisterLayout layout = null;
            BitGroup group = null;
            GroupBitConfiguration option = null;

            try
            {
                reader = new XmlTextReader(path);
                reader.XmlResolver = null;

                //Attributes checking dictionnary
                Dictionary<string, bool> visited = new Dictionary<string, bool>()
                {
                    {"registerDescription",false},
                    {"registerName",false},
                    {"registerLogicalAddress",false},
                    {"position",false},
                    {"name",false},
                    {"description",false},
                    {"accessRight",false},
                    {"valueOption",false},
                    {"descriptionOption",false}
                };
             // Elements are expected nested as RegisterList, Register, bit and Option, because
             // each end tag attaches its object to the one its parent's start tag created.
             while(reader.Read()){
                 switch(reader.NodeType){
                     case XmlNodeType.Element:
                         switch (reader.Name)
                        {
                            case "RegisterList":
                                break;
                            case "Register":
                                visited["registerName"] = false;
                                visited["registerDescription"] = false;
                                visited["registerLogicalAddress"] = false;
                                // Each Register element gets a new Register and an empty
                                // RegisterLayout. The layout is attached only at the end tag, once
                                // every bit group has been added to it.
                                register = new Register();
                                layout = new RegisterLayout();
                                break;
                            case "bit":
                                visited["position"] = false;
                                visited["name"] = false;
                                visited["description"] = false;
                                visited["accessRight"] = false;
                                // One BitGroup per bit element. position fills its bits, and
                                // accessRight then applies to the bits already present.
                                group = new BitGroup();
                                break;
                            case "Option":
                                visited["descriptionOption"] = false;
                                visited["valueOption"] = false;
                                // A fresh option per Option element. It joins the current bit
                                // group at the Option end tag.
                                option = new GroupBitConfiguration();
                                break;
                            default:
                                string msg = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                reader.Close();
                                throw new FileLoaderException(msg);
                        }
                        //Reading scanning all attributes of the XML node element
                        while (reader.MoveToNextAttribute())
                        {
                            switch (reader.Name)
                            {
                                case "registerDescription":
                                    visited[reader.Name] = true;
                                    // Optional. The description is stored as written, and no
                                    // end-tag check asks for it.
                                    register.setDescription(reader.Value);
                                    break;
                                case "registerName":
                                    visited[reader.Name] = true;
                                    try
                                    {
                                        // setName may refuse the name with a
                                        // RegisterLayoutException, which is reported with this
                                        // attribute's line.
                                        register.setName(reader.Value);
                                    }
                                    catch (RegisterLayoutException e)
                                    {
                                        string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "registerLogicalAddress":
                                    visited[reader.Name] = true;
                                    try
                                    {
                                        string s = reader.Value.Substring(2);
                                        // "0x1A" gives address 26. Both E2PROM loaders later look
                                        // registers up by this value.
                                        register.setAddress(Convert.ToByte(s, 16));
                                    }
                                    catch (Exception)
                                    {
                                        string msg = "Register address unrecognizable (must be a byte 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "position":
                                    visited[reader.Name] = true;
                                    // An empty position is refused below. A non-empty one is split
                                    // on '-' into one or two decimal parts.
                                    if (reader.Value != "")
                                    {
                                        // position is either a single decimal bit number or a
                                        // decimal range "a-b" given in either order. Anything with
                                        // more than one '-' is rejected.
                                        string[] positionSplitted = reader.Value.Split("-".ToCharArray()[0]);
                                        if (positionSplitted.Count() == 1)
                                        {
                                            byte pos;
                                            try
                                            {
                                                // Decimal, not hex: "10" means bit ten. Values above
                                                // 255 fail to parse as a byte. Smaller values go
                                                // straight to BitRegister, and any
                                                // RegisterLayoutException from BitRegister or AddBit
                                                // is reported below.
                                                pos = Byte.Parse(positionSplitted[0]);
                                            }
                                            catch (Exception)
                                            {
                                                string msg = "Bit position unrecognizable (must be between 31 and 0), decimal representation (file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                            try
                                            {
                                                BitRegister bit = new BitRegister(pos);
                                                group.AddBit(bit);
                                            }
                                            catch (RegisterLayoutException e)
                                            {
                                                string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                        }
                                        else if (positionSplitted.Count() == 2)
                                        {
                                            byte a1;
                                            byte a2;  
                                            try
                                            {
                                                // A leading or trailing '-' leaves an empty part, so
                                                // "-5" fails to parse here and is refused.
                                                a1 = Byte.Parse(positionSplitted[0]);
                                                a2 = Byte.Parse(positionSplitted[1]);
                                            }
                                            catch (Exception)
                                            {
                                                string msg = "Bit position unrecognizable (must be between 31 and 0), decimal representation (file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                            // Both range ends are limited to 0 through 31, so a
                                            // range such as "30-32" is refused before any bit is
                                            // added.
                                            if (a1 > 31 || a1 < 0 || a2 > 31 || a2 < 0)
                                            {
                                                string msg = "Bit position unrecognizable (must be between 31 and 0) (file:" + path + ", line:" + reader.LineNumber + ")";
                                                reader.Close();
                                                throw new FileLoaderException(msg);
                                            }
                                            byte offset;
                                            byte count;
                                            // Ranges are normalised to a start bit and a count.
                                            // For example, "7-4" and "4-7" both give offset 4 and
                                            // count 4, which means bits 4, 5, 6 and 7.
                                            if (a1 < a2)
                                            {
                                                offset = a1;
                                                count = (byte)(a2-a1+1);
                                            }
                                            else
                                            {
                                                offset = a2;
                                                count = (byte)(a1-a2+1);
                                            }
                                            // offset + count is calculated as an int, so the loop
                                            // bound cannot wrap. With the 31 limit, the highest
                                            // bit added is 31.
                                            for(byte i = offset;i<offset+count;i++){
                                                try
                                                {
                                                    // Each bit of the range becomes its own BitRegister
                                                    // in the same group. A RegisterLayoutException from
                                                    // either call stops the load with this line.
                                                    BitRegister bit = new BitRegister(i);
                                                    group.AddBit(bit);
                                                }
                                                catch (RegisterLayoutException e)
                                                {
                                                    string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                                    reader.Close();
                                                    throw new FileLoaderException(msg);
                                                }
                                            
                                            }
                                        }
                                        else
                                        {
                                            string msg = "Bit position unrecognizable (must be between 31 and 0). If you want to specify a range use the character - as delemiter. (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                        }
                                    }
                                    else
                                    {
                                        string msg = "Bit position unrecognizable (must be between 31 and 0) (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "name":
                                    visited[reader.Name] = true;
                                    // Optional display name of the group, stored as written.
                                    group.setName(reader.Value);
                                    break;
                                case "description":
                                    visited[reader.Name] = true;
                                    group.setDescription(reader.Value);
                                    break;
                                case "accessRight":
                                    visited[reader.Name] = true;
                                    // The rights are applied only to bits already in the group.
                                    // position must therefore come before accessRight on the same
                                    // bit element, or no bit receives a right.
                                    switch (reader.Value)
                                    {
                                        // The read-only spellings R-, R, r-, r, RO and ro all map
                                        // to READ.
                                        case "R-":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        case "R":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        case "r-":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        case "r":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        case "RO":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        case "ro":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ);
                                            }
                                            break;
                                        // The read-write spellings RW, rw, -X, -x, -W, -w, w- and
                                        // W- all map to READ_WRITE.
                                        case "RW":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "rw":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "-X":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "-x":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "-W":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "-w":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "w-":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        case "W-":
                                            foreach (BitRegister bit in group)
                                            {
                                                bit.setRight(AccessRight.READ_WRITE);
                                            }
                                            break;
                                        default:
                                            // Any spelling not listed above stops the load.
                                            string msg = "Access right unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                            reader.Close();
                                            throw new FileLoaderException(msg);
                                    }
                                    break;
                                case "valueOption":
                                    visited[reader.Name] = true;
                                    uint value;
                                    try
                                    {
                                        string s = reader.Value.Substring(2);
                                        // "0x5" gives 5. The value is then checked against the
                                        // width of the enclosing group.
                                        value = Convert.ToUInt32(s, 16);
                                    }
                                    catch (Exception)
                                    {
                                        string msg = "Option value unrecognizable (must be 0xFF) (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // An option value must fit in the group's width. For example,
                                    // a 3-bit group accepts 0 to 7, and 8 is rejected.
                                    if (value >= Math.Pow(2.0, group.getBit().Count()))
                                    {
                                        // A group with no bits gives 2 to the power 0, which is 1,
                                        // so only the value 0 is accepted.
                                        string msg = "Option value too big for this group bit (file:" + path + ", line:" + reader.LineNumber + ")";
                                        reader.Close();
                                        throw new FileLoaderException(msg);
                                    }
                                    // option and group belong to the enclosing bit element. Option
                                    // elements must be nested inside a bit element.
                                    option.setBitValue(value);
                                    break;
                                case "descriptionOption":
                                    visited[reader.Name] = true;
                                    // Optional text describing this option value, stored as
                                    // written.
                                    option.setDescription(reader.Value);
                                    break;
                                default:
                                    string msg1 = "Attribute element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg1);
                            }

                        }
                         break;
                     case XmlNodeType.EndElement:
                        switch (reader.Name)
                        {
                            case "Register":
                                // A Register needs registerLogicalAddress and registerName,
                                // checked in that order. registerDescription is optional.
                                if (!visited["registerLogicalAddress"])
                                {
                                    string msg = "Attribute element \"registerLogicalAddress\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                if (!visited["registerName"])
                                {
                                    string msg = "Attribute element \"registerName\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                // The layout is attached before the duplicate test. Duplicates are
                                // judged by Register.Equals, and the message covers both address
                                // and name.
                                register.setRegisterLayout(layout);
                                if (!addRegister(register, ref listRegister))
                                {
                                    string msg = "The logical address or the register name is already used (file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                break;
                            case "bit":
                                // accessRight and position are the only attributes a bit must
                                // have. name and description are optional.
                                if (!visited["accessRight"])
                                {
                                    string msg = "Attribute element \"accessRight\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                if (!visited["position"])
                                {
                                    string msg = "Attribute element \"position\" not present.(file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                try
                                {
                                    // AddGroup may refuse the group with a
                                    // RegisterLayoutException, which is reported with the closing
                                    // tag's line.
                                    layout.AddGroup(group);
                                }
                                catch (RegisterLayoutException e)
                                {
                                    string msg = e.Message + "(file:" + path + ", line:" + reader.LineNumber + ")";
                                    reader.Close();
                                    throw new FileLoaderException(msg);
                                }
                                break;
                            case "Option":
                                // An option is added to its group when the option closes. No
                                // attribute is required for this.
                                group.AddOption(option);
                                break;
                            case "RegisterList":
                                break;
                            default:
                                string msg1 = "Node element \"" + reader.Name + "\" unrecognizable (file:" + path + ", line:" + reader.LineNumber + ")";
                                reader.Close();
                                throw new FileLoaderException(msg1);
                        }
                         break;
                 }
             }
            }
            catch (FileNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (DirectoryNotFoundException)
            {
                string msg = "File:" + path + " not found";
                reader.Close();
                throw new FileLoaderException(msg);
            }
            catch (XmlException e)
            {
                // Malformed XML, including mismatched tags, is reported with the reader's own
                // message appended.
                string msg = "File:" + path + " with illegal xml syntax. " + e.Message;
                reader.Close();
                throw new FileLoaderException(msg);
                
            }
            reader.Close();
            // The list is returned only after every element has passed. It is the registerList
            // that both E2PROM loaders search by logical address.
            return listRegister;

        }


        /// <summary>
        /// Add the specified <see cref="Register"/> in the List.
        /// </summary>
        /// <param name="register"><see cref="Register"/> parameter to add in the List.</param>
        /// <param name="listRegister">List of <see cref="Register"/> to add the  <see cref="Register"/>.</param>
        /// <returns>True if the <see cref="Register"/> has been added, false otherwise.</returns>
        private static bool addRegister(Register register,ref List<Register> listRegister){

            // Linear search using Register.Equals. The first equal register refuses the new one,
            // and the list is left unchanged.
            foreach (Register reg in listRegister)
            {
                if (reg.Equals(register))
                {
                    return false;
                }
            }
            listRegister.Add(register);
            return true;
        }

        /// <summary>
        /// Add the specified <see cref="OutputPin"/> in the List.
        /// </summary>
        /// <param name="pin"><see cref="OutputPin"/> parameter to add in the List.</param>
        /// <param name="listPin">List of <see cref="OutputPin"/> to add the <see cref="OutputPin"/>.</param>
        /// <returns>True if the <see cref="OutputPin"/> has been added, false otherwise.</returns>
        private static bool addOutputPin(OutputPin pin, ref List<OutputPin> listPin)
        {
            // Each pin already in the list is compared with OutputPin.Equals. The new pin is
            // appended only when none is equal.
            foreach (OutputPin p in listPin)
            {
                if (p.Equals(pin))
                {
                    return false;
                }
            }
            listPin.Add(pin);
            return true;
        }
        /// <summary>
        /// Add the specified <see cref="TestSignal"/> in the List.
        /// </summary>
        /// <param name="signal"><see cref="TestSignal"/> parameter to add in the List.</param>
        /// <param name="listSignal">List of <see cref="TestSignal"/> to add the <see cref="TestSignal"/>.</param>
        /// <returns>True if the <see cref="TestSignal"/> has been added, false otherwise.</returns>
        private static bool addTestSignal(TestSignal signal, ref List<TestSignal> listSignal)
        {
            // Compared only against the list passed in, which in loadFileTestSignals is the open
            // group's signal list.
            foreach (TestSignal s in listSignal)
            {
                if (s.Equals(signal))
                {
                    return false;
                }
            }
            listSignal.Add(signal);
            return true;
        }
        /// <summary>
        /// Add the specified <see cref="AnalogTestSignal"/> in the List.
        /// </summary>
        /// <param name="analog"><see cref="AnalogTestSignal"/> parameter to add in the List.</param>
        /// <param name="listAnalog">List of <see cref="AnalogTestSignal"/> to add the <see cref="AnalogTestSignal"/>.</param>
        /// <returns>True if the <see cref="AnalogTestSignal"/> has been added, false otherwise.</returns>
        private static bool addAnalogTestSignal(AnalogTestSignal analog, ref List<AnalogTestSignal> listAnalog)
        {
            // Each loaded analog signal is compared with AnalogTestSignal.Equals. The first match
            // refuses the new one.
            foreach (AnalogTestSignal a in listAnalog)
            {
                if (a.Equals(analog))
                {
                    return false;
                }
            }
            listAnalog.Add(analog);
            return true;
        }
        /// <summary>
        /// Add the specified <see cref="DebugSignalsGroup"/> in the List.
        /// </summary>
        /// <param name="group"><see cref="DebugSignalsGroup"/> parameter to add in the List.</param>
        /// <param name="listDebug">List of <see cref="DebugSignalsGroup"/> to add the <see cref="DebugSignalsGroup"/>.</param>
        /// <returns>True if the <see cref="DebugSignalsGroup"/> has been added, false otherwise.</returns>
        private static bool addDebugSignalGroup(DebugSignalsGroup group, ref List<DebugSignalsGroup> listDebug)
        {
            // Each loaded group is compared with DebugSignalsGroup.Equals. The new group is
            // appended only when no match is found.
            foreach (DebugSignalsGroup d in listDebug)
            {
                if (d.Equals(group))
                {
                    return false;
                }
            }
            listDebug.Add(group);
            return true;
        }
        /// <summary>
        /// Write the E2PROM in an XML file.
        /// </summary>
        /// <param name="fileDumpPath">Export output file.</param>
        /// <param name="dump">E2PROM to dump.</param>
        public static void exportFileDump(string fileDumpPath, E2PROM dump)
        {
            // Only ".xml" and ".XML" are accepted. Mixed case such as ".Xml" is refused.
            if (Path.GetExtension(fileDumpPath) != ".xml" && Path.GetExtension(fileDumpPath) != ".XML")
            {
                throw new FileLoaderException("The extension of the file:" + fileDumpPath + " is not correct (.xml file expected)");
            }
            // Rejects a path whose name is only the extension, such as ".xml".
            if (Path.GetFileName(fileDumpPath).Replace(Path.GetExtension(fileDumpPath), "") == "")
            {
                throw new FileLoaderException("The name file:" + fileDumpPath + " is not correct");
            }
            // Both name checks run before the file is opened, so a refused name leaves the disk
            // untouched.
            try
            {
                // This StreamWriter constructor creates the file or overwrites an existing one.
                // The using block disposes the writer even when a write fails.
                using (StreamWriter WriteFile = new StreamWriter(fileDumpPath))
                {
                    // Data regions are written first and the protocol region last, all inside one
                    // E2PROMmapping root that both E2PROM loaders accept.
                    WriteFile.WriteLine("<E2PROMmapping>");
                    foreach(RegionData data in dump.getRegionData()){
                        // Offsets, lengths and bytes are written in uppercase hex with a "0x"
                        // prefix and no zero padding, for example 0x5. The loaders read this back
                        // by dropping the first two characters.
                        WriteFile.WriteLine("<Region regionName=\"" + data.getRegionName() + "\" regionOffset=\"0x" + data.getRegionOffset().ToString("X")
                            + "\" regionLength=\"0x" + data.getRegionLength().ToString("X") + "\" regionAccess=\"" + data.getRegionAccess().ToString()
                            + "\" regionType=\"DATA\">");
                        foreach (byte b in data.getData()) {
                            // Each byte gets its own Data element with an explicit end tag, so the
                            // loader's end-tag checks run on it.
                            WriteFile.WriteLine("<Data dataValue=\"0x"+b.ToString("X")+"\"></Data>");
                        }
                        WriteFile.WriteLine("</Region>");
                    }
                    RegionProtocols p = dump.getRegionProtocol();
                        // When the mapping has no protocol region, none is written. loadFileEEPROM
                        // refuses a file without one.
                        if(p != null)
                        {
                            // The protocol region is written without regionLength, which the
                            // loaders do not require for type PROTOCOL.
                            WriteFile.WriteLine("<Region regionOffset=\"0x" + p.getRegionOffset().ToString("X") + "\" regionAccess=\"RW\" regionType=\"PROTOCOL\">");
                            foreach (Protocol prot in p.getListProtocol())
                            {
                                // Name, index and offset are all written, which satisfies both
                                // loaders. The index is written in hex without padding, for
                                // example 0x2.
                                WriteFile.WriteLine("<Protocol protocolName=\""+ prot.getName() + "\" protocolIndex=\"0x" + prot.getIndex().ToString("X") + "\" protocolOffset=\"0x" + prot.getOffset().ToString("X") + "\">");
                                foreach (Register register in prot.getListRegister())
                                {
                                    // A register holds one value per protocol, so its value is
                                    // looked up for this protocol.
                                    UInt32 v = register.getValue(prot);
                                    // registerName and registerLogicalAddress come from the
                                    // register itself, and registerValue from its value for this
                                    // protocol. loadFileEEPROM looks the register up again by
                                    // address on reload.
                                    WriteFile.WriteLine("<Register registerName=\"" + register.getName() + "\" registerLogicalAddress=\"0x" + register.getAddress().ToString("X") 
                                        + "\" registerValue=\"0x" + v.ToString("X") + "\"></Register>");
                                }
                                WriteFile.WriteLine("</Protocol>");
                            }
                            WriteFile.WriteLine("</Region>");
                        }
                    WriteFile.WriteLine("</E2PROMmapping>");
                    // Close flushes the written text. The dispose at the end of the using block
                    // then has nothing left to do.
                    WriteFile.Close();
                }
            }
            catch (DirectoryNotFoundException)
            {
                // Only a missing folder and a denied access are turned into FileLoaderException
                // here. Any other exception reaches the caller as it is.
                throw new FileLoaderException("The file: " + fileDumpPath + " is not accessible. Directory not found.");
            }
            catch (UnauthorizedAccessException)
            {
                throw new FileLoaderException("The file: " + fileDumpPath + " is not accessible. Unauthorized access attempt.");
            }
            
        }
    }
}
