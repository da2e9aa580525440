/*
 * Publishes constant description, assembly version and file version strings; both version strings
 * read 0.0.0.0.
 */
namespace ARMBoard
{
    public class AssemblyInfo_ID_CSLIB2
    {
        public const string ASSEMBLY_DESCRIPTION = "AB2CSLIB_000_AX.00.00_20150205_0931";
        public const string ASSEMBLY_VERSION = "0.0.0.0";
        public const string ASSEMBLY_FILE_VERSION = "0.0.0.0";
    }
}
