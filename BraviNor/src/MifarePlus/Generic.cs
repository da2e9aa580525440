using System;

using BraviNor.Hal;
using BraviNor.palMifare;
using BraviNor.KeyStore;
using BraviNor.CryptoRng;
using BraviNor.CryptoSym;
using System.Runtime.InteropServices;

namespace BraviNor.MifarePlus
{
    /// <summary>    
    /// This is the abstract base class of the Active Layer MFP component.
    /// 
    /// MFP uses no own PAL layer, it's based on the MIFARE PAL.
    /// Supported implementations:
    /// - Software
    /// - MFC &lt;-&gt; SAM AV2 communication
    /// - MFC &lt;-&gt; SAM AV2/X communication 
    /// 
    /// This active layer provides a secure implementation of the MFP protocol.
    ///        
    /// </summary>
    public abstract class Generic
    {

        /// <summary>
        /// The managed object that internally stores API specific data.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_WritePerso(IntPtr pDataParams,
                                       byte bLayer4Comm,
                                       ushort wBlockNr,
                                       byte[] pValue);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_CommitPerso(IntPtr pDataParams, byte bLayer4Comm);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_AuthenticateSL0(IntPtr pDataParams,
                                            byte bLayer4Comm,
                                            byte bFirstAuth,
                                            ushort wBlockNr,
                                            ushort wKeyNumber,
                                            ushort wKeyVersion,
                                            byte bLenDivInput,
                                            byte[] pDivInput,
                                            byte bLenPcdCap2,
                                            byte[] pPcdCap2In,
                                            byte[] pPcdCap2Out,
                                            byte[] pPdCap2);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_AuthenticateSL1(IntPtr pDataParams,
                                            byte bLayer4Comm,
                                            byte bFirstAuth,
                                            ushort wBlockNr,
                                            ushort wKeyNumber,
                                            ushort wKeyVersion,
                                            byte bLenDivInput,
                                            byte[] pDivInput,
                                            byte bLenPcdCap2,
                                            byte[] pPcdCap2In,
                                            byte[] pPcdCap2Out,
                                            byte[] pPdCap2);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_AuthenticateSL2(IntPtr pDataParams,
                                            byte bLayer4Comm,
                                            byte bFirstAuth,
                                            ushort wBlockNr,
                                            ushort wKeyNumber,
                                            ushort wKeyVersion,
                                            byte bLenDivInput,
                                            byte[] pDivInput,
                                            byte bLenPcdCap2,
                                            byte[] pPcdCap2In,
                                            byte[] pPcdCap2Out,
                                            byte[] pPdCap2,
                                            byte[] pKmf);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_AuthenticateClassicSL2(IntPtr pDataParams,
                                                    byte bBlockNo,
                                                    byte bKeyType,
                                                    ushort wKeyNumber,
                                                    ushort wKeyVersion,
                                                    byte[] pUid,
                                                    byte bUidLength);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_MultiBlockRead(IntPtr pDataParams,
                                           byte bBlockNr,
                                           byte bNumBlocks,
                                           byte[] pBlocks);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_MultiBlockWrite(IntPtr pDataParams,
                                            byte bBlockNr,
                                            byte bNumBlocks,
                                            byte[] pBlocks);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Write(IntPtr pDataParams,
                                  byte bEncrypted,
                                  byte bWriteMaced,
                                  ushort wBlockNr,
                                  byte bNumBlocks,
                                  byte[] pBlocks);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_WriteValue(IntPtr pDataParams,
                                       byte bEncrypted,
                                       byte bWriteMaced,
                                       ushort wBlockNr,
                                       byte[] pValue,
                                       byte bAddrData);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_ChangeKey(IntPtr pDataParams,
                                      byte bChangeKeyMaced,
                                      ushort wBlockNr,
                                      ushort wKeyNumber,
                                      ushort wKeyVersion,
                                      byte bLenDivInput,
                                      byte[] pDivInput);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_AuthenticateSL3(IntPtr pDataParams,
                                            byte bFirstAuth,
                                            ushort wBlockNr,
                                            ushort wKeyNumber,
                                            ushort wKeyVersion,
                                            byte bLenDivInput,
                                            byte[] pDivInput,
                                            byte bLenPcdCap2,
                                            byte[] pPcdCap2In,
                                            byte[] pPcdCap2Out,
                                            byte[] pPdCap2);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Read(IntPtr pDataParams,
                                 byte bEncrypted,
                                 byte bReadMaced,
                                 byte bMacOnCmd,
                                 ushort wBlockNr,
                                 byte bNumBlocks,
                                 byte[] pBlocks);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_ReadValue(IntPtr pDataParams,
                                      byte bEncrypted,
                                      byte bReadMaced,
                                      byte bMacOnCmd,
                                      ushort wBlockNr,
                                      byte[] pValue,
                                      ref byte pAddrData);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_ResetAuth(IntPtr pDataParams);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Increment(IntPtr pDataParams,
                                      byte bIncrementMaced,
                                      ushort wBlockNr,
                                      byte[] pValue);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Decrement(IntPtr pDataParams,
                                      byte bDecrementMaced,
                                      ushort wBlockNr,
                                      byte[] pValue);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_IncrementTransfer(IntPtr pDataParams,
                                              byte bIncrementTransferMaced,
                                              ushort wSourceBlockNr,
                                              ushort wDestinationBlockNr,
                                              byte[] pValue);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_DecrementTransfer(IntPtr pDataParams,
                                              byte bDecrementTransferMaced,
                                              ushort wSourceBlockNr,
                                              ushort wDestinationBlockNr,
                                              byte[] pValue);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Transfer(IntPtr pDataParams,
                                     byte bTransferMaced,
                                     ushort wBlockNr);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_Restore(IntPtr pDataParams,
                                    byte bRestoreMaced,
                                    ushort wBlockNr);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_ProximityCheck(IntPtr pDataParams,
                                           byte bGenerateRndC,
                                           byte[] pRndC,
                                           byte bPps1,
                                           byte bNumSteps,
                                           byte[] pUsedRndC);

