/*
 * Contract exposing numeric info, raw info bytes, and string conversion.
 */
namespace ARMBoard {

    using System;

    internal interface IHDInfo {
        UInt32 InfoNum { get; }
        byte[] InfoBuf { get; }
        bool IsString();
        string ToString();
    }
}
