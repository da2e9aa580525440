using System;
using System.Runtime.InteropServices;

using BraviNor.palMifare;
using BraviNor.KeyStore;
using BraviNor.CryptoRng;
using BraviNor.CryptoSym;

namespace BraviNor.MifarePlus
{
    /// <summary>
    /// Active Layer MFP interface for software implementation.
    /// 
    /// </summary>
    public class SoftwareMifarePlus : Generic
    {
        /// <summary>
        /// The DataParams structure that contains every relevant data for this component.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            /// <summary>
            /// Field order, types and Pack = 1 must match the native software structure exactly;
            /// adding, removing or reordering fields changes the size passed to Init and the
            /// offsets native code writes to.
            /// </summary>
            public ushort wId;	                                     /* Component ID. */
            public IntPtr pPalMifareDataParams;
            public IntPtr pKeyStoreDataParams;
            public IntPtr pCryptoDataParamsEnc;
            public IntPtr pCryptoDataParamsMac;
            public IntPtr pCryptoRngDataParams;
            public IntPtr pCryptoDiversifyDataParams;
            unsafe public fixed byte bKeyModifier[6];                /* Key modifier. */
            public ushort wRCtr;                                     /* Read command counter. */
            public ushort wWCtr;                                     /* Write command counter. */
            unsafe public fixed byte bTi[4];                         /* Transaction Identifier. */
            /// <summary>
            /// The read MAC fields carry state between successive reads, so this struct must not be
            /// reset between calls in one session.
            /// </summary>
            public byte bNumUnprocessedReadMacBytes;                 /* Number of bytes in unprocessed read MAC buffer. */
            unsafe public fixed byte bUnprocessedReadMacBuffer[16];  /* Buffer to store unprocessed bytes for Read command MAC calculation. */
            unsafe public fixed byte bIntermediateMac[16];           /* Buffer to store intermediate MAC for Read command MAC calculation. */
            public byte bFirstRead;                                  /* First read flag. */
        }

