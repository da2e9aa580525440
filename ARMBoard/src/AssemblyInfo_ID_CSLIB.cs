/*
 * Publishes compile-time constant strings for an assembly description and its assembly and file
 * versions.
 */
namespace ARMBoard
{
    public class AssemblyInfo_ID_CSLIB
    {
        public const string ASSEMBLY_DESCRIPTION = "AB1CSLIB_000_AP.04.01_20150205_0931";
        public const string ASSEMBLY_VERSION = "4.1.0.0";
        public const string ASSEMBLY_FILE_VERSION = "4.1.0.0";
    }
}
