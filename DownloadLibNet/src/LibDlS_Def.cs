using System;

namespace DownloadLibNet
{
    public class LibDlS_Def
    {
        /// <summary>
        /// As a const, this value is compiled into every referencing assembly.
        /// </summary>
        public const UInt32 BUFLEN = 262144; // 256*1024 == 262144
    }

}
