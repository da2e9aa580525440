// Types that the wrappers, Log.Register and Status_t name and that no file held: only what those
// callers use. In each namespace below:
//   Generic - the base class of the component's wrappers, which Log.Register and the layers above
//             take; its subclass pins the parameter block that m_pDataParams points at.
//   Error   - the component's own error codes (0x80 and up), which Status_t.Error picks by the
//             component code; byte-based, like every error enum (Status_t unboxes it as Error_Gen).
//   Config  - the settings of the component's SetConfig / GetConfig.
using System;
using System.Runtime.InteropServices;

namespace BraviNor
{
    /// <summary>
    /// What the Generic classes below share: a subclass pins its parameter block in
    /// m_pDataParamsInt, and m_pDataParams hands its address to the native layer.
    /// </summary>
    public abstract class ComponentBase
    {
        protected GCHandle m_pDataParamsInt;

        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}

namespace BraviNor.CidManager
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.CryptoRng
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.CryptoSym
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.KeyStore
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.palI18000p3m3
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.palI18092mPI
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.alFelica
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.alI18000p3m3
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.alMfc
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.alMfdf
{
    public abstract partial class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.alMfdfEv2
{
    public enum Error : byte { }
}

namespace BraviNor.alP40CmdPriv
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.alP40CmdPub
{
    public abstract class Generic : ComponentBase { }
}

namespace BraviNor.alVca
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.dlOsci
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.dlRdFpga
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.dlThstrm
{
    public abstract class Generic : ComponentBase { }
    public enum Error : byte { }
}

namespace BraviNor.NfcPeerToPeer
{
    public enum Error : byte { }
    public enum Config : int { }
}

namespace BraviNor.MifarePlus
{
    public enum Error : byte { }
}

namespace BraviNor.alT1T
{
    public enum Error : byte { }
}

namespace BraviNor.alTOP
{
    public enum Error : byte { }
}

namespace BraviNor.dlMstAmpOsc
{
    public enum Error : byte { }
}

namespace BraviNor.dlStepper
{
    public enum Error : byte { }
}

namespace BraviNor.Iso14443p4
{
    public enum Config : int { }
}

namespace BraviNor.T4T
{
    public enum Config : int { }
}

namespace BraviNor.PalIso15693
{
    public enum Error : byte { }

    /// <summary>Option of SendEof.</summary>
    public enum OptionsEof : byte { }

    /// <summary>Option of ActivateCard.</summary>
    public enum OptionsActivate : byte { }
}

namespace BraviNor.palEpcUid
{
    /// <summary>Tag type of the EPC / UID commands.</summary>
    public enum LabelType : byte { }

    /// <summary>Number of slots of ActivateCard and BeginRound.</summary>
    public enum NumSlots : byte { }

    /// <summary>Option of CloseSlot.</summary>
    public enum CloseSlotOption : byte { }
}

namespace BraviNor.palFelica
{
    /// <summary>
    /// Number of time slots of ReqC and ActivateCard (the value sent is the count less one).
    /// </summary>
    public enum Slots : byte
    {
        One_Slot = 0x00
    }
}

namespace BraviNor.Bal
{
    /// <summary>
    /// Reader FPGA bus; Status_t names its errors.
    /// </summary>
    public class RdFpga : Generic
    {
        public enum Error : byte { }
    }
}

namespace BraviNor.acDiscLoop
{
    /// <summary>
    /// Type A tags found by the discovery loop (Pack = 1, held inline by DataParams_t).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct phacDiscLoop_TypeA_Tags_t
    {
        public fixed byte aUid[10];
        public byte bUidSize;
        public fixed byte aAtqa[2];
        public byte bSak;
    }

    /// <summary>
    /// FeliCa tags found by the discovery loop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct phacDiscLoop_TypeF_Tags_t
    {
        public fixed byte aIDmPMm[16];
    }

    /// <summary>
    /// Type B tags found by the discovery loop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct phacDiscLoop_TypeB_Tags_t
    {
        public fixed byte aAtqB[13];
        public byte bAtqBLength;
    }

    /// <summary>
    /// Parameters of the target found by the discovery loop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phacDiscLoop_TargetParams
    {
        public IntPtr pRxBuffer;
        public ushort wRxLength;
        public byte bRetryCount;
    }
}

namespace BraviNor.alTOP
{
    /// <summary>
    /// Memory control TLV of a T1T tag (Pack = 1, held inline by phalTop_T1T_t).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T1T_MemCtrlTlv_t
    {
        public ushort wOffset;
        public ushort wByteAddr;
        public byte bSizeInBytes;
    }

    /// <summary>
    /// Lock control TLV of a T1T tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T1T_LockCtrlTlv_t
    {
        public ushort wOffset;
        public ushort wByteAddr;
        public byte bSizeInBits;
        public byte bBytesPerPage;
    }

    /// <summary>
    /// Proprietary TLV of a T1T tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T1T_ProprietaryTlv_t
    {
        public ushort wOffset;
        public ushort wLength;
    }

    /// <summary>
    /// Segment of a T1T tag that the layer has read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_TIT_Segment_t
    {
        public IntPtr pData;
        public byte bAddress;
        public byte bValidity;
    }

    /// <summary>
    /// Memory control TLV of a T2T tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T2T_MemCtrlTlv_t
    {
        public ushort wOffset;
        public ushort wByteAddr;
        public byte bSizeInBytes;
    }

    /// <summary>
    /// Lock control TLV of a T2T tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T2T_LockCtrlTlv_t
    {
        public ushort wOffset;
        public ushort wByteAddr;
        public byte bSizeInBits;
        public byte bBytesLockedPerBit;
    }

    /// <summary>
    /// Sector of a T2T tag that the layer has selected.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct phalTop_T2T_Sector_t
    {
        public byte bAddress;
        public byte bBlockAddress;
        public byte bValidity;
    }
}
