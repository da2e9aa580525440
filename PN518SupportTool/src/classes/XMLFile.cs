using System;

#pragma warning disable 87, 1591
namespace PN518SupportTool.classes {
    /// <summary>
    /// XMLFile static class for parsing the configuration XML file
    /// </summary>
    internal static class XMLFile {
        // E2PROM mapping attributes
        /// <summary>XML file e2PROMlistxml root node name</summary>
        public const string E2_LIST_ROOT = "E2PROMmapping";

        // Register list attributes
        /// <summary>XML file Registerlistxml root node name</summary>
        public const string REGISTER_LIST_ROOT = "RegisterList";

        // Test Signal attributes
        /// <summary>XML file testsignallistxml root node name</summary>
        public const string TESTSIGNAL_LIST_ROOT = "Testsignals";

        // XML file "E2PROM mapping" attributes and values

        /// <summary>XML file E2PROM memory region node name</summary>
        public const string E2_REGION = "Region";

        /// <summary>XML file E2PROM memory region name attribute</summary>
        public const string E2_REGION_NAME = "regionName";

        /// <summary>XML file E2PROM memory region start address attribute</summary>
        public const string E2_REGION_OFFSET = "regionOffset";

        /// <summary>XML file E2PROM memory region length attribute</summary>
        public const string E2_REGION_LENGTH = "regionLength";

        /// <summary>XML file E2PROM memory region right of access attribute</summary>
        public const string E2_REGION_ACCESS = "regionAccess";

        /// <summary>XML file E2PROM memory region type attribute</summary>
        public const string E2_REGION_TYPE = "regionType";


        /// <summary>Value for "Read only" access</summary>
        public const string E2_REGION_ACCESS_RO = "RO";

        /// <summary>Value for "Read Write" access</summary>
        public const string E2_REGION_ACCESS_RW = "RW";

        /// <summary>Value for "Non accessible region" access</summary>
        public const string E2_REGION_ACCESS_NOTACCESSIBLE = "NOT_ACCESSIBLE";


        /// <summary>Value for region type "DATA"</summary>
        public const string E2_REGION_TYPEDATA = "DATA";

        /// <summary>Value for region type "PROTOCOL"</summary>
        public const string E2_REGION_TYPEPROTOCOL = "PROTOCOL";


        /// <summary>XML file initialization data node name</summary>
        public const string E2_DATA = "Data";

        /// <summary>XML file initialization data hexadecimal value attribute</summary>
        public const string E2_DATAVALUE = "dataValue";


        // XML file "RegisterList" attributes and values


        /// <summary>XML file register node name</summary>
        public const string REGISTER = "Register";

        /// <summary>XML file register name attribute</summary>
        public const string REGISTER_NAME = "registerName";

        /// <summary>XML file register description attribute</summary>
        public const string REGISTER_DESCRIPTION = "registerDescription";

        /// <summary>XML file register logical address attribute</summary>
        public const string REGISTER_ADDRESS = "registerLogicalAddress";

        /// <summary>XML file register reset value attribute</summary>
        public const string REGISTER_VALUE = "registerValue";


        /// <summary>XML file bit field node name</summary>
        public const string BIT = "bit";

        /// <summary>
        /// XML file bit field position range delemiter. 
        /// 5-7 means bits 5, 6 and 7
        /// </summary>
        public const string BIT_RANGE_DELEMITER = "-";

        /// <summary>XML file bit number in the register attribute</summary>
        public const string BIT_POSITION = "position";

        /// <summary>XML file bit name attribute</summary>
        public const string BIT_NAME = "name";

        /// <summary>XML file bit description attribute</summary>
        public const string BIT_DESCRIPTION = "description";

        /// <summary>XML file bit access rights attribute</summary>
        public const string ACCES_RIGHT = "accessRight";

        /// <summary>
        /// accessRight = bit read and write
        /// </summary>
        public const string BIT_ACCESS_RW = "RW";

        /// <summary>
        /// acessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_R = "R-";


        /// <summary>
        /// accessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_Rbis = "R";

        /// <summary>
        /// acessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_RO = "RO";

