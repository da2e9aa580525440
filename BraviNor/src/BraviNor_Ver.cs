/*
 * Stamps the assembly with product, title and description metadata, and exposes the same product
 * name and version strings as compile-time constants so other code can read them without
 * reflection.
 */
using System.Reflection;

[assembly: AssemblyCompany("Valvivan Industrie")]
[assembly: AssemblyProduct("BraviNor")]
[assembly: AssemblyCopyright("Copyright © NXP Semiconductors 2012-2023")]
[assembly: AssemblyDescription("BraviNor_3.092.12.001546")]
[assembly: AssemblyTitle("BraviNor")]

namespace BraviNor
{
    public class BraviNor_Ver
    {
        public const string PRODUCT_NAME = "BraviNor";
        /// <summary>
        /// The product name, an underscore, then the version string, kept identical to the
        /// AssemblyDescription attribute above.
        /// </summary>
        public const string ASSEMBLY_DESCRIPTION = "BraviNor_3.092.12.001546";
        public const string ASSEMBLY_VERSION = "3.092.12.001546";
        public const string ASSEMBLY_FILE_VERSION = "3.092.12.001546";
    }
}
