/*
 * Wraps the native FeliCa protocol functions for managed callers. Generic forwards each call with
 * m_pDataParams, the address of a pinned data-params array. The subclasses Sw and DUT allocate
 * that array in their constructors and fill it through Init, which links it to a HAL's data
 * params. Results come back in two ways. Some native functions return a pointer and a length,
 * which are copied into a new managed array. Others write into a fixed managed buffer that is then
 * trimmed to the reported length. Integer arguments are narrowed to the 16-bit or 8-bit types the
 * native functions take.
 */
namespace BraviNor.palFelica
{
    using System;
    using System.Runtime.InteropServices;

    public abstract class Generic
    {
        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_ReqC(
            IntPtr pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 2)]byte[] pSystemCode,
            byte bTimeSlot,
            ref IntPtr ppRxBuffer,
            ref UInt16 wLen);

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_ActivateCard(
          IntPtr pDataParams,
          [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)]byte[] pIDmPMm,
          byte bIDmPMmLen,
          [MarshalAs(UnmanagedType.LPArray, SizeConst = 2)]byte[] pSystemCode,
          byte bTimeSlot,
          [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] pRxBuffer,
          ref byte pRxLength,
          ref byte pMoreCardsAvailable);

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_Exchange(
          IntPtr pDataParams,
          UInt16 wOption,
          UInt16 wN,
          [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] pTxBuffer,
          UInt16 wTxLength,
          ref IntPtr ppRxBuffer,
          ref UInt16 pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_GetSerialNo(
            IntPtr pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] pIDmPMmOut,
            ref byte pLenIDmPMmOut
            );
        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_GetFrameInfo(
            IntPtr pDataParams,
            byte bFrameNum,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] pResponseBuffer,
            ref UInt16 pwStatus,
            ref IntPtr pID,
            ref byte pLen);

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_SetSerialNo(
            IntPtr pDataParams,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)]byte[] pIDmPMm
            );

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_SetConfig(
            IntPtr pDataParams,
            UInt16 wConfig,
            UInt16 wValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern UInt16 phpalFelica_GetConfig(
            IntPtr pDataParams,
            UInt16 wConfig,
            ref UInt16 wValue);


        /// <summary>
        /// The output depends only on wLen, not on the status. Reported bytes are copied out even
        /// when the call failed, and a zero length yields null. Both branches replace the 16-byte
        /// array assigned first.
        /// </summary>
        public Status_t ReqC(byte[] pSystemCode, palFelica.Slots bNumTimeSlots, out byte[] pRxBuffer)
        {
            Status_t status;
            UInt16 wLen = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;

            pRxBuffer = new byte[16];

            // The native side returns a pointer to its own buffer in ppRxBuffer. Marshal.Copy
            // moves wLen bytes into a managed array, so the result no longer depends on that
            // memory after the call.
            status = phpalFelica_ReqC(m_pDataParams, pSystemCode, (byte)bNumTimeSlots, ref ppRxBuffer, ref wLen);

            if (wLen > 0)
            {
                pRxBuffer = new byte[wLen];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wLen);
            }
            else
            {
                pRxBuffer = null;
            }

            return status;
        }

        public Status_t ActivateCard(
          byte[] pIDmPMm,
          byte[] pSystemCode,
          palFelica.Slots bNumTimeSlots,
          out byte[] pRxBuffer,
          out byte pMoreCardsAvailable)
        {
            Status_t status;
            byte rxLength = 0;

            pRxBuffer = new byte[16];
            pMoreCardsAvailable = 0;

            // A null pIDmPMm is sent with length 0. Otherwise its actual length goes through, cast
            // to a byte.
            status = phpalFelica_ActivateCard(
                m_pDataParams,
                pIDmPMm,
                (byte)((pIDmPMm != null) ? pIDmPMm.Length : 0),
                pSystemCode,
                (byte)bNumTimeSlots,
                pRxBuffer,
                ref rxLength,
                ref pMoreCardsAvailable);

            // Trims the 16-byte buffer to the length the native call reported. A length of 0 gives
            // an empty array, not null as in ReqC and Exchange.
            Array.Resize(ref pRxBuffer, rxLength);

            return status;
        }

        public Status_t Exchange(
          int wOption,
          int wN,
          byte[] pTxBuffer,
          out byte[] pRxBuffer)
        {
            Status_t status;
            UInt16 wRxLength = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;

            // pTxBuffer.Length is read while building the arguments, so a null pTxBuffer throws
            // here before the native function runs. wOption and wN keep only their low 16 bits.
            status = phpalFelica_Exchange(
                m_pDataParams,
                (UInt16)wOption,
                (UInt16)wN,
                pTxBuffer,
                (UInt16)pTxBuffer.Length,
                ref ppRxBuffer,
                ref wRxLength);

            // As in ReqC, only the returned length decides the copy, and zero received bytes gives
            // null.
            if (wRxLength > 0)
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
            }
            else
            {
                pRxBuffer = null;
            }

            return status;
        }

        public Status_t GetSerialNumber(out byte[] pIDmPMm)
        {
            Status_t status;
            byte length = 0;
            // Room for 16 bytes, the combined size of the 8-byte pIDm and pPMm buffers in
            // Sw.DataParams_t. The array is then cut to the reported length; for example, a
            // reported length of 8 leaves 8 bytes.
            pIDmPMm = new byte[16];

            status = phpalFelica_GetSerialNo(m_pDataParams, pIDmPMm, ref length);

            Array.Resize(ref pIDmPMm, length);

            return status;
        }

        public Status_t GetFrameInfo(
            byte bFrameNum,
            byte[] pResponseBuffer,
            out int pwStatus,
            out byte[] pID,
            out byte pLen)
        {
            Status_t status;
            UInt16 wStatus = 0;
            IntPtr ppID = IntPtr.Zero;
            byte Len = 0;

            // pResponseBuffer is the caller's own array and passes straight through. The frame
            // status and ID length come back by reference and are widened into the out parameters.
            status = phpalFelica_GetFrameInfo(
                m_pDataParams,
                bFrameNum,
                pResponseBuffer,
                ref wStatus,
                ref ppID,
                ref Len);

            pwStatus = wStatus;
            pLen = Len;

            // The ID bytes sit behind a native pointer, so they are copied out only when pLen is
            // non-zero. A zero length gives null.
            if (pLen > 0)
            {
                pID = new byte[pLen];
                Marshal.Copy(ppID, pID, 0, pLen);
            }
            else
            {
                pID = null;
            }

            return status;
        }

        public Status_t SetConfig(
            int wConfig,
            int wValue)
        {
            Status_t status;

            // Both values are cast to UInt16, so only their low 16 bits reach the native function.
            status = phpalFelica_SetConfig(
                m_pDataParams,
                (UInt16)wConfig,
                (UInt16)wValue);

            return status;
        }

        public Status_t SetSerialNo(byte[] pIDmPMm)
        {
            Status_t status;

            // Only the array is sent; its length is not passed with it.
            status = phpalFelica_SetSerialNo(
                m_pDataParams,
                pIDmPMm);

            return status;
        }

        public Status_t GetConfig(
            int wConfig,
            out int pValue)
        {
            Status_t status;
            UInt16 Value = 0;

            // The value comes back as a UInt16 and is widened to int, so pValue stays between 0
            // and 65535, and is 0 if the native call leaves it untouched.
            status = phpalFelica_GetConfig(
                m_pDataParams,
                (UInt16)wConfig,
                ref Value);

            pValue = Value;

            return status;
        }

        /// <summary>
        /// AddrOfPinnedObject throws InvalidOperationException when the handle is not allocated, so
        /// a subclass constructor must have pinned the data-params array before any call.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }

        /// <summary>
        /// The Sw and DUT constructors set this to a pinned handle on their one-element
        /// DataParams_t arrays, and their finalizers free it.
        /// </summary>
        protected GCHandle m_pDataParamsInt;
    }

    public class Sw : Generic
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phpalFelica_Sw_Init(ref DataParams_t m_pDataParams, UInt16 wSizeOfDataParams, IntPtr pHalDataParams);

        /// <summary>
        /// Reports the packed size of Sw.DataParams_t and links this layer to the HAL's data
        /// params. The next overload lets the caller supply the size instead.
        /// </summary>
        public Status_t Init(Hal.Generic pHal)
        {
            return phpalFelica_Sw_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
        }

        public Status_t Init(Int32 wDataParamSize, Hal.Generic pHal)
        {
            return phpalFelica_Sw_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize, pHal.m_pDataParams);
        }

        /// <summary>
        /// Pack = 1 with Sequential layout gives the byte layout the native library reads through
        /// m_pDataParams. The fixed buffers hold 8, 8 and 2 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public unsafe struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pHalDataParams;
            public fixed byte pIDm[8];
            public fixed byte pPMm[8];
            public fixed byte pRd[2];
            public byte bIDmPMmValid;
            public byte bLength;
            public byte bRequestCode;
            public byte bTotalFrames;
        }

        public Sw()
        {
            // Pinning a one-element array makes m_pDataParams and ref m_DataParamsInt[0] name the
            // same fixed memory on every call.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~Sw()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        /// <summary>
        /// The getter returns a copy of the struct. Only assigning through the setter writes back
        /// into the pinned array the native code uses.
        /// </summary>
        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }

        private DataParams_t[] m_DataParamsInt;
    }

    public class DUT : Generic
    {
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phpalFelica_DUT_Init(ref DataParams_t m_pDataParams, UInt16 wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.Generic pHal)
        {
            // Same flow as Sw.Init, but DUT.DataParams_t holds only the id and the HAL pointer, so
            // the reported size is smaller.
            return phpalFelica_DUT_Init(ref m_DataParamsInt[0], (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
        }

        public Status_t Init(Int32 wDataParamSize, Hal.Generic pHal)
        {
            return phpalFelica_DUT_Init(ref m_DataParamsInt[0], (UInt16)wDataParamSize, pHal.m_pDataParams);
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pHalDataParams;
        }


        public DUT()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// After the handle is freed, m_pDataParams can no longer produce an address for native
        /// calls.
        /// </summary>
        ~DUT()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }

        private DataParams_t[]  m_DataParamsInt;
    }
}