        /// <summary>
        /// The managed object that internally stores API specific data.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Sw_Init(ref DataParams_t m_pDataParams,
                                   ushort wSizeOfDataParams,
                                   IntPtr pPalMifare,
                                   IntPtr pKeyStore,
                                   IntPtr pCryptoEnc,
                                   IntPtr pCryptoMac,
                                   IntPtr pCryptoRngDataParams,
                                   IntPtr pCryptoDiversifyDataParams);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Sw_Cmd_PrepareProximityCheck(IntPtr pDataParams);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Sw_Cmd_ProximityCheck(IntPtr pDataParams,
                                                 byte bGenerateRndC,
                                                 byte[] pRndC,
                                                 byte bNumSteps,
                                                 byte[] pUsedRndRC);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Sw_Cmd_VerifyProximityCheck(IntPtr pDataParams,
                                                     byte[] pRndRC,
                                                     byte bPps1);

        /// <summary>
        /// Prepares the proximity check.
        /// </summary>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Cmd_PrepareProximityCheck()
        {
            // Prepare is the first of the three-step proximity check, followed by
            // Cmd_ProximityCheck and Cmd_VerifyProximityCheck.
            return (Status_t)phalMfp_Sw_Cmd_PrepareProximityCheck(m_pDataParams);
        }

        /// <summary>
        /// Performs the proximity check.
        /// </summary>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Cmd_ProximityCheck(byte bGenerateRndC,
                                         byte[] pRndC,
                                         byte bNumSteps,
                                         out byte[] pUsedRndRC)
        {
            // The used random numbers come back in a fixed 14-byte buffer; the PPS1 value is
            // supplied later at verification, not here.
            pUsedRndRC = new byte[14];
            return (Status_t)phalMfp_Sw_Cmd_ProximityCheck(m_pDataParams,
                                                         bGenerateRndC,
                                                         pRndC,
                                                         bNumSteps,
                                                         pUsedRndRC
                                                         );
        }

        /// <summary>
        /// Verifies the proximity check.
        /// </summary>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Cmd_VerifyProximityCheck(byte[] pRndRC,
                                               byte bPps1)
        {
            // pRndRC is normally the buffer returned by Cmd_ProximityCheck.
            return (Status_t)phalMfp_Sw_Cmd_VerifyProximityCheck(m_pDataParams,
                                                               pRndRC,
                                                               bPps1
                                                               );
        }

        /// <summary>
        /// Init after construction.
        /// </summary>
        /// <param name="pPalMifare">The PAL layer used by the MFP component.</param>
        /// <param name="pKeyStore">Key store object.</param>
        /// <param name="pCryptoEnc">Crypto object for encryption.</param>
        /// <param name="pCryptoMac">Crypto object for MAC calculation.</param>
        /// <param name="pCryptoRng">The random number generator used by the MFP object.</param>
        /// <param name="pCryptoDiversify">The crypto object to use for key diversification. Set this to NULL for NO diversification.</param>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Init(BraviNor.palMifare.Generic pPalMifare,
                           KeyStore.Generic pKeyStore,
                           CryptoSym.Generic pCryptoEnc,
                           CryptoSym.Generic pCryptoMac,
                           CryptoRng.Generic pCryptoRng,
                           CryptoSym.Generic pCryptoDiversify)
        {
            // Diversification is optional; a null object is passed as a null pointer, while the
            // other crypto, key store and PAL objects are dereferenced and must not be null.
            IntPtr pDivDataParams = IntPtr.Zero;
            if (pCryptoDiversify != null)
                pDivDataParams = pCryptoDiversify.m_pDataParams;


            // The size comes from this managed struct so native code can reject a mismatched
            // layout.
            return (Status_t)phalMfp_Sw_Init(ref m_DataParamsInt[0],
                                           (ushort)Marshal.SizeOf(typeof(SoftwareMifarePlus.DataParams_t)),
                                           pPalMifare.m_pDataParams,
                                           pKeyStore.m_pDataParams,
                                           pCryptoEnc.m_pDataParams,
                                           pCryptoMac.m_pDataParams,
                                           pCryptoRng.m_pDataParams,
                                           pDivDataParams
                                           );
        }

        /// <summary>
        /// Init after construction.
        /// </summary>
        /// <param name="wDataParamSize">Size of the data param structure.</param>
        /// <param name="pPalMifare">The PAL layer used by the MFP component.</param>
        /// <param name="pKeyStore">Key store object.</param>
        /// <param name="pCryptoEnc">Crypto object for encryption.</param>
        /// <param name="pCryptoMac">Crypto object for MAC calculation.</param>
        /// <param name="pCryptoRng">The random number generator used by the MFP object.</param>
        /// <param name="pCryptoDiversify">The crypto object to use for key diversification. Set this to NULL for NO diversification.</param>
        /// <returns>Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.</returns>
        public Status_t Init(Int32 wDataParamSize,
                           BraviNor.palMifare.Generic pPalMifare,
                           KeyStore.Generic pKeyStore,
                           CryptoSym.Generic pCryptoEnc,
                           CryptoSym.Generic pCryptoMac,
                           CryptoRng.Generic pCryptoRng,
                           CryptoSym.Generic pCryptoDiversify)
        {
            // A null diversification object is passed as a null pointer; the other objects must
            // not be null.
            IntPtr pDivDataParams = IntPtr.Zero;
            if (pCryptoDiversify != null)
                pDivDataParams = pCryptoDiversify.m_pDataParams;


            // The caller-supplied size is cast to ushort and passed in place of the real struct
            // size, so it must describe the layout native code expects; values above 65535 wrap.
            return (Status_t)phalMfp_Sw_Init(ref m_DataParamsInt[0],
                                           (ushort)wDataParamSize,
                                           pPalMifare.m_pDataParams,
                                           pKeyStore.m_pDataParams,
                                           pCryptoEnc.m_pDataParams,
                                           pCryptoMac.m_pDataParams,
                                           pCryptoRng.m_pDataParams,
                                           pDivDataParams
                                           );
        }

        /// <summary>
        /// Constructor of the SoftwareMifarePlus class.
        /// The structure that contains every relevant data for this component is alloced.
        /// </summary>
        public SoftwareMifarePlus()
        {
            // One-element array so the struct can be pinned and its address passed to native code
            // for every command.
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Destructor of the SoftwareMifarePlus class.
        /// The structure that contains every relevant data for this component is freed.
        /// </summary>
        ~SoftwareMifarePlus()
        {
            // Freeing only an allocated handle keeps the finaliser from throwing.
            if (m_pDataParamsInt.IsAllocated)
            {
                m_pDataParamsInt.Free();
            }
        }

        /// <summary>
        /// Getter and setter method for the DataParams structure.
        /// </summary>
        public DataParams_t DataParams
        {
            get
            {
                return m_DataParamsInt[0];
            }
            // The setter copies the whole struct into the pinned element, overwriting any state
            // native code has stored there.
            set
            {
                m_DataParamsInt[0] = value;
            }
        }
    }    
}
