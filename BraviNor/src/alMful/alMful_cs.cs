/*
 * Wraps native application-layer commands for Ultralight-family tags. The abstract Generic class
 * forwards each command to the native library with the address of a pinned parameter block. The Sw
 * and SamAV2 subclasses each pin a one-element array of their own DataParams_t and differ only in
 * the layers passed to their Init. Commands that return fixed-size data allocate a buffer of that
 * size before the call. On failure they either shrink it to an empty array or, for FastRead and
 * ReadSign, return null.
 */
using System;
using System.Runtime.InteropServices;
using BraviNor.palMifare; 
using BraviNor.CryptoRng; 
using BraviNor.CryptoSym; 
using BraviNor.KeyStore; 

namespace BraviNor.alMful
{
    /// <summary>
    /// Base for the Ultralight wrappers; every command passes m_pDataParams first, so a subclass
    /// must have pinned its parameter block before any call.
    /// </summary>
    public abstract class Generic
    {
        /** The length of a read block */
        public const byte READ_BLOCK_LENGTH = 16;
        /** The length of a write block */
        public const byte WRITE_BLOCK_LENGTH = 4;
        /** The length of a compatibility write block */
        public const byte COMPWRITE_BLOCK_LENGTH = 16;
        /** The length of a counter value */
        public const byte COUNTER_VALUE_LENGTH = 3;
        /** Password acknowledge length */
        public const byte PACK_LENGTH = 2;
        /** The length of version information */
        public const byte VERSION_LENGTH = 8;
        /** The length of the signature within Ultralight EV1 */
        public const byte SIG_LENGTH = 32;
        /** The length of a block in the key store. */
        public const byte DES_BLOCK_SIZE = 8;
        /** The length of a key in the key store. */
        public const byte DES_KEY_LENGTH = 16;
        /// <summary>
        /// Allocated by the Sw or SamAV2 constructor; it is read through m_pDataParams.
        /// </summary>
        protected GCHandle m_pDataParamsInt;


        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_UlcAuthenticate
        (IntPtr pDataParams,
         UInt16 wKeyNumber,
         UInt16 wKeyVersion);
        /// <summary>
        /// The int arguments are cast to UInt16, so in an unchecked context only the low 16 bits
        /// reach the native side; for example 65536 becomes 0.
        /// </summary>
        public Status_t UlcAuthenticate(int wKeyNumber, int wKeyVersion)
        {
            return (Status_t)phalMful_UlcAuthenticate(m_pDataParams, (UInt16)wKeyNumber, (UInt16)wKeyVersion);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_Read
        (IntPtr pDataParams,
         byte bAddress,
         byte[] pData);
        /// <summary>
        /// Allocates READ_BLOCK_LENGTH (16) bytes for the native side to fill; if the status is not
        /// SUCCESS the array is replaced with an empty one, so Length 0 signals failure.
        /// </summary>
        public Status_t Read(byte bAddress, out byte[] pData)
        {
            pData = new byte[16];
            Status_t status = (Status_t)phalMful_Read(m_pDataParams, bAddress, pData);
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                pData = new byte[0];
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_Write
        (IntPtr pDataParams,
         byte bAddress,
         byte[] pData);
        /// <summary>
        /// pData is passed as is, with no length check against WRITE_BLOCK_LENGTH (4).
        /// </summary>
        public Status_t Write(byte bAddress, byte[] pData)
        {
            return (Status_t)phalMful_Write(m_pDataParams, bAddress, pData);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_CompatibilityWrite
        (IntPtr pDataParams,
         byte bAddress,
         byte[] pData);
        /// <summary>
        /// pData is passed as is, with no length check against COMPWRITE_BLOCK_LENGTH (16).
        /// </summary>
        public Status_t CompatiblityWrite(byte bAddress, byte[] pData)
        {
            return (Status_t)phalMful_CompatibilityWrite(m_pDataParams, bAddress, pData);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_IncrCnt
        (IntPtr pDataParams,
         byte bCntNum,
         byte[] pCnt);
        /// <summary>
        /// Passes the caller's counter bytes straight through, with no length check against
        /// COUNTER_VALUE_LENGTH (3).
        /// </summary>
        public Status_t IncrCnt(byte bCntNum, byte[] pCnt)
        {
            return (Status_t)phalMful_IncrCnt(m_pDataParams, bCntNum, pCnt);
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_ReadCnt
        (IntPtr pDataParams,
         byte bCntNum,
         byte[] pCntValue);
        /// <summary>
        /// Allocates COUNTER_VALUE_LENGTH (3) bytes for the counter value and returns an empty
        /// array on any non-success status.
        /// </summary>
        public Status_t ReadCnt(byte bCntNum, out byte[] pCntValue)
        {
            pCntValue = new byte[3];
            Status_t status = (Status_t)phalMful_ReadCnt(m_pDataParams, bCntNum, pCntValue);
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                pCntValue = new byte[0];
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_PwdAuth
        (IntPtr pDataParams,
         byte[] pPwd,
         byte[] pPack);
        /// <summary>
        /// The response buffer is PACK_LENGTH (2) bytes. pPwd is passed without a length check, and
        /// the response becomes empty on failure.
        /// </summary>
        public Status_t PwdAuth(byte[] pPwd, out byte[] pPack)
        {
            pPack = new byte[2];
            Status_t status = (Status_t)phalMful_PwdAuth(m_pDataParams, pPwd, pPack);
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                pPack = new byte[0];
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_GetVersion
        (IntPtr pDataParams,
         byte[] pPwd);
        /// <summary>
        /// Fills VERSION_LENGTH (8) bytes, replaced with an empty array when the status is not
        /// SUCCESS.
        /// </summary>
        public Status_t GetVersion(out byte[] pVersion)
        {
            pVersion = new byte[8];
            Status_t status = (Status_t)phalMful_GetVersion(m_pDataParams, pVersion);
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                pVersion = new byte[0];
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_FastRead
        (IntPtr pDataParams,
         byte bStartAddr,
         byte bEndAddr,
         ref IntPtr pData,
         ref ushort wNumBytes);
        /// <summary>
        /// The native side returns a pointer to its own buffer along with a byte count, not a
        /// filled managed array.
        /// </summary>
        public Status_t FastRead(byte bStartAddr, byte bEndAddr, out byte[] pData)
        {
            UInt16 wNumBytes = 0;
            IntPtr pTemp = IntPtr.Zero;
            // The returned bytes are copied into a new managed array of exactly wNumBytes. The
            // copy depends only on the count, not on the status, so partial data can come back
            // together with an error status.
            Status_t status = (Status_t)phalMful_FastRead(m_pDataParams, bStartAddr, bEndAddr, ref pTemp, ref wNumBytes);
            // If the count is zero, pData is null here rather than empty, unlike Read and the
            // other fixed-length commands; for example a count of 8 gives an 8-byte array.
            if (wNumBytes != 0)
            {
                pData = new byte[wNumBytes];
                Marshal.Copy(pTemp, pData, 0, wNumBytes);
            }
            else
            {
                pData = null;
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_ReadSign
        (IntPtr pDataParams,
         byte bAddr,
         ref IntPtr pSignature);
        /// <summary>
        /// The native side returns only a pointer; the length is fixed at SIG_LENGTH (32).
        /// </summary>
        public Status_t ReadSign(byte bAddr, out byte[] pSignature)
        {
            IntPtr pTemp = IntPtr.Zero;
            Status_t status = (Status_t)phalMful_ReadSign(m_pDataParams, bAddr, ref pTemp);
            if (status.Equals(Error_Gen.SUCCESS))
            {
                // Copies 32 bytes only on SUCCESS; on any other status pSignature is null, not
                // empty.
                pSignature = new byte[32];
                Marshal.Copy(pTemp, pSignature, 0, 32);
            }
            else
            {
                pSignature = null;
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_ChkTearingEvent
        (IntPtr pDataParams,
         byte bCntNum,
         byte[] pValidFlag);
        /// <summary>
        /// The flag is a single byte, replaced with an empty array on failure.
        /// </summary>
        public Status_t ChkTearingEvent(byte bCntNum, out byte[] pValidFlag)
        {
            pValidFlag = new byte[1];
            Status_t status = (Status_t)phalMful_ChkTearingEvent(m_pDataParams, bCntNum, pValidFlag);
            if (!status.Equals(Error_Gen.SUCCESS))
            {
                pValidFlag = new byte[0];
            }
            return status;
        }

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_SectorSelect(IntPtr pDataParams, byte bSecNo);
        /// <summary>
        /// Forwards the sector number unchanged; no range check is done here.
        /// </summary>
        public Status_t SectorSelect(byte bSecNo)
        {
            return (Status_t)phalMful_SectorSelect(m_pDataParams, bSecNo);
        }

        /// <summary>
        /// Computed from the pinned handle on each access; it throws InvalidOperationException if
        /// the handle is not allocated.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject();}
        }

        protected Generic() { }
    }
    /// <summary>
    /// Parameter block for the software variant, which links the MIFARE PAL, key store, symmetric
    /// crypto and RNG layers.
    /// </summary>
    public class Sw : Generic
    {
        /// <summary>
        /// Pack = 1 sequential layout that must match the native structure field by field; the size
        /// reported by Init includes the four IntPtr fields, so it changes with process bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pPalMifareDataParams;
            public IntPtr pKeyStoreDataParams;
            public IntPtr pCryptoDataParams;
            public IntPtr pCryptoRngDataParams;
        };
        /// <summary>
        /// A one-element array so that it can be pinned and element 0 given a fixed address.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_Sw_Init
        (ref DataParams_t m_pDataParams,
         UInt16 wSizeOfDataParams,
         IntPtr pPalMifareDataParams,
         IntPtr pKeyStoreDataParams,
         IntPtr pCryptoDataParams,
         IntPtr pCryptoRngDataParams);
        /// <summary>
        /// Reads m_pDataParams from each of the four layer wrappers, so each must be non-null and
        /// already pinned; the reported size comes from Marshal.SizeOf.
        /// </summary>
        public Status_t Init(BraviNor.palMifare.Generic pPalMifare,
                             KeyStore.Generic pKeyStore,
                             CryptoSym.Generic pCrypto,
                             CryptoRng.Generic pCryptoRng)
        {
            return (Status_t)phalMful_Sw_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), 
                pPalMifare.m_pDataParams, pKeyStore.m_pDataParams, pCrypto.m_pDataParams, pCryptoRng.m_pDataParams);
        }
        /// <summary>
        /// Same as the other overload, but the caller chooses the size passed to the native side.
        /// </summary>
        public Status_t Init(UInt16 wDataParamSize, 
                             BraviNor.palMifare.Generic pPalMifare,
                             KeyStore.Generic pKeyStore,
                             CryptoSym.Generic pCrypto,
                             CryptoRng.Generic pCryptoRng)
        {
            return (Status_t)phalMful_Sw_Init(ref m_DataParamsInt[0], wDataParamSize, 
                pPalMifare.m_pDataParams, pKeyStore.m_pDataParams, pCrypto.m_pDataParams, pCryptoRng.m_pDataParams);
        }

        /// <summary>
        /// Pins the array for the object's lifetime so that the address stored by the native side
        /// stays valid.
        /// </summary>
        public Sw()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }
        /// <summary>
        /// Frees the pin only if it was allocated; native pointers to the block are no longer
        /// pinned after this.
        /// </summary>
        ~Sw()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
        /// <summary>
        /// The getter returns a struct copy; only assigning a whole struct through the setter
        /// changes the pinned memory.
        /// </summary>
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }
    /// <summary>
    /// SAM-backed variant; it links a SAM HAL and the MIFARE PAL instead of a key store and crypto
    /// layers.
    /// </summary>
    public class SamAV2 : Generic
    {
        /// <summary>
        /// Also Pack = 1 and sequential, and must match the native structure for this variant.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pHalSamDataParams;
            public IntPtr pPalMifareDataParams;
        };
        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalMful_SamAV2_Init
        (ref DataParams_t m_pDataParams,
         UInt16 wSizeOfDataParams,
         IntPtr pHalSamDataParams,
         IntPtr pPalMifareDataParams);
        /// <summary>
        /// Only a Marshal.SizeOf overload exists here; both wrappers must be non-null, and pHal is
        /// typed as HalSamAV2 rather than the generic HAL.
        /// </summary>
        public Status_t Init(BraviNor.Hal.HalSamAV2 pHal, BraviNor.palMifare.Generic pPalMifare)
        {
            return (Status_t)phalMful_SamAV2_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), 
                pHal.m_pDataParams, pPalMifare.m_pDataParams);
        }

        public SamAV2()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }
        ~SamAV2()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
    }
}