        /// <summary>
        /// Intermediate function for SW implementation.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern ushort phalMfp_ResetSecMsgState(IntPtr pDataParams);

        /// <summary>    
        /// Writes data to a block during personalization.
        /// </summary>
        /// <param name="bLayer4Comm">Determines if native mode (00) or ISO/IEC 14443-4 wrapped (01) mode is chosen.</param>
        /// <param name="wBlockNr">Block number to be written.</param>
        /// <param name="pValue">Data to be written.</param>
        /// <returns>
        /// Status success or error code. For detailed information about code meaning please take a look at Status_t.</returns>
        public Status_t WritePerso(byte bLayer4Comm,
                                  int wBlockNr,
                                  byte[] pValue)
        {
            // The block number arrives as int and is narrowed to ushort, so values above 65535
            // wrap silently rather than failing here.
            return (Status_t)phalMfp_WritePerso(m_pDataParams,
                                              bLayer4Comm,
                                              (ushort)wBlockNr,
                                              pValue);
        }

        /// <summary>
        /// This method commits the personalization.
        /// </summary>
        /// <param name="bLayer4Comm">Determines if native mode (00) or ISO/IEC 14443-4 wrapped (01) mode is chosen.</param>
        /// <returns>
        /// Status success or error code. For detailed information about code meaning please take a look at Status_t.</returns>
        public Status_t CommitPerso(byte bLayer4Comm)
        {
            // Commit applies whatever WritePerso calls have staged so far.
            return (Status_t)phalMfp_CommitPerso(m_pDataParams,
                                               bLayer4Comm);
        }

        /// <summary>
        /// Executes the SL0 authentication with a crypto key retrieved by KeyStore.
        /// </summary>      
        /// <param name="bLayer4Comm">Determines if native mode (00) or ISO/IEC 14443-4 wrapped (01) mode is chosen.</param>
        /// <param name="bFirstAuth">Determines if first (00) or following (01) authentication.</param>
        /// <param name="wBlockNr">Block number to be authenticated against. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pDivInput">Diversification input.</param>
        /// <param name="pPcdCap2In">PCD capabilities.</param>
        /// <param name="pPcdCap2Out">PCD capability response.</param>
        /// <param name="pPdCap2">PD capabilities.</param>
        /// <returns>
        /// Status success or error code. For detailed information about code meaning please take a look at Status_t.</returns>
        public Status_t AuthenticateSL0(byte bLayer4Comm,
                                       byte bFirstAuth,
                                       ushort wBlockNr,
                                       ushort wKeyNumber,
                                       ushort wKeyVersion,
                                       byte[] pDivInput,
                                       byte[] pPcdCap2In,
                                       out byte[] pPcdCap2Out,
                                       out byte[] pPdCap2)

