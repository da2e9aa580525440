using System;
using System.Runtime.InteropServices;

namespace DownloadLibNet
{
    public enum TestOsVer : int
    {
        PLATFORM_WINDOWS = 0, //No test mode: the library runs on the Windows host as is
        MRA1 = 1,       //Test MRA1 mode
        MRA1_1 = 2,     //Test MRA1.1 mode
        MRA2 = 3        //Test MRA2 mode
    }
    public enum Padding_RSA : int
    {
        PHDL_RSA_NO_PADDING = 0,    //No padding
        PHDL_RSA_PKCS1_PADDING = 1  //PKCS#1 buffer type 1
    }
    /// <summary>
    /// These int values cross into native code, so each number must stay fixed.
    /// </summary>
    public enum Section : int
    {
        USER_DATA	= 0 ,
        TRIM_DATA	= 1 ,
        PROTECTED_DATA	= 2 ,
        PATCH_CODE	= 3 ,
        FUNCTION_CODE	= 4 ,
        PATCH_TABLE	= 5 ,
        FUNCTION_TABLE	= 6 ,
    };
    /// <summary>
    /// Field order and widths must match the native side: two bytes then four 16-bit words, 10
    /// bytes in all with no padding, as each word starts on an even offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Version
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte bHwVersion;
        [MarshalAs(UnmanagedType.U1)]
        public byte bRomCodeVersion;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wProtectedDataVersion;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wTrimDataVersion;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wUserDataVersion;
        [MarshalAs(UnmanagedType.U2)]
        public ushort wFwVersion;
    };
}
