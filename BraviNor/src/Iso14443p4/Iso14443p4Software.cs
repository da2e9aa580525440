using System;
using System.Runtime.InteropServices;
using BraviNor;
using BraviNor.Hal;

namespace BraviNor.Iso14443p4
{
    /// <summary>
    /// ISO14443-4 Contactless Communication Protocol Abstraction PAL.
    /// </summary>
    public class Iso14443p4Software : Generic
    {
        /// <summary>
        /// This structure defines the layout of the member variables of the palI14443p4mC.
        /// </summary>
        /// <remarks>
        /// This structure must stay identical to the C level structure: phpalI14443p4mC_Sw_DataParams_t see file phpalI14443p4mC_Sw.h
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// Written by the native init; the layout must match the native struct byte for byte.
            /// </summary>
            public ushort wId;					/* Layer ID for this component, NEVER MODIFY! */
            public ushort wLastTxLen;			/* The length for the last tx data that was sent. */
            /// <summary>
            /// Set from the HAL passed to Init, so that HAL object must outlive this protocol
            /// layer.
            /// </summary>
            public IntPtr pHalDataParams;		/* Pointer to the HAL layer. */
            public IntPtr phOsal;
            // Internal member variables
            public byte bDisableWtx;			/* Permanently disable WTX handling. */
            public byte bWtx;			/* WTX mode. PROTOCOL or PCD_FALLBACK. */
            public byte bFsdi;			/* FSD Index Byte. */
            public byte bFsci;			/* FSC Index Byte. */
            public byte bDr;			/* DRI Index Byte. DRI indicates the divisor integer for CD TO PICC in the data rate. */
            public byte bDs;			/* DSI Index Byte. DSI indicates the divisor integer for PICC TO CD in the data rate. */
            public byte bUnequalDrDs;	/* Flag indicates the data rate in both directions are equal or not. */
            public byte bFwi;			/* FWI Index Byte. */
            public byte bSfgi;			/* SFGI Index Byte */
            public byte bCidEnable;		/* Flag that determines if CID is used or not. */
            public byte bCid;			/* CID Byte. */
            public byte bNadEnable;		/* Flag that determines if NAD is used or not. */
            public byte bNad;			/* NAD Byte. */
            public byte bStateNow;		/* Used to remember current state of the protocol. */
            public byte bBlockNr;		/* I Block Block Number. */
            public byte bChainingRx;	/* Chaining Flag for reception. */
            public byte bChainingTx;	/* Chaining Flag for transmission. */
            public byte bOpMode;		/* Indicates the combined mode, ISO14443 or EMVCo 3.5. */
            /// <summary>
            /// int is 32 bits here, to match the native field width.
            /// </summary>
            public int dwTimerId;
            /// <summary>
            /// Forwarded to the native init as the WTX callback. It holds whatever DataParams
            /// contained before Init, which is zero on a fresh object.
            /// </summary>
            public IntPtr pWtxTimerCallback;	/* These function pointers are needed as these are a part of the component. */
        };

        /// <summary>
        /// Structure to hold the members of the c level structure "DataParams".
        /// </summary>
        private DataParams_t[] m_DataParamsInt;
        /// <summary>
        /// Modify the DataParams used in the dll library wrapper object.
        /// </summary>
        public DataParams_t DataParams
        {
            set { m_DataParamsInt[0] = value; }
            get { return m_DataParamsInt[0]; }
        }

        /// <summary>
        /// Import the 'phpalI14443p4mC_Sw_Init' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_Sw_Init(
            ref DataParams_t m_pDataParams,
            ushort wSizeOfDataParams,
            IntPtr pHalDataParams,
            IntPtr pWtxCallback);

        /// <summary>
        /// Initialise the Protcol Layer.
        /// </summary>
        /// <param name="pHal">Hardware Abstraction Layer Control Driver.</param>
        public Status_t Init(
            BraviNor.Hal.Generic pHal)
        {
            // The callback argument is read from the struct before the native init overwrites that
            // struct.
            Status_t status = (Status_t)phpalI14443p4mC_Sw_Init(
                ref m_DataParamsInt[0],
                (ushort)Marshal.SizeOf(typeof(DataParams_t)),
                pHal.m_pDataParams,
                m_DataParamsInt[0].pWtxTimerCallback);

            return status;
        }

        /// <summary>
        /// Initialise the Protcol Layer.
        /// </summary>
        /// <param name="wDataParamSize">Sw Data Param Size</param>
        /// <param name="pHal">Hardware Abstraction Layer Control Driver.</param>
        public Status_t Init(
            int wDataParamSize,
            BraviNor.Hal.Generic pHal)
        {
            // Same as the other Init, but the struct size comes from the caller instead of
            // Marshal.SizeOf.
            Status_t status = (Status_t)phpalI14443p4mC_Sw_Init(
                ref m_DataParamsInt[0],
                (ushort)wDataParamSize,
                pHal.m_pDataParams,
                m_DataParamsInt[0].pWtxTimerCallback);

            return status;
        }

        /// <summary>
        /// Construct a new ISO14443-4 Contactless Communication Protocol Abstraction PAL. Object.
        /// </summary>
        public Iso14443p4Software()
        {
            // Construct the member variables and pin them in memory for c# to c interoperability.
            m_DataParamsInt = new DataParams_t[1];
            // Pinned so the address returned by m_pDataParams stays valid for native code.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destroy the ISO14443-4 Contactless Communication Protocol Abstraction PAL. Object.
        /// </summary>
        ~Iso14443p4Software()
        {
            // Freeing releases the pin; native code must not use m_pDataParams after this.
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }
    }
}