        {
            // Both capability outputs are fixed at six bytes; the native call writes into these
            // buffers, so they must exist before the call even when it fails.
            pPcdCap2Out = new byte[6];
            pPdCap2 = new byte[6];

            // A null diversification input or PCD capability array is passed with length 0; a
            // non-null array longer than 255 bytes has its length truncated by the byte cast, e.g.
            // 256 becomes 0.
            return (Status_t)phalMfp_AuthenticateSL0(m_pDataParams,
                                                   bLayer4Comm,
                                                   bFirstAuth,
                                                   wBlockNr,
                                                   wKeyNumber,
                                                   wKeyVersion,
                                                   ((pDivInput == null) ? (byte)0 : (byte)pDivInput.Length),
                                                   pDivInput,
                                                   ((pPcdCap2In == null) ? (byte)0 : (byte)pPcdCap2In.Length),
                                                   pPcdCap2In,
                                                   pPcdCap2Out,
                                                   pPdCap2);
        }

        /// <summary>
        /// Executes the SL1 authentication with a crypto key retrieved by KeyStore.
        /// </summary>
        /// <param name="bLayer4Comm">Determines if native mode (00) or ISO/IEC 14443-4 wrapped (01) mode is chosen.</param>
        /// <param name="bFirstAuth">Determines if first (00) or following (01) authentication.</param>
        /// <param name="wBlockNr">Block number to be authenticated against. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pDivInput">Diversification input.</param>
        /// <param name="pPcdCap2In">PCD capabilities.</param>
        /// <param name="pPcdCap2Out">PCD capability response.</param>
        /// <param name="pPdCap2">PD capabilities.</param>
        /// <returns>
        /// Status success or error code. For detailed information about code meaning please take a look at Status_t.</returns>
        public Status_t AuthenticateSL1(byte bLayer4Comm,
                                       byte bFirstAuth,
                                       ushort wBlockNr,
                                       ushort wKeyNumber,
                                       ushort wKeyVersion,
                                       byte[] pDivInput,
                                       byte[] pPcdCap2In,
                                       out byte[] pPcdCap2Out,
                                       out byte[] pPdCap2)

        {
            // Six-byte capability buffers are allocated up front because the native side fills
            // caller-supplied memory rather than returning arrays.
            pPcdCap2Out = new byte[6];
            pPdCap2 = new byte[6];

            // Null optional arrays map to length 0; lengths are cast to byte, so arrays over 255
            // bytes report a wrapped length.
            return (Status_t)phalMfp_AuthenticateSL1(m_pDataParams,
                                                   bLayer4Comm,
                                                   bFirstAuth,
                                                   wBlockNr,
                                                   wKeyNumber,
                                                   wKeyVersion,
                                                   ((pDivInput == null) ? (byte)0 : (byte)pDivInput.Length),
                                                   pDivInput,
                                                   ((pPcdCap2In == null) ? (byte)0 : (byte)pPcdCap2In.Length),
                                                   pPcdCap2In,
                                                   pPcdCap2Out,
                                                   pPdCap2);
        }

        /// <summary>
        /// Executes the SL2 authentication with a crypto key retrieved by KeyStore.
        /// </summary>        
        /// <param name="bLayer4Comm">Determines if native mode (00) or ISO/IEC 14443-4 wrapped (01) mode is chosen.</param>
        /// <param name="bFirstAuth">Determines if first (00) or following (01) authentication.</param>
        /// <param name="wBlockNr">Block number to be authenticated against. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pDivInput">Diversification input.</param>
        /// <param name="pPcdCap2In">PCD capabilities.</param>
        /// <param name="pPcdCap2Out">PCD capability response.</param>
        /// <param name="pPdCap2">PD capabilities.</param>
        /// <param name="pKmf">Key modifier.</param>
        /// <returns>
        /// Status success or error code. For detailed information about code meaning please take a look at Status_t.</returns>
        public Status_t AuthenticateSL2(byte bLayer4Comm,
                                       byte bFirstAuth,
                                       ushort wBlockNr,
                                       ushort wKeyNumber,
                                       ushort wKeyVersion,
                                       byte[] pDivInput,
                                       byte[] pPcdCap2In,
                                       out byte[] pPcdCap2Out,
                                       out byte[] pPdCap2,
                                       out byte[] pKmf)