        /// <summary>
        /// accessRight value "-X"
        /// </summary>
        public const string BIT_ACCESS_X = "-X";

        /// <summary>
        /// accessRight = bit write
        /// </summary>
        public const string BIT_ACCESS_W = "-W";

        /// <summary>
        /// accessRight = bit write
        /// </summary>
        public const string BIT_ACCESS_Wbis = "W-";

        /// <summary>
        /// accessRight = bit read and write
        /// </summary>
        public const string BIT_ACCESS_rw = "rw";

        /// <summary>
        /// acessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_r = "r-";

        /// <summary>
        /// accessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_rbis = "r";

        /// <summary>
        /// acessRight = bit read only
        /// </summary>
        public const string BIT_ACCESS_ro = "ro";

        /// <summary>
        /// accessRight value "-x"
        /// </summary>
        public const string BIT_ACCESS_x = "-x";

        /// <summary>
        /// accessRight = bit write
        /// </summary>
        public const string BIT_ACCESS_w = "-w";

        /// <summary>
        /// accessRight = bit write
        /// </summary>
        public const string BIT_ACCESS_wbis = "w-";



        /// <summary>XML file possible intended value for the bit node name</summary>
        public const string OPTION = "Option";

        /// <summary>XML file possible intended value for a bit value attribute</summary>
        public const string OPTION_VALUE = "valueOption";

        /// <summary>XML file possible intended value for a bit description attribute</summary>
        public const string OPTION_DESCRIPTION = "descriptionOption";


        /// <summary>XML file node for "Protocol" dependend register list</summary>
        public const string PROTOCOL = "Protocol";

        /// <summary>XML file protocol name attribute</summary>
        public const string PROTOCOL_NAME = "protocolName";

        /// <summary>XML file protocol index attribute</summary>
        public const string PROTOCOL_INDEX = "protocolIndex";

        /// <summary>XML file protocol register set offset</summary>
        public const string PROTOCOL_OFFSET = "protocolOffset";


        // XML file "Test Signals" attributes and values


        /// <summary>XML file Testsignal group node name</summary>
        public const string TESTSIGNALGROUP = "Debugsignalgroup";

        /// <summary>XML file Testsignal group name attribute</summary>
        public const string TESTSIGNALGROUP_NAME = "nameDebugSignalGroup";

        /// <summary>XML file Testsignal group index attribute</summary>
        public const string TESTSIGNALGROUP_GROUP = "groupDebugSignal";


        /// <summary>XML file Testsignal node name</summary>
        public const string TESTSIGNAL = "signal";

        /// <summary>XML file Testsignal name attribute</summary>
        public const string TESTSIGNAL_NAME = "nameSignal";

        /// <summary>XML file Testsignal and index attribute</summary>
        public const string TESTSIGNAL_LOWNIBBLE = "lownibble";


        /// <summary>XML file AnalogDebug node name</summary>
        public const string ANALOGDEBUG = "Analogdebug";

        /// <summary>XML file AnalogDebug parameter name</summary>
        public const string ANALOGDEBUG_PARAMETER = "parameter";

        /// <summary>XML file AnalogDebug function name</summary>
        public const string ANALOGDEBUG_FUNCTION = "function";


        /// <summary>XML file OutputPin node name</summary>
        public const string OUTPUTPIN = "Outputpin";

        /// <summary>XML file Outputpin Testsignal node name</summary>
        public const string OUTPUTPIN_FUNCTION = "debugFunction";

        /// <summary>XML file Outputpin Index node name</summary>
        public const string OUTPUTPIN_HIGHNIBBLE = "highnibble";

        /// <summary>XML file Outputpin Type node name</summary>
        public const string OUTPUTPIN_TYPE = "pinOutputType";

        // valeurs
        /// <summary>XML file Outputpin type analog value</summary>
        public const string OUTPUTPIN_TYPE_ANALOG = "ANALOG";

        /// <summary>XML file Outputpin type digital value</summary>
        public const string OUTPUTPIN_TYPE_DIGITAL = "DIGITAL";

        /// <summary>XML file Outputpin type both value</summary>
        public const string OUTPUTPIN_TYPE_BOTH = "BOTH";
    }
}