        {
            // SL2 adds the key modifier output; all three buffers are six bytes and are returned
            // even if authentication fails, holding zeros or partial data.
            pPcdCap2Out = new byte[6];
            pPdCap2 = new byte[6];
            pKmf = new byte[6];

            // Same null-to-zero-length rule as the other authenticate calls for pDivInput and
            // pPcdCap2In.
            return (Status_t)phalMfp_AuthenticateSL2(m_pDataParams,
                                                   bLayer4Comm,
                                                   bFirstAuth,
                                                   wBlockNr,
                                                   wKeyNumber,
                                                   wKeyVersion,
                                                   ((pDivInput == null) ? (byte)0 : (byte)pDivInput.Length),
                                                   pDivInput,
                                                   ((pPcdCap2In == null) ? (byte)0 : (byte)pPcdCap2In.Length),
                                                   pPcdCap2In,
                                                   pPcdCap2Out,
                                                   pPdCap2,
                                                   pKmf);
        }

        /// <summary>
        /// Authenticates using classic authenticate.
        /// </summary>
        /// <param name="bBlockNo">Block number.</param>
        /// <param name="bKeyType">Should be KEY_A or KEY_B according to MIFARE Classic specifications.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pUid">Buffer that contains the PICC UID.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t AuthenticateClassicSL2(byte bBlockNo,
                                              byte bKeyType,
                                              ushort wKeyNumber,
                                              ushort wKeyVersion,
                                              byte[] pUid)
        {
            // pUid is dereferenced for its length, so a null UID throws NullReferenceException
            // here instead of reaching the native call.
            return (Status_t)phalMfp_AuthenticateClassicSL2(m_pDataParams,
                                                          bBlockNo,
                                                          bKeyType,
                                                          wKeyNumber,
                                                          wKeyVersion,
                                                          pUid,
                                                          (byte)pUid.Length);
        }

        /// <summary>
        /// This command allows reading multiple blocks from card.
        /// </summary>        
        /// <param name="bBlockNr">The block number that's going to be read.</param>
        /// <param name="bNumBlocks">Number of blocks to be read.</param>
        /// <param name="pBlocks">The buffer where the read data is going to be placed.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t MultiBlockRead(byte bBlockNr,
                                      byte bNumBlocks,
                                      out byte[] pBlocks)
        {
            // Each block is 16 bytes, so the buffer size follows from bNumBlocks, e.g. 3 blocks
            // gives 48 bytes; bNumBlocks of 0 yields an empty array.
            pBlocks = new byte[16 * bNumBlocks];
            return (Status_t)phalMfp_MultiBlockRead(m_pDataParams,
                                                  bBlockNr,
                                                  bNumBlocks,
                                                  pBlocks);
        }

        /// <summary>
        /// This command allows writing multiple blocks to card.
        /// </summary>      
        /// <param name="bBlockNr">Block number the writing should start at.</param>
        /// <param name="bNumBlocks">Number of blocks that should be written.</param>
        /// <param name="pBlocks">Buffer that contains the data to be written to card memory.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t MultiBlockWrite(byte bBlockNr,
                                       byte bNumBlocks,
                                       byte[] pBlocks)
        {
            // pBlocks is passed as given; its length is not checked against 16 * bNumBlocks here.
            return (Status_t)phalMfp_MultiBlockWrite(m_pDataParams,
                                                   bBlockNr,
                                                   bNumBlocks,
                                                   pBlocks);
        }

        /// <summary>
        /// This command writes one or more block contents to the tag memory.
        /// </summary>      
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param>
        /// <param name="bWriteMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number to be written to.</param>
        /// <param name="bNumBlocks">Number of blocks to be written.</param>
        /// <param name="pBlocks">Buffer that contains the data to be written to card memory.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Write(byte bEncrypted,
                             byte bWriteMaced,
                             ushort wBlockNr,
                             byte bNumBlocks,
                             byte[] pBlocks)
        {
            // No length check is made on pBlocks against bNumBlocks before the native call.
            return (Status_t)phalMfp_Write(m_pDataParams,
                                         bEncrypted,
                                         bWriteMaced,
                                         wBlockNr,
                                         bNumBlocks,
                                         pBlocks);
        }

        /// <summary>
        /// This command writes a value into a block.
        /// </summary>       
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param>
        /// <param name="bWriteMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number to be written to.</param>
        /// <param name="dwValue">The value which is going to be written. The value is a 32-bit value.</param>
        /// <param name="bAddrData">Address byte. This data is written after the value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t WriteValueDw(byte bEncrypted,
                               byte bWriteMaced,
                               ushort wBlockNr,
                               int dwValue,
                               byte bAddrData)
        {
            // The value is packed little-endian into four bytes, e.g. 0x12345678 becomes 78 56 34
            // 12.
            byte[] pValue = ConvertIntToByteArray(dwValue);

            return (Status_t)phalMfp_WriteValue(m_pDataParams,
                                              bEncrypted,
                                              bWriteMaced,
                                              wBlockNr,
                                              pValue,
                                              bAddrData);
        }

        /// <summary>
        /// This command writes a value into a block.
        /// </summary>       
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param>
        /// <param name="bWriteMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number to be written to.</param>
        /// <param name="pValue">Byte array containing the value which is going to be written. The value is a 32-bit value.</param>
        /// <param name="bAddrData">Address byte. This data is written after the value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t WriteValue(byte bEncrypted,
                               byte bWriteMaced,
                               ushort wBlockNr,
                               byte[] pValue,
                               byte bAddrData)
        {            
            // pValue goes through unchanged, so the caller must supply the four-byte little-endian
            // layout that WriteValueDw would produce.
            return (Status_t)phalMfp_WriteValue(m_pDataParams,
                                              bEncrypted,
                                              bWriteMaced,
                                              wBlockNr,
                                              pValue,
                                              bAddrData);
        }

        /// <summary>
        /// This command changes a key on the card.
        /// </summary>
        /// <param name="bChangeKeyMaced">Set to 01 if only MAC needs to be calculated.</param> 
        /// <param name="wBlockNr">Block number of the key to be changed.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pDivInput">Diversification input.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ChangeKey(byte bChangeKeyMaced,
                                ushort wBlockNr,
                                ushort wKeyNumber,
                                ushort wKeyVersion,
                                byte[] pDivInput)
        {
            // A null pDivInput is sent with length 0; longer arrays have their length cast to
            // byte.
            return (Status_t)phalMfp_ChangeKey(m_pDataParams,
                                             bChangeKeyMaced,
                                             wBlockNr,
                                             wKeyNumber,
                                             wKeyVersion,
                                             ((pDivInput == null) ? (byte)0 : (byte)pDivInput.Length),
                                             pDivInput
                                             );
        }

        /// <summary>
        /// Executes the SL3 authentication with a crypto key retrieved by KeyStore.
        /// </summary>        
        /// <param name="bFirstAuth">Determines if first (00) or following (01) authentication.</param>
        /// <param name="wBlockNr">Block number to be authenticated against. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="wKeyNumber">This is the PICC key number.</param>
        /// <param name="wKeyVersion">Version of the PICC key. Used for diversification method.</param>
        /// <param name="pDivInput">Diversification input.</param>
        /// <param name="pPcdCap2In">PCD capabilities.</param>
        /// <param name="pPcdCap2Out">PCD capability response.</param>
        /// <param name="pPdCap2">PD capabilities.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t AuthenticateSL3(byte bFirstAuth,
                                       ushort wBlockNr,
                                       ushort wKeyNumber,
                                       ushort wKeyVersion,
                                       byte[] pDivInput,
                                       byte[] pPcdCap2In,
                                       out byte[] pPcdCap2Out,
                                       out byte[] pPdCap2)

        {
            // SL3 takes no bLayer4Comm; the two six-byte outputs are allocated before the call as
            // with SL0 to SL2.
            pPcdCap2Out = new byte[6];
            pPdCap2 = new byte[6];

            // Optional arrays map to length 0 when null.
            return (Status_t)phalMfp_AuthenticateSL3(m_pDataParams,
                                                   bFirstAuth,
                                                   wBlockNr,
                                                   wKeyNumber,
                                                   wKeyVersion,
                                                   ((pDivInput == null) ? (byte)0 : (byte)pDivInput.Length),
                                                   pDivInput,
                                                   ((pPcdCap2In == null) ? (byte)0 : (byte)pPcdCap2In.Length),
                                                   pPcdCap2In,
                                                   pPcdCap2Out,
                                                   pPdCap2);
        }

        /// <summary>
        /// This command reads data from the tag memory.
        /// </summary>       
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param>    
        /// <param name="bReadMaced">Set to 01 if only MAC needs to be calculated.</param>                   
        /// <param name="bMacOnCmd">Whether a MAC is sent on the command.</param>      
        /// <param name="wBlockNr">Block number to be read from. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="bNumBlocks">Number of blocks to be read.</param>
        /// <param name="pBlocks">The buffer where the read data is going to be placed.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Read(byte bEncrypted,
                            byte bReadMaced,
                            byte bMacOnCmd,
                            ushort wBlockNr,
                            byte bNumBlocks,
                            out byte[] pBlocks)
        {
            // Sixteen bytes per block; e.g. bNumBlocks 4 gives a 64-byte buffer.
            pBlocks = new byte[16 * bNumBlocks];
            return (Status_t)phalMfp_Read(m_pDataParams,
                                        bEncrypted,
                                        bReadMaced,
                                        bMacOnCmd,
                                        wBlockNr,
                                        bNumBlocks,
                                        pBlocks);
        }

        /// <summary>
        /// This command reads a 32-bit value out of the given block. 
        /// The value is returned as integer.
        /// </summary>      
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param> 
        /// <param name="bReadMaced">Set to 01 if only MAC needs to be calculated.</param>                    
        /// <param name="bMacOnCmd">Whether a MAC is sent on the command.</param>     
        /// <param name="wBlockNr">Block number to be read from. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="dwValue">The value which was read from the block.</param>
        /// <param name="pAddrData">Address byte stored after the value.</param> 
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ReadValueDw(byte bEncrypted,
                              byte bReadMaced,
                              byte bMacOnCmd,
                              ushort wBlockNr,
                              out int dwValue,
                              out byte pAddrData)
        {
            // Outputs start at zero so that on a failed read dwValue stays 0 rather than
            // undefined.
            dwValue = 0;
            byte[] pValue = new byte[4];
            pAddrData = 0;

            Status_t ret = (Status_t)phalMfp_ReadValue(m_pDataParams,
                                                      bEncrypted,
                                                      bReadMaced,
                                                      bMacOnCmd,
                                                      wBlockNr,
                                                      pValue,
                                                      ref pAddrData);

            // Only a status equal to a default Status_t counts as success here; on any other
            // status the raw bytes are ignored and dwValue remains 0.
            if (ret.Equals(new Status_t()))
            {
                // The four bytes are read little-endian, the inverse of ConvertIntToByteArray.
                dwValue = ConvertByteArrayToInt(pValue); 
            }

            return ret;
        }

        /// <summary>
        /// This command reads a 32-bit value out of the given block. 
        /// The value is returned as array.
        /// </summary>      
        /// <param name="bEncrypted">Communicate encrypted (01) or plain (00).</param> 
        /// <param name="bReadMaced">Set to 01 if only MAC needs to be calculated.</param>                    
        /// <param name="bMacOnCmd">Whether a MAC is sent on the command.</param>     
        /// <param name="wBlockNr">Block number to be read from. Block number specifies the block which is intended to be accessed.</param>
        /// <param name="pValue">The value which was read from the block.</param>
        /// <param name="pAddrData">Address byte stored after the value.</param> 
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ReadValue(byte bEncrypted,
                              byte bReadMaced,
                              byte bMacOnCmd,
                              ushort wBlockNr,
                              out byte[] pValue,
                              out byte pAddrData)
        {
            // Unlike ReadValueDw, the array is returned whatever the status, so callers must check
            // the result before using it.
            pValue = new byte[4];
            pAddrData = 0;

            return (Status_t)phalMfp_ReadValue(m_pDataParams,
                                             bEncrypted,
                                             bReadMaced,
                                             bMacOnCmd,
                                             wBlockNr,
                                             pValue,
                                             ref pAddrData);
        }

        /// <summary>
        /// This command resets the authentication state.
        /// </summary>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ResetAuth()
        {
            return (Status_t)phalMfp_ResetAuth(m_pDataParams);
        }

        /// <summary>
        /// This command increments the value of a given block.
        /// </summary>     
        /// <param name="bIncrementMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number of the value block.</param>
        /// <param name="dwValue">The value which is going to be used for incrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t IncrementDw(byte bIncrementMaced,
                                     ushort wBlockNr,
                                     int dwValue)
        {
            // Packed little-endian into four bytes before the native call.
            byte[] pValue = ConvertIntToByteArray(dwValue);

            return (Status_t)phalMfp_Increment(m_pDataParams,
                                              bIncrementMaced,
                                              wBlockNr,
                                              pValue
                                              );
        }

        /// <summary>
        /// This command increments the value of a given block.
        /// </summary>     
        /// <param name="bIncrementMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number of the value block.</param>
        /// <param name="pValue">Byte array containing the value which is going to be used for incrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Increment(byte bIncrementMaced,
                               ushort wBlockNr,
                               byte[] pValue)
        {
            return (Status_t)phalMfp_Increment(m_pDataParams,
                                              bIncrementMaced,
                                              wBlockNr,
                                              pValue
                                              );
        }

        /// <summary>
        /// This command decrements the value of a given block.
        /// </summary>       
        /// <param name="bDecrementMaced">Set to 01 if only MAC needs to be calculated.</param>  
        /// <param name="wBlockNr">Block number of the value block.</param>
        /// <param name="dwValue">The value which is going to be used for decrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t DecrementDw(byte bDecrementMaced,
                              ushort wBlockNr,
                              int dwValue)
        {
            // Packed little-endian into four bytes; negative values keep their two's-complement
            // bytes, e.g. -1 becomes FF FF FF FF.
            byte[] pValue = ConvertIntToByteArray(dwValue);

            return (Status_t)phalMfp_Decrement(m_pDataParams,
                                              bDecrementMaced,
                                              wBlockNr,
                                              pValue
                                              );
        }

        /// <summary>
        /// This command decrements the value of a given block.
        /// </summary>       
        /// <param name="bDecrementMaced">Set to 01 if only MAC needs to be calculated.</param> 
        /// <param name="wBlockNr">Block number of the value block.</param>
        /// <param name="pValue">Byte array containing the value which is going to be used for decrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Decrement(byte bDecrementMaced,
                               ushort wBlockNr,
                               byte[] pValue)
        {
            return (Status_t)phalMfp_Decrement(m_pDataParams,
                                              bDecrementMaced,
                                              wBlockNr,
                                              pValue
                                              );
        }

        /// <summary>
        /// This command increments the value of source block and transfers this to the destination block.
        /// </summary>      
        /// <param name="bIncrementTransferMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wSourceBlockNr">Source block number.</param>
        /// <param name="wDestinationBlockNr">Destination block number.</param>
        /// <param name="dwValue">The value which is going to be used for incrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t IncrementTransferDw(byte bIncrementTransferMaced,
                                      ushort wSourceBlockNr,
                                      ushort wDestinationBlockNr,
                                      int dwValue)
        {
            // Packed little-endian into four bytes before the native call.
            byte[] pValue = ConvertIntToByteArray(dwValue);

            return (Status_t)phalMfp_IncrementTransfer(m_pDataParams,
                                                      bIncrementTransferMaced,
                                                      wSourceBlockNr,
                                                      wDestinationBlockNr,
                                                      pValue
                                                      );
        }

        /// <summary>
        /// This command increments the value of source block and transfers this to the destination block.
        /// </summary>      
        /// <param name="bIncrementTransferMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wSourceBlockNr">Source block number.</param>
        /// <param name="wDestinationBlockNr">Destination block number.</param>
        /// <param name="pValue">Byte array containing the value which is going to be used for incrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t IncrementTransfer(byte bIncrementTransferMaced,
                                      ushort wSourceBlockNr,
                                      ushort wDestinationBlockNr,
                                      byte[] pValue)
        {
            return (Status_t)phalMfp_IncrementTransfer(m_pDataParams,
                                                      bIncrementTransferMaced,
                                                      wSourceBlockNr,
                                                      wDestinationBlockNr,
                                                      pValue
                                                      );
        }

        /// <summary>
        /// This command decrements the value of source block and transfers this to the destination block.
        /// </summary>     
        /// <param name="bDecrementTransferMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wSourceBlockNr">Source block number.</param>
        /// <param name="wDestinationBlockNr">Destination block number.</param>
        /// <param name="dwValue">The value which is going to be used for decrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t DecrementTransferDw(byte bDecrementTransferMaced,
                                      ushort wSourceBlockNr,
                                      ushort wDestinationBlockNr,
                                      int dwValue)
        {
            // Packed little-endian into four bytes before the native call.
            byte[] pValue = ConvertIntToByteArray(dwValue);

            return (Status_t)phalMfp_DecrementTransfer(m_pDataParams,
                                                      bDecrementTransferMaced,
                                                      wSourceBlockNr,
                                                      wDestinationBlockNr,
                                                      pValue
                                                      );
        }

        /// <summary>
        /// This command decrements the value of source block and transfers this to the destination block.
        /// </summary>     
        /// <param name="bDecrementTransferMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wSourceBlockNr">Source block number.</param>
        /// <param name="wDestinationBlockNr">Destination block number.</param>
        /// <param name="pValue">Byte array containing the value which is going to be used for decrementing. The value is a 32-bit value.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t DecrementTransfer(byte bDecrementTransferMaced,
                                      ushort wSourceBlockNr,
                                      ushort wDestinationBlockNr,
                                      byte[] pValue)
        {
            return (Status_t)phalMfp_DecrementTransfer(m_pDataParams,
                                                      bDecrementTransferMaced,
                                                      wSourceBlockNr,
                                                      wDestinationBlockNr,
                                                      pValue
                                                      );
        }

        /// <summary>
        /// This command transfers the value buffer to a block.
        /// </summary>
        /// <param name="bTransferMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number of the target block.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Transfer(byte bTransferMaced,
                               ushort wBlockNr)
        {
            return (Status_t)phalMfp_Transfer(m_pDataParams,
                                             bTransferMaced,
                                             wBlockNr
                                             );
        }

        /// <summary>
        /// This command restores the content of a block to the value buffer.
        /// </summary>
        /// <param name="bRestoreMaced">Set to 01 if only MAC needs to be calculated.</param>
        /// <param name="wBlockNr">Block number of the source block.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t Restore(byte bRestoreMaced,
                              ushort wBlockNr)
        {
            return (Status_t)phalMfp_Restore(m_pDataParams,
                                            bRestoreMaced,
                                            wBlockNr
                                            );
        }

        /// <summary>
        /// This command performs a proximity check.
        /// </summary>
        /// <param name="bGenerateRndC">Generate the random challenge by module.</param>
        /// <param name="pRndC">The user defined random number.</param>
        /// <param name="bPps1">PPS1 value.</param>
        /// <param name="bNumSteps">Number of communication steps to test.</param>
        /// <param name="pUsedRndRC">Retrieve the used random numbers.</param>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ProximityCheck(byte bGenerateRndC,
                                      byte[] pRndC,
                                      byte bPps1,
                                      byte bNumSteps,
                                      out byte[] pUsedRndRC)
        {
            // The used random numbers are returned in a fixed 14-byte buffer allocated before the
            // call.
            pUsedRndRC = new byte[14];

            return (Status_t)phalMfp_ProximityCheck(m_pDataParams,
                                                  bGenerateRndC,
                                                  pRndC,
                                                  bPps1,
                                                  bNumSteps,
                                                  pUsedRndRC
                                                  );
        }

        /// <summary>
        /// This method can be used to reset the secure messaging state.
        /// </summary>
        /// <returns>
        /// Status_t: Overall Return Code (Error Code + Code). For detailed 
        /// information about code meaning please take a look at Status_t.
        /// </returns>
        public Status_t ResetSecMsgState()
        {
            return (Status_t)phalMfp_ResetSecMsgState(m_pDataParams);
        }

        /// <summary>
        /// Helper method, converts an integer to a byte array.
        /// </summary>
        /// <param name="dwValue">The integer to be converted.</param>
        /// <returns>byte[] for byte array that contains the value.</returns>
        protected byte[] ConvertIntToByteArray(int dwValue)
        {
            // Little-endian order: least significant byte at index 0.
            byte[] pResult = new byte[4];
            // The byte cast keeps only the low eight bits of each shifted value.
            pResult[0] = (byte)(dwValue);
            pResult[1] = (byte)(dwValue >> 8);
            pResult[2] = (byte)(dwValue >> 16);
            // An arithmetic right shift keeps the sign, but only the low byte is kept, so negative
            // values round-trip intact.
            pResult[3] = (byte)(dwValue >> 24);

            return pResult;
        }

        /// <summary>
        /// Helper method, converts a byte array to an integer.
        /// </summary>
        /// <param name="pValue">The value array to be converted.</param>
        /// <returns>int for integer result.</returns>
        protected int ConvertByteArrayToInt(byte[] pValue)
        {
            // pValue must hold at least four bytes or indexing throws IndexOutOfRangeException.
            int result = 0;

            result = pValue[0];
            result += pValue[1] << 8;
            result += pValue[2] << 16;
            // Shifting the top byte into bit 31 restores a negative int, e.g. FF FF FF FF gives
            // -1.
            result += pValue[3] << 24;

            return result;
        }

        /// <summary>
        /// Gets the MFP parameter structure with which every command is called.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get
            {
                // AddrOfPinnedObject requires the handle to have been allocated as pinned, which
                // every shown subclass constructor does; calling this after the finalizer freed
                // the handle throws.
                return m_pDataParamsInt.AddrOfPinnedObject();
            }
        }
    }
}
