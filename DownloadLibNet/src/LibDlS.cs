/*
 * Wraps a native download library whose exports are bound at run time. LoadLib emits a dynamic
 * type with one static cdecl P/Invoke method per entry of method_name_list, taking its parameter
 * types from the matching row of method_argtype_list and returning a byte status. Each public
 * method copies its managed arguments into unmanaged memory, builds an object array in that row's
 * order and dispatches through CallDl. Unmanaged memory is either the shared
 * tx_buf/rx_buf/rx_buf_len scratch blocks or per-call HGlobal blocks. CallDl turns any nonzero
 * status into an exception carrying the library's error text. Init must run before any call, and
 * results are read back from unmanaged memory after the call returns.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;

namespace DownloadLibNet
{
    public class LibDlS
    {
        /// <summary>
        /// Cdecl callback signature handed to the library by SetDelegates. It receives the library
        /// handle, a buffer pointer the callback may replace through the ref, and a length, and it
        /// returns a byte to native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate byte CbTxRx(IntPtr libH, ref IntPtr xBuf, IntPtr xBufLen);

        /// <summary>
        /// Leaves i_class null and allocates nothing, so CheckValid throws on every guarded call
        /// until Init runs.
        /// </summary>
        public LibDlS()
        {
            instance_ok = false;
        }

        /// <summary>
        /// Same as the default constructor followed by Init.
        /// </summary>
        public LibDlS(string libName)
        {
            Init(libName);
        }

        ~LibDlS()
        {
        }

        /// <summary>
        /// Order matters: LoadLib builds the emitted type for libName first, then AllocateResources
        /// creates the handle slot and scratch buffers. Declaring a P/Invoke method does not load
        /// the native file, so a wrong libName only shows up on the first invoke.
        /// </summary>
        public void Init(string libName)
        {
            LoadLib(libName);
            AllocateResources();
        }

        /// <summary>
        /// Passes the lib_handle array itself, matching the IntPtr[] row, so the library receives
        /// the address of slot 0 and can write into it. There is no CheckValid here, so it can run
        /// straight after Init. The enum is narrowed to a byte to match the declared parameter.
        /// </summary>
        public void Open(TestOsVer testosVer)
        {
            byte inTestOsVer = (byte)testosVer;
            object[] parms = { lib_handle, inTestOsVer };
            CallDl(e_method.Open, parms);
        }

        public void Close()
        {
            // This method and the others that take lib_handle[0] pass the slot's current value
            // rather than its address.
            CheckValid();
            object[] parms = { lib_handle[0] };
            CallDl(e_method.Close, parms);
        }

        /// <summary>
        /// The marshaler turns each delegate into a native function pointer that stays valid only
        /// while the delegate object is alive. This wrapper keeps no reference, so the caller must
        /// hold dTx and dRx for as long as the library may call them. ctxTRx is forwarded
        /// untouched.
        /// </summary>
        public void SetDelegates(CbTxRx dTx, CbTxRx dRx, IntPtr ctxTRx)
        {
            CheckValid();
            object[] parms = { lib_handle[0], dTx, dRx, ctxTRx };
            CallDl(e_method.SetDelegates, parms);
        }

        public string GetSwId()
        {
            // The library fills outMsg[0] with a pointer to its text and writes the text's 16-bit
            // length into this block. No handle is passed and no CheckValid is made. The
            // pointed-to text is not freed here.
            IntPtr msgLength = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)));
            IntPtr[] outMsg = new IntPtr[1];

            object[] parms = { outMsg, msgLength };
            CallDl(e_method.GetSwId, parms);

            // Read as Int16 and then cast, so lengths above 32767 keep their unsigned value: bits
            // 0xFFFF read as -1 and become 65535.
            UInt16 msgLen = (UInt16)Marshal.ReadInt16(msgLength);
            byte[] byteArray = new byte[msgLen];
            Marshal.Copy((IntPtr)outMsg[0], byteArray, 0, msgLen);

            Marshal.FreeHGlobal(msgLength);

            StringBuilder loadedString = new StringBuilder();
            // Each byte is widened straight to the char of the same code, so byte 0xE9 becomes
            // U+00E9. Only single-byte text round-trips.
            foreach (byte b in byteArray)
            {
                loadedString.Append((char)b);
            }
            return loadedString.ToString();
        }

        public void SFWU()
        {
            CheckValid();
            object[] parms = { lib_handle[0] };
            // SFWU forwards only the handle; nothing comes back except the status.
            CallDl(e_method.SFWU, parms);
        }

        public void SendCheckResponse(byte[] data)
        {
            CheckValid();
            // The length is narrowed to UInt16 and the copy uses that narrowed count, so a
            // 70000-byte array sends only its first 4464 bytes. Any count up to 65535 fits in
            // tx_buf.
            UInt16 tXBufLen = (UInt16)data.Length;
            Marshal.Copy(data, 0, tx_buf, tXBufLen);

            object[] parms = { lib_handle[0], tx_buf, tXBufLen };
            CallDl(e_method.SendCheckResponse, parms);
        }

        public void Reset()
        {
            CheckValid();
            object[] parms = { lib_handle[0] };
            CallDl(e_method.Reset, parms);
        }

        public void Loopback(byte[] txBuf, UInt32 txBufLen, byte[] rxBuf, ref UInt32 rxBufLen)
        {
            CheckValid();
            // Each length is clamped to the smallest of the caller's count, the array length and
            // MAX_TRBUF_SIZE. For example, txBufLen 500 with a 300-byte txBuf sends 300 bytes.
            UInt32 n_txBufLen = (txBufLen > txBuf.Length) ? (UInt32)txBuf.Length : txBufLen;
            n_txBufLen = (n_txBufLen > MAX_TRBUF_SIZE) ? MAX_TRBUF_SIZE : n_txBufLen;

            UInt32 n_rxBufLen = (rxBufLen > rxBuf.Length) ? (UInt32)rxBuf.Length : rxBufLen;
            n_rxBufLen = n_rxBufLen > MAX_TRBUF_SIZE ? MAX_TRBUF_SIZE : n_rxBufLen;

            // The receive capacity is written as a 32-bit value so the library knows how much room
            // rx_buf offers.
            Marshal.WriteInt32(rx_buf_len, (Int32)n_rxBufLen);
            Marshal.Copy(txBuf, 0, tx_buf, (Int32)n_txBufLen);

            object[] parms = { lib_handle[0], tx_buf, n_txBufLen, rx_buf, rx_buf_len };
            CallDl(e_method.Loopback, parms);

            n_rxBufLen = n_rxBufLen > MAX_TRBUF_SIZE ? MAX_TRBUF_SIZE : n_rxBufLen;
            // Copies the clamped capacity, not the count the library returned. Any bytes beyond
            // the returned count are whatever rx_buf already held.
            Marshal.Copy(rx_buf, rxBuf, 0, (Int32)n_rxBufLen);
            // The caller sees the library's count, which may be smaller than the number of bytes
            // copied into rxBuf.
            rxBufLen = (UInt32)Marshal.ReadInt32(rx_buf_len);
        }

        public void Lock(byte bLockBitMask, ref byte actuallySetmask)
        {
            CheckValid();
            // A one-byte in/out block. The caller's starting value is written first so the library
            // can read it, and is then replaced by whatever the library leaves there.
            IntPtr pactuallySetmask = Marshal.AllocHGlobal(Marshal.SizeOf(actuallySetmask));
            Marshal.WriteByte(pactuallySetmask, actuallySetmask);

            object[] parms = { lib_handle[0], bLockBitMask, pactuallySetmask};
            CallDl(e_method.Lock, parms);

            actuallySetmask = Marshal.ReadByte(pactuallySetmask);
            Marshal.FreeHGlobal(pactuallySetmask);
        }

        public void SetPassword(byte[] passWord, byte passWordLen, byte[] transportKey, byte transportKeyLen)
        {
            CheckValid();
            // Each copy length is the smaller of the array length and the stated length: an 8-byte
            // password with passWordLen 16 copies 8 bytes. The stated lengths themselves, not
            // these clamped ones, are what the call passes.
            byte validPasswordLen = (passWord.Length <= passWordLen) ? (byte)passWord.Length : passWordLen;
            byte validTransportKeyLen = (transportKey.Length <= transportKeyLen) ? (byte)transportKey.Length : transportKeyLen;

            Marshal.Copy(passWord, 0, tx_buf, validPasswordLen);
            // rx_buf serves here as a second input buffer, so the two inputs do not overlap in
            // tx_buf.
            Marshal.Copy(transportKey, 0, rx_buf, validTransportKeyLen);

            object[] parms = { lib_handle[0],
                                      tx_buf, passWordLen,
                                      rx_buf, transportKeyLen };
            CallDl(e_method.SetPassword, parms);
        }

        /// <summary>
        /// New password goes to tx_buf and old password to rx_buf. Unlike SetPassword, the clamped
        /// lengths are the ones passed.
        /// </summary>
        public void UpdatePassword(byte[] newPassWord, byte newPassWordLen, byte[] oldPassWord, byte oldPassWordLen)
        {
            CheckValid();
            byte validNewPasswordLen = (newPassWord.Length <= newPassWordLen) ? (byte)newPassWord.Length : newPassWordLen;
            byte validOldPasswordLen = (oldPassWord.Length <= oldPassWordLen) ? (byte)oldPassWord.Length : oldPassWordLen;

            Marshal.Copy(newPassWord, 0, tx_buf, validNewPasswordLen);
            Marshal.Copy(oldPassWord, 0, rx_buf, validOldPasswordLen);

            object[] parms = { lib_handle[0], tx_buf, validNewPasswordLen, rx_buf, validOldPasswordLen };
            CallDl(e_method.UpdatePassword, parms);
        }

        public void Read(UInt32 absAddr, byte[] readBuf, ref UInt16 readBufLen)
        {
            CheckValid();
            // Capacity is min(readBuf.Length, readBufLen). rx_buf is primed with readBuf's current
            // bytes and rx_buf_len with the capacity as 16 bits. Example: a 64-byte buffer with
            // readBufLen 100 gives capacity 64.
            UInt16 validBufLen = (readBuf.Length <= readBufLen) ? (UInt16)readBuf.Length : readBufLen;
            Marshal.Copy(readBuf, 0, rx_buf, validBufLen);
            Marshal.WriteInt16(rx_buf_len, (Int16)validBufLen);

            object[] parms = { lib_handle[0], absAddr, rx_buf, rx_buf_len };
            CallDl(e_method.Read, parms);

            readBufLen = (UInt16)Marshal.ReadInt16(rx_buf_len);
            // Copies no more than the capacity. If the library reports 32, then 32 bytes are
            // copied and readBufLen becomes 32.
            Marshal.Copy(rx_buf, readBuf, 0, (readBufLen < validBufLen) ? readBufLen : validBufLen);
        }

        public void Write(UInt32 absAddr, byte[] writeBuf, UInt16 writeBufLen)
        {
            CheckValid();
            // The data is staged in rx_buf, not tx_buf, and the clamped length is passed by value.
            UInt16 validBufLen = (writeBuf.Length <= writeBufLen) ? (UInt16)writeBuf.Length : writeBufLen;
            Marshal.Copy(writeBuf, 0, rx_buf, validBufLen);

            object[] parms = { lib_handle[0], absAddr, rx_buf, validBufLen };
            CallDl(e_method.Write, parms);
        }

        public void IntegrityCheck(ref byte integrityMask, UInt16 offset, UInt16 length)
        {
            CheckValid();
            // A one-byte in/out block carries the mask. The range is given by offset and length,
            // which use the offset variant of the export.
            IntPtr pActualMask = Marshal.AllocHGlobal(Marshal.SizeOf(integrityMask));
            Marshal.WriteByte(pActualMask, integrityMask);

            object[] parms = { lib_handle[0], pActualMask, offset, length };
            CallDl(e_method.IntegrityCheckOffset, parms);

            integrityMask = Marshal.ReadByte(pActualMask);
            Marshal.FreeHGlobal(pActualMask);
        }

        public void IntegrityCheck(ref byte integrityMask)
        {
            CheckValid();
            // Same mask round trip as the offset overload, with no range and using the plain
            // IntegrityCheck export.
            IntPtr pActualMask = Marshal.AllocHGlobal(Marshal.SizeOf(integrityMask));
            Marshal.WriteByte(pActualMask, integrityMask);

            object[] parms = { lib_handle[0], pActualMask };
            CallDl(e_method.IntegrityCheck, parms);

            integrityMask = Marshal.ReadByte(pActualMask);
            Marshal.FreeHGlobal(pActualMask);
        }

        public void IntegrityRepair(byte integrityMask)
        {
            CheckValid();
            // The mask is passed by value and nothing is read back.
            object[] parms = { lib_handle[0], integrityMask };
            CallDl(e_method.IntegrityRepair, parms);
        }

        public UInt32 GetCrc32(Section section)
        {
            CheckValid();
            UInt32 inSection = (UInt32)section;
            // The library writes the 32-bit result here. The section enum is widened to UInt32 to
            // match the row.
            IntPtr pcrc32 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));

            object[] parms = { lib_handle[0], inSection, pcrc32 };
            CallDl(e_method.GetCrc32, parms);

            // Read as Int32 and cast back, so results at or above 0x80000000 keep their bits.
            UInt32 crc32 = (UInt32)Marshal.ReadInt32(pcrc32);
            Marshal.FreeHGlobal(pcrc32);
            return crc32;
        }

        public void CommitSession(UInt16 versionNumber, byte[] sha256Sum, UInt16 sha256SumLen)
        {
            CheckValid();
            // Clamped like the other buffers: a 32-byte digest with sha256SumLen 64 passes 32.
            UInt16 validSha256Len = (sha256Sum.Length <= sha256SumLen) ? (UInt16)sha256Sum.Length : sha256SumLen;
            Marshal.Copy(sha256Sum, 0, tx_buf, validSha256Len);

            object[] parms = { lib_handle[0],
                                      versionNumber,
                                      tx_buf, validSha256Len };
            CallDl(e_method.CommitSession, parms);
        }

        public void GetVersion(ref Version versionInfo)
        {
            CheckValid();
            // Sized to the marshaled layout of the Version type. PtrToStructure then builds a new
            // value from what the library wrote and replaces the caller's value.
            IntPtr pVersion = Marshal.AllocHGlobal(Marshal.SizeOf(versionInfo));

            object[] parms = { lib_handle[0], pVersion };
            CallDl(e_method.GetVersion, parms);

            versionInfo = (Version)Marshal.PtrToStructure(pVersion, typeof(Version));
            Marshal.FreeHGlobal(pVersion);
        }

        public void GetChallenge(byte[] chData, ref byte chDataLen)
        {
            CheckValid();
            // The capacity min(chData.Length, chDataLen) goes into a one-byte block. The library
            // writes the challenge into tx_buf and its real length back into that block.
            byte validChDataLen = (chData.Length <= chDataLen) ? (byte)chData.Length : chDataLen;
            IntPtr pChDataLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)));
            Marshal.WriteByte(pChDataLen, validChDataLen);

            object[] parms = { lib_handle[0],
                                      tx_buf, pChDataLen };
            CallDl(e_method.GetChallenge, parms);

            chDataLen = Marshal.ReadByte(pChDataLen);
            // Copies the library's count, so it relies on that count not exceeding chData.Length.
            Marshal.Copy(tx_buf, chData, 0, chDataLen);
            Marshal.FreeHGlobal(pChDataLen);
        }

        public void AuthenticatePart1(byte[] chData, ref byte chDataLen)
        {
            CheckValid();
            // Same capacity/count exchange through tx_buf as GetChallenge, against a different
            // export.
            byte validChDataLen = (chData.Length <= chDataLen) ? (byte)chData.Length : chDataLen;
            IntPtr pChDataLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)));;
            Marshal.WriteByte(pChDataLen, validChDataLen);

            object[] parms = { lib_handle[0],
                                      tx_buf, pChDataLen };
            CallDl(e_method.AuthenticatePart1, parms);

            chDataLen = Marshal.ReadByte(pChDataLen);
            Marshal.Copy(tx_buf, chData, 0, chDataLen);
            Marshal.FreeHGlobal(pChDataLen);
        }

        public void AuthenticatePart2(byte[] aesKey, byte aesKeyLen, byte[] chData, byte chDataLen)
        {
            CheckValid();
            // The key goes to tx_buf and the challenge to rx_buf, each clamped to the smaller of
            // array length and stated length.
            byte validAesLen = (aesKey.Length <= aesKeyLen) ? (byte)aesKey.Length : aesKeyLen;
            byte validChLen = (chData.Length <= chDataLen) ? (byte)chData.Length : chDataLen;
            Marshal.Copy(aesKey, 0, tx_buf, validAesLen);
            Marshal.Copy(chData, 0, rx_buf, validChLen);

            object[] parms = { lib_handle[0],
                                      tx_buf, validAesLen,
                                      rx_buf, validChLen};
            CallDl(e_method.AuthenticatePart2, parms);
        }

        public void Authenticate(byte[] aesKey, byte aesKeyLen)
        {
            CheckValid();
            // A single-step variant: only the key, staged in tx_buf, is sent.
            byte validAesLen = (aesKey.Length <= aesKeyLen) ? (byte)aesKey.Length : aesKeyLen;
            Marshal.Copy(aesKey, 0, tx_buf, validAesLen);

            object[] parms = { lib_handle[0], tx_buf, validAesLen};
            CallDl(e_method.Authenticate, parms);
        }

        public void OpenSession()
        {
            CheckValid();
            object[] parms = { lib_handle[0] };
            CallDl(e_method.OpenSession, parms);
        }

        public void Setup(byte conditionMask)
        {
            CheckValid();
            // The condition mask is passed by value; no output comes back.
            object[] parms = { lib_handle[0], conditionMask };
            CallDl(e_method.Setup, parms);
        }

        public void CheckSig_RSA1536_SHA256()
        {
            CheckValid();
            // Forwards only the handle.
            object[] parms = { lib_handle[0] };
            CallDl(e_method.CheckSig_RSA1536_SHA256, parms);
        }

        public void CreateSignPrivateKeyRSA(byte[] fileName)
        {
            CheckValid();

            // Appends a zero byte so the library receives a C string: a 10-byte name becomes 11
            // bytes ending in 0.
            byte[] tmpName = new byte[fileName.Length + 1];
            Array.Copy(fileName, tmpName, fileName.Length);
            tmpName[tmpName.Length - 1] = 0; // null terminate

            // The copy is capped at MAX_TRBUF_SIZE - 1 bytes.
            int validNameLen = (tmpName.Length > MAX_TRBUF_SIZE-1) ?
                                        (MAX_TRBUF_SIZE-1) : tmpName.Length;

            Marshal.Copy(tmpName, 0, tx_buf, validNameLen);

            object[] parms = { lib_handle[0], tx_buf };
            CallDl(e_method.CreateSignPrivateKeyRSA, parms);
        }

        public void LoadSignPrivateKeyRSA(string fileName)
        {
            CheckValid();
            // StringToHGlobalAnsi produces a null-terminated ANSI copy in a fresh block, which is
            // freed once the call returns.
            IntPtr pFileName = Marshal.StringToHGlobalAnsi(fileName);

            object[] parms = { lib_handle[0], pFileName };
            CallDl(e_method.LoadSignPrivateKeyRSA, parms);

            Marshal.FreeHGlobal(pFileName);
        }

        public void PaddingRSA(Padding_RSA paddingType)
        {
            CheckValid();
            // The enum is widened to UInt32 to match the row.
            UInt32 inPaddingType = (UInt32)paddingType;
            object[] parms = { lib_handle[0], inPaddingType };
            CallDl(e_method.PaddingRSA, parms);
        }

        public void SignatureGenerationSHA256(byte[] flashImage, Int16 versionInfo, byte[] signatureData)
        {
            CheckValid();
            // The image gets its own block sized to the whole array, so it is not limited by
            // MAX_TRBUF_SIZE. The signature capacity is the array length capped at MAX_TRBUF_SIZE.
            Int32 validFlashLen = flashImage.Length;
            Int32 validSignLen = (signatureData.Length > MAX_TRBUF_SIZE) ?
                                            MAX_TRBUF_SIZE : signatureData.Length;

            IntPtr pFlashImage = Marshal.AllocHGlobal(validFlashLen);
            IntPtr pSignatureData = Marshal.AllocHGlobal(validSignLen);

            Marshal.Copy(flashImage, 0, pFlashImage, validFlashLen);

            object[] parms = { lib_handle[0],
                                      pFlashImage, (UInt32)validFlashLen,
                                      versionInfo, pSignatureData, (byte)validSignLen };
            // The capacity is narrowed to byte, so only its low eight bits reach the library.
            // Afterwards validSignLen bytes are copied back into signatureData.
            CallDl(e_method.SignatureGenerationSHA256, parms);

            Marshal.Copy(pSignatureData, signatureData, 0, validSignLen);
            Marshal.FreeHGlobal(pFlashImage);
            Marshal.FreeHGlobal(pSignatureData);
        }

        public void SignatureGenerationSHA256(byte[] flashImage, byte[] signatureData)
        {
            CheckValid();
            // Same staging as the versioned overload, but with no versionInfo argument and a call
            // to the MRA2 export.
            Int32 validFlashLen = flashImage.Length;
            Int32 validSignLen = (signatureData.Length > MAX_TRBUF_SIZE) ?
                                            MAX_TRBUF_SIZE : signatureData.Length;

            IntPtr pFlashImage = Marshal.AllocHGlobal(validFlashLen);
            IntPtr pSignatureData = Marshal.AllocHGlobal(validSignLen);

            Marshal.Copy(flashImage, 0, pFlashImage, validFlashLen);

            object[] parms = { lib_handle[0],
                                      pFlashImage, (UInt32)validFlashLen,
                                      pSignatureData, (byte)validSignLen };
            CallDl(e_method.SignatureGenerationSHA256MRA2, parms);

            Marshal.Copy(pSignatureData, signatureData, 0, validSignLen);
            Marshal.FreeHGlobal(pFlashImage);
            Marshal.FreeHGlobal(pSignatureData);
        }

        public void TestOs_SetBlockSize(UInt16 blockSize)
        {
            CheckValid();
            // The block size is passed by value.
            object[] parms = { lib_handle[0], blockSize };
            CallDl(e_method.TestOs_SetBlockSize, parms);
        }

        public void TestOS_GetDieID(out byte[] dieID)
        {
            CheckValid();
            // The length block starts at MAX_DIE_ID_LEN (255) to tell the library the capacity of
            // pDieID. The library overwrites it with the real length.
            IntPtr pDieIDLen = Marshal.AllocHGlobal(Marshal.SizeOf((byte)MAX_DIE_ID_LEN));
            Marshal.WriteByte(pDieIDLen, MAX_DIE_ID_LEN);

            IntPtr pDieID = Marshal.AllocHGlobal(MAX_DIE_ID_LEN);

            object[] parms = { lib_handle[0], pDieID, pDieIDLen};
            CallDl(e_method.TestOS_GetDieID, parms);

            byte DieIDLen = Marshal.ReadByte(pDieIDLen);
            // The returned array is exactly as long as reported: a count of 16 gives a 16-byte
            // dieID.
            dieID = new byte[DieIDLen];
            Marshal.Copy(pDieID, dieID, 0, DieIDLen);

            Marshal.FreeHGlobal(pDieIDLen);
            Marshal.FreeHGlobal(pDieID);
        }

        public void TestOS_Authenticate(byte[] aesKey)
        {
            // Uses the whole key, with its length narrowed to byte.
            byte aesKeyLen = (byte)aesKey.Length;
            TestOS_Authenticate(aesKey, aesKeyLen);
        }

        public void TestOS_Authenticate(byte[] aesKey, byte aesKeyLen)
        {
            CheckValid();
            // The key is clamped to the smaller of array length and stated length, then staged in
            // tx_buf.
            byte validAesLen = (aesKey.Length <= aesKeyLen) ? (byte)aesKey.Length : aesKeyLen;
            Marshal.Copy(aesKey, 0, tx_buf, validAesLen);

            object[] parms = { lib_handle[0],
                tx_buf, validAesLen };
            CallDl(e_method.TestOS_Authenticate, parms);
        }

        public void TestOs_DownloadRamPage(byte[] rpData)
        {
            // Uses the whole array, with its length narrowed to UInt16.
            UInt16 rpDataLen = (UInt16)rpData.Length;
            TestOs_DownloadRamPage(rpData, rpDataLen);
        }

        public void TestOs_DownloadRamPage(byte[] rpData, UInt16 rpDataLen)
        {
            CheckValid();
            // An explicit length longer than the array is rejected before any allocation.
            if (rpDataLen > rpData.Length)
            {
                throw new Exception("Invalid Parameter");
            }
            // The page is staged in its own block of exactly rpDataLen bytes and freed after the
            // call.
            IntPtr pRpData = Marshal.AllocHGlobal(rpDataLen);
            Marshal.Copy(rpData, 0, pRpData, rpDataLen);

            object[] parms = { lib_handle[0],
                pRpData,
                rpDataLen };
            CallDl(e_method.TestOS_DownloadRamPage, parms);

            Marshal.FreeHGlobal(pRpData);
        }

        public void TestOs_ReadRamPage(out byte[] rpData)
        {
            CheckValid();
            Int16 validLen = 10000;

            IntPtr pValidLen = Marshal.AllocHGlobal(Marshal.SizeOf(validLen));
            // A 10000-byte receive block and a 16-bit length slot. The slot is read after the call
            // to size the returned array exactly.
            IntPtr pRpData = Marshal.AllocHGlobal(validLen);

            object[] parms = { lib_handle[0],
                pRpData, pValidLen };
            CallDl(e_method.TestOs_ReadRamPage, parms);

            validLen = Marshal.ReadInt16(pValidLen);
            rpData = new byte[validLen];
            Marshal.Copy(pRpData, rpData, 0, validLen);

            Marshal.FreeHGlobal(pRpData);
            Marshal.FreeHGlobal(pValidLen);
        }

        public void TestOs_RunTest(byte testID, byte[] testData)
        {
            // Write-only form: a one-byte dummy response buffer with expectResult false, so no
            // response is copied and resDataLen ends at 0.
            byte[] resData = new byte[1]; // we are not expecting a response
            UInt16 resDataLen = (UInt16)resData.Length;
            UInt16 testDataLen = (UInt16)testData.Length;
            TestOs_RunTest(testID, testData, testDataLen, ref resData, ref resDataLen, false); // write only
        }

        public void TestOs_RunTest(byte testID,
            byte[] testData, UInt16 testDataLen)
        {
            // Same as the previous overload but with an explicit test-data length.
            byte[] resData = new byte[1]; // we are not expecting a response
            UInt16 resDataLen = (UInt16)resData.Length;
            TestOs_RunTest(testID, testData, testDataLen, ref resData, ref resDataLen, false); // write only
        }

        public void TestOs_RunTest(byte testID, byte[] testData, out byte[] resData)
        {
            // A 10000-byte scratch response buffer. CloneArray then trims it to the returned
            // length, so a 12-byte reply yields a 12-byte resData.
            byte[] localRespData = new byte[10000];
            UInt16 testDataLen = (UInt16)testData.Length;
            UInt16 resDataLen = (UInt16)localRespData.Length;

            TestOs_RunTest(testID, testData, testDataLen, ref localRespData, ref resDataLen, true);
            resData = CloneArray(localRespData, resDataLen);
        }

        public void TestOs_RunTest(byte testID,
            byte[] testData, ushort testDataLen,
            ref byte[] resData, ref UInt16 resDataLen)
        {
            // Always asks for a response.
            TestOs_RunTest(testID, testData, testDataLen,
                    ref resData, ref resDataLen, true);
        }

        public void TestOs_RunTest(byte testID,
            byte[] testData, ushort testDataLen,
            ref byte[] resData, ref UInt16 resDataLen,
            bool expectResult)
        {
            CheckValid();
            // Both lengths must fit in their arrays, or no unmanaged memory is allocated.
            if (testDataLen > testData.Length || resDataLen > resData.Length)
            {
                throw new Exception("Invalid Parameter");
            }
            // expectResult travels to the library as a 1/0 byte. The response capacity goes into a
            // 16-bit slot before the call.
            byte inResponse = (byte)(expectResult ? 0x1 : 0x0);
            IntPtr pTestData = Marshal.AllocHGlobal(testDataLen);
            IntPtr pResData = Marshal.AllocHGlobal(resDataLen);
            IntPtr pResDataLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)));

            Marshal.Copy(testData, 0, pTestData, testDataLen);
            Marshal.WriteInt16(pResDataLen, (Int16)resDataLen);

            object[] parms = { lib_handle[0], testID,
                                          pTestData, testDataLen,
                                          pResData, pResDataLen, inResponse};
            CallDl(e_method.TestOs_RunTest, parms);

            // Only when a response was requested are the length and data read back. Otherwise
            // resData is left untouched and resDataLen is set to 0.
            if (expectResult)
            {
                resDataLen = (UInt16)Marshal.ReadInt16(pResDataLen);
                // Relies on the returned count not exceeding resData.Length.
                Marshal.Copy(pResData, resData, 0, resDataLen);
            }
            else { resDataLen = 0; }

            Marshal.FreeHGlobal(pTestData);
            Marshal.FreeHGlobal(pResData);
            Marshal.FreeHGlobal(pResDataLen);
        }

        /*
         * EEPROM Tests
         */
        public void TestOs_WriteEeprom(UInt16 eeAddr, byte[] eeData)
        {
            // Writes the whole array.
            UInt16 eeDataLen = (UInt16)eeData.Length;
            TestOs_WriteEeprom(eeAddr, eeData, eeDataLen);
        }

        public void TestOs_WriteEeprom(UInt16 eeAddr, byte[] eeData, UInt16 eeDataLen)
        {
            // EEPROM writes share TestOs_WriteNV with page flash, always with a clock byte of 0.
            TestOs_WriteNV(e_method.TestOs_WriteEeprom, eeAddr, eeData, eeDataLen, 0);
        }

        public void TestOs_ReadEeprom(UInt16 eeAddr, out byte[] eeData, UInt16 numBytes)
        {
            // A 65535-byte scratch array means any UInt16 numBytes passes ReadNV's length check.
            // The result is trimmed to the count the library returns.
            byte[] localEeData = new byte[65535];
            ushort localEeDataLen = numBytes;

            TestOs_ReadEeprom(eeAddr, ref localEeData, ref localEeDataLen);
            eeData = CloneArray(localEeData, localEeDataLen);
        }

        public void TestOs_ReadEeprom(UInt16 eeAddr, ref byte[] eeData, ref UInt16 eeDataLen)
        {
            // Shares TestOs_ReadNV with page flash reads; only the export differs.
            TestOs_ReadNV(e_method.TestOs_ReadEeprom, eeAddr, ref eeData, ref eeDataLen);
        }

        /*
         * PgFlash Tests
         */
        public void TestOs_WritePageFlash(UInt16 pfAddr, byte[] pfData)
        {
            UInt16 pfDataLen = (UInt16)pfData.Length;
            // Uses the whole array with the default clock byte 0x20, which is also used by the
            // explicit-length overload.
            TestOs_WritePageFlash(pfAddr, pfData, pfDataLen, 0x20);
        }

        public void TestOs_WritePageFlash(UInt16 pfAddr, byte[] pfData, byte pfclk)
        {
            UInt16 pfDataLen = (UInt16)pfData.Length;
            // Uses the whole array with the caller's clock byte.
            TestOs_WritePageFlash(pfAddr, pfData, pfDataLen, pfclk);
        }
        
        public void TestOs_WritePageFlash(UInt16 pfAddr, byte[] pfData, UInt16 pfDataLen)
        {
            TestOs_WritePageFlash(pfAddr, pfData, pfDataLen, 0x20);
        }

        public void TestOs_WritePageFlash(UInt16 pfAddr, byte[] pfData, UInt16 pfDataLen, byte pfclk)
        {
            // Page flash writes go through the same path as EEPROM, but the clock byte is passed
            // through.
            TestOs_WriteNV(e_method.TestOs_WritePageFlash, pfAddr, pfData, pfDataLen, pfclk);
        }

        public void TestOs_ReadPageFlash(UInt16 pfAddr, out byte[] pfData, UInt16 numBytes)
        {
            // Same scratch-and-trim scheme as TestOs_ReadEeprom.
            byte[] localPfData = new byte[65535];
            UInt16 localPfDataLen = numBytes;

            TestOs_ReadPageFlash(pfAddr, ref localPfData, ref localPfDataLen);
            pfData = CloneArray(localPfData, localPfDataLen);
        }

        public void TestOs_ReadPageFlash(UInt16 pfAddr, ref byte[] pfData, ref UInt16 pfDataLen)
        {
            TestOs_ReadNV(e_method.TestOs_ReadPageFlash, pfAddr, ref pfData, ref pfDataLen);
        }

        /*
         * Generic transceive
         */
        public void TestOs_Transceive(byte cmdID,
            byte[] sendData, UInt16 sendDataLen,
            ref byte[] rcvdData, ref UInt16 rcvdDataLen,
            bool sendCmdId,
            ref byte responseStatus, bool checkStatus)
        {
            // Both lengths must fit their arrays. Send data and receive buffer each get their own
            // block, and the receive capacity goes into a 16-bit slot.
            CheckValid();
            if (sendDataLen > sendData.Length || rcvdDataLen > rcvdData.Length)
            {
                throw new Exception("Invalid Parameter");
            }
            IntPtr pSendData = Marshal.AllocHGlobal(sendDataLen);
            IntPtr pRcvdData = Marshal.AllocHGlobal(rcvdDataLen);
            // Marshal.SizeOf of a ushort value is 2, matching the 16-bit slot.
            IntPtr pRcvdDataLen = Marshal.AllocHGlobal(Marshal.SizeOf(rcvdDataLen));
            IntPtr pResponseStatus;
            
            // The status byte exists only when checkStatus is set. Otherwise a null pointer is
            // passed and the flag byte is 0.
            if (checkStatus)
            {
                pResponseStatus = Marshal.AllocHGlobal(Marshal.SizeOf(responseStatus));
                Marshal.WriteByte(pResponseStatus, responseStatus);
            }
            else
            {
                pResponseStatus = IntPtr.Zero;
            }

            // Both booleans reach the library as 1/0 bytes.
            byte inSendCmdId = (sendCmdId) ? (byte)1 : (byte)0;
            byte inResponse = (checkStatus) ? (byte)1 : (byte)0;

            Marshal.Copy(sendData, 0, pSendData, sendDataLen);
            Marshal.WriteInt16(pRcvdDataLen, (Int16)rcvdDataLen);

            object[] parms = { lib_handle[0], cmdID,
                                          pSendData, sendDataLen,
                                          pRcvdData, pRcvdDataLen,
                                          inSendCmdId, pResponseStatus, inResponse};
            CallDl(e_method.TestOs_Transceive, parms);

            // The received length and data are copied back whether or not status is checked. The
            // copy relies on the count fitting in rcvdData.
            rcvdDataLen = (UInt16)Marshal.ReadInt16(pRcvdDataLen);
            Marshal.Copy(pRcvdData, rcvdData, 0, rcvdDataLen);
            if (checkStatus)
            {
                responseStatus = Marshal.ReadByte(pResponseStatus);
                Marshal.FreeHGlobal(pResponseStatus);
            }

            Marshal.FreeHGlobal(pSendData);
            Marshal.FreeHGlobal(pRcvdData);
            Marshal.FreeHGlobal(pRcvdDataLen);
        }

        /// <summary>
        /// Each ordinal indexes both method_name_list and method_argtype_list. All three must stay
        /// in the same order, because inserting an entry in one of them without the others shifts
        /// every later binding.
        /// </summary>
        private enum e_method
        {
            Open = 0,
            Close,
            SetDelegates,
            GetExceptionString,
            GetSwId,
            SFWU,
            SendCheckResponse,
            Reset,
            Loopback,
            Lock,
            SetPassword,
            UpdatePassword,
            Read,
            Write,
            IntegrityCheck,
            IntegrityCheckOffset,
            IntegrityRepair,
            GetCrc32,
            CommitSession,
            GetVersion,
            GetChallenge,
            AuthenticatePart1,
            AuthenticatePart2,
            Authenticate,
            OpenSession,
            Setup,
            CheckSig_RSA1536_SHA256,
            CreateSignPrivateKeyRSA,
            LoadSignPrivateKeyRSA,
            PaddingRSA,
            SignatureGenerationSHA256,
            SignatureGenerationSHA256MRA2,
            TestOs_SetBlockSize,
            TestOS_GetDieID,
            TestOS_Authenticate,
            TestOS_DownloadRamPage,
            TestOs_ReadRamPage,
            TestOs_RunTest,
            TestOs_WriteEeprom,
            TestOs_ReadEeprom,
            TestOs_WritePageFlash,
            TestOs_ReadPageFlash,
            TestOs_Transceive,
        }

        /// <summary>
        /// The export names. LoadLib declares one P/Invoke method per name, and CallDl looks a
        /// method up by the name at the enum's ordinal.
        /// </summary>
        private static readonly string[] method_name_list =
        {
            "phLibDl_Open",
            "phLibDl_Close",
            "phLibDl_SetDelegates",
            "phLibDl_GetExceptionString",
            "phLibDl_GetSwId",
            "phLibDl_SFWU",
            "phLibDl_SendCheckResponse",
            "phLibDl_Reset",
            "phLibDl_Loopback",
            "phLibDl_Lock",
            "phLibDl_SetPassword",
            "phLibDl_UpdatePassword",
            "phLibDl_Read",
            "phLibDl_Write",
            "phLibDl_IntegrityCheck",
            "phLibDl_IntegrityCheckOffset",
            "phLibDl_IntegrityRepair",
            "phLibDl_GetCrc32",
            "phLibDl_CommitSession",
            "phLibDl_GetVersion",
            "phLibDl_GetChallenge",
            "phLibDl_AuthenticatePart1",
            "phLibDl_AuthenticatePart2",
            "phLibDl_Authenticate",
            "phLibDl_OpenSession",
            "phLibDl_Setup",
            "phLibDl_CheckSig_RSA1536_SHA256",
            "phLibDl_CreateSignPrivateKeyRSA",
            "phLibDl_LoadSignPrivateKeyRSA",
            "phLibDl_PaddingRSA",
            "phLibDl_SignatureGenerationSHA256",
            "phLibDl_SignatureGenerationSHA256MRA2",
            "phLibTestOs_SetBlockSize",
            "phLibTestOs_GetDieID",
            "phLibTestOs_Authenticate",
            "phLibTestOs_DownloadRamPage",
            "phLibTestOs_ReadRamPage",
            "phLibTestOs_RunTest",
            "phLibTestOs_WriteEeprom",
            "phLibTestOs_ReadEeprom",
            "phLibTestOs_WritePageFlash",
            "phLibTestOs_ReadPageFlash",
            "phLibTestOs_Transceive"
        };

        /// <summary>
        /// Row i holds the parameter types for export i. Each wrapper's object array must match its
        /// row in count and order, because reflection invoke rejects a count mismatch and any
        /// argument it cannot convert. IntPtr[] arguments reach native code as the address of their
        /// first element.
        /// </summary>
        private static readonly Type[][] method_argtype_list =
        {
/*e_method.Open*/                                       new[] { typeof(IntPtr[]), typeof(byte) },
/*e_method.Close*/                                      new[] { typeof(IntPtr) },
/*e_method.SetDelegates*/                               new[] { typeof(IntPtr), typeof(CbTxRx), typeof(CbTxRx), typeof(IntPtr) },
/*e_method.GetExceptionString*/                         new[] { typeof(IntPtr), typeof(IntPtr[]), typeof(IntPtr) },
/*e_method.GetSwId*/                                    new[] { typeof(IntPtr[]), typeof(IntPtr) },
/*e_method.SFWU*/                                       new[] { typeof(IntPtr) },
/*e_method.SendCheckResponse*/                          new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt16) },
/*e_method.Reset*/                                      new[] { typeof(IntPtr) },
/*e_method.Loopback*/                                   new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt32), typeof(IntPtr), typeof(IntPtr) },
/*e_method.Lock*/                                       new[] { typeof(IntPtr), typeof(byte), typeof(IntPtr) },
/*e_method.SetPassword*/                                new[] { typeof(IntPtr), typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(byte) },
/*e_method.UpdatePassword*/                             new[] { typeof(IntPtr), typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(byte) },
/*e_method.Read*/                                       new[] { typeof(IntPtr), typeof(UInt32), typeof(IntPtr), typeof(IntPtr) },
/*e_method.Write*/                                      new[] { typeof(IntPtr), typeof(UInt32), typeof(IntPtr), typeof(UInt16) },
/*e_method.IntegrityCheck*/                             new[] { typeof(IntPtr), typeof(IntPtr) },
/*e_method.IntegrityCheckOffset*/                       new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt16), typeof(UInt16) },
/*e_method.IntegrityRepair*/                            new[] { typeof(IntPtr), typeof(byte) },
/*e_method.GetCrc32*/                                   new[] { typeof(IntPtr), typeof(UInt32), typeof(IntPtr) },
/*e_method.CommitSession*/                              new[] { typeof(IntPtr), typeof(ushort), typeof(IntPtr), typeof(ushort) },
/*e_method.GetVersion*/                                 new[] { typeof(IntPtr), typeof(IntPtr) },
/*e_method.GetChallenge*/                               new[] { typeof(IntPtr), typeof(IntPtr), typeof(IntPtr) },
/*e_method.AuthenticatePart1*/                          new[] { typeof(IntPtr), typeof(IntPtr), typeof(IntPtr) },
/*e_method.AuthenticatePart2*/                          new[] { typeof(IntPtr), typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(byte) },
/*e_method.Authenticate*/                               new[] { typeof(IntPtr), typeof(IntPtr), typeof(byte) },
/*e_method.OpenSession*/                                new[] { typeof(IntPtr) },
/*e_method.Setup*/                                      new[] { typeof(IntPtr), typeof(byte) },
/*e_method.CheckSig_RSA1536_SHA256*/                    new[] { typeof(IntPtr) },
/*e_method.CreateSignPrivateKeyRSA*/                    new[] { typeof(IntPtr), typeof(IntPtr) },
/*e_method.LoadSignPrivateKeyRSA*/                      new[] { typeof(IntPtr), typeof(IntPtr) },
/*e_method.PaddingRSA*/                                 new[] { typeof(IntPtr), typeof(UInt32) },
/*e_method.SignatureGenerationSHA256*/                  new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt32), typeof(Int16), typeof(IntPtr), typeof(byte) },
/*e_method.SignatureGenerationSHA256MRA2*/              new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt32), typeof(IntPtr), typeof(byte) },
/*e_method.TestOs_SetBlockSize*/                        new[] { typeof(IntPtr), typeof(UInt16) },
/*e_method.TestOS_GetDieID*/                            new[] { typeof(IntPtr), typeof(IntPtr), typeof(IntPtr) },
/*e_method.TestOS_Authenticate*/                        new[] { typeof(IntPtr), typeof(IntPtr), typeof(byte) },
/*e_method.TestOS_DownloadRamPage*/                     new[] { typeof(IntPtr), typeof(IntPtr), typeof(UInt16) },
/*e_method.TestOs_ReadRamPage*/                         new[] { typeof(IntPtr), typeof(IntPtr), typeof(IntPtr) },
/*e_method.TestOs_RunTest*/                             new[] { typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(IntPtr), typeof(byte) },
/*e_method.TestOs_WriteEeprom*/                         new[] { typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(UInt16), typeof(byte) },
/*e_method.TestOs_ReadEeprom*/                          new[] { typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(IntPtr) },
/*e_method.TestOs_WritePageFlash*/                      new[] { typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(UInt16), typeof(byte) },
/*e_method.TestOs_ReadPageFlash*/                       new[] { typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(IntPtr) },
/*e_method.TestOs_Transceive*/                          new[] { typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(UInt16), typeof(IntPtr), typeof(IntPtr), typeof(byte), typeof(IntPtr), typeof(byte) },
        };

        private void AllocateResources()
        {
            // lib_handle is a one-element array. Its slot starts as the address of a fresh zeroed
            // 4-byte block, so it is already nonzero once this runs.
            lib_handle = new IntPtr[1];
            lib_handle[0] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
            Marshal.WriteInt32(lib_handle[0], 0);
            // tx_buf and rx_buf are shared by most calls, so calls on one instance must not
            // overlap.
            tx_buf = Marshal.AllocHGlobal(MAX_TRBUF_SIZE);
            rx_buf = Marshal.AllocHGlobal(MAX_TRBUF_SIZE);
            rx_buf_len = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
            instance_ok = true;
        }

        private void FreeResources()
        {
            // Releases the four blocks from AllocateResources. The guard means an instance built
            // with the default constructor frees nothing.
            if (instance_ok)
            {
                Marshal.FreeHGlobal(lib_handle[0]);
                Marshal.FreeHGlobal(tx_buf);
                Marshal.FreeHGlobal(rx_buf);
                Marshal.FreeHGlobal(rx_buf_len);
            }
        }

        private void LoadLib(string libName)
        {
            // The dynamic assembly is run-only and holds one public type.
            AssemblyName assemblyName = new AssemblyName("DlLib");
            AssemblyBuilder asmBuilder = AssemblyBuilder.
                                                   DefineDynamicAssembly(assemblyName,
                                                   AssemblyBuilderAccess.Run);

            ModuleBuilder modBuilder = asmBuilder.
                                        DefineDynamicModule(assemblyName.Name);

            TypeBuilder libType = modBuilder.DefineType("AbLibType", TypeAttributes.Public | TypeAttributes.UnicodeClass);

            int i = 0;
            // i pairs each name with its argument-type row: one static P/Invoke method per export,
            // returning byte, using cdecl and the Unicode charset.
            foreach(var methodName in method_name_list)
            { 
            MethodBuilder method_phLibDl_Open =
                libType.DefinePInvokeMethod(methodName,
                                        libName,
                                        MethodAttributes.Public
                                        | MethodAttributes.Static
                                        | MethodAttributes.PinvokeImpl,
                                        CallingConventions.Standard,
                                        typeof(byte),
                                        method_argtype_list[i],
                                        CallingConvention.Cdecl, CharSet.Unicode);
            // PreserveSig makes the native byte come back as the return value, with no translation
            // by the runtime.
            method_phLibDl_Open.SetImplementationFlags(
                method_phLibDl_Open.GetMethodImplementationFlags()
                | MethodImplAttributes.PreserveSig);
                ++i;
            }

            // Finishing the type makes i_class non-null, which CheckValid requires.
            i_class = libType.CreateType();
        }

        private void CallDl(e_method mNum, object[] parms)
        {
            // The method is looked up by name on every call and invoked statically with the boxed
            // arguments. Outputs come back through unmanaged memory, not through parms.
            MethodInfo method_Open = i_class.GetMethod(method_name_list[(int)mNum]);
            byte retval = (byte)method_Open.Invoke(null, parms);
            // Zero means success. A status of 3, for example, throws "ERROR: Download Lib PInvoke
            // returned 3; Text = ...", with the text fetched by GetExceptionString.
            if (retval != 0)
            {
                throw new Exception(string.Format(
                    "ERROR: Download Lib PInvoke returned {0}; Text = {1}",
                    retval, GetExceptionString()));
            }
        }

        private void TestOs_WriteNV(e_method method,
            UInt16 eeAddr, byte[] eeData, UInt16 eeDataLen, byte eeClk)
        {
            CheckValid();
            // Shared by the EEPROM and page-flash writes. The length is checked, exactly eeDataLen
            // bytes are staged, and address, pointer, length and clock byte are passed in row
            // order.
            if (eeDataLen > eeData.Length)
            {
                throw new Exception("Invalid Parameter");
            }
            IntPtr pEeData = Marshal.AllocHGlobal(eeDataLen);
            Marshal.Copy(eeData, 0, pEeData, eeDataLen);

            object[] parms = { lib_handle[0],
                eeAddr,
                pEeData,
                eeDataLen,
                eeClk };
            CallDl(method, parms);

            Marshal.FreeHGlobal(pEeData);
        }

        private void TestOs_ReadNV(e_method method,
            UInt16 eeAddr, ref byte[] eeData, ref UInt16 eeDataLen)
        {
            CheckValid();
            if (eeDataLen > eeData.Length)
            {
                throw new Exception("Invalid Parameter");
            }
            // validDataLen points at the eeDataLen-byte data block and pEeData at the 16-bit
            // length slot. The slot starts at the requested count.
            IntPtr validDataLen = Marshal.AllocHGlobal(eeDataLen);
            IntPtr pEeData = Marshal.AllocHGlobal(Marshal.SizeOf(eeDataLen));
            Marshal.WriteInt16(pEeData, (Int16)eeDataLen);

            object[] parms = { lib_handle[0],
                eeAddr,
                validDataLen,
                pEeData };
            CallDl(method, parms);

            // After the call, the count the library wrote decides how many bytes reach eeData.
            eeDataLen = (UInt16)Marshal.ReadInt16(pEeData);
            Marshal.Copy(validDataLen, eeData, 0, eeDataLen);

            Marshal.FreeHGlobal(validDataLen);
            Marshal.FreeHGlobal(pEeData);
        }

        private string GetExceptionString()
        {
            IntPtr msgLength = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt16)));
            IntPtr[] outMsg = new IntPtr[1];

            // Invokes the export directly rather than through CallDl, so a failure here cannot
            // recurse. Its own status is ignored.
            object[] parms = { lib_handle[0], outMsg, msgLength };
            MethodInfo method_GetExceptionString = i_class.GetMethod("phLibDl_GetExceptionString");
            method_GetExceptionString.Invoke(null, parms);

            // Same pointer-and-length exchange and byte-to-char widening as GetSwId, except that
            // the handle is passed first.
            UInt16 msgLen = (UInt16)Marshal.ReadInt16(msgLength);
            byte[] byteArray = new byte[msgLen];
            Marshal.Copy((IntPtr)outMsg[0], byteArray, 0, msgLen);

            Marshal.FreeHGlobal(msgLength);

            StringBuilder loadedString = new StringBuilder();
            foreach (byte b in byteArray)
            {
                loadedString.Append((char)b);
            }
            return loadedString.ToString();
        }

        private IntPtr GetHLib()
        {
            return ((IntPtr[])lib_handle)[0];
        }

        private void CheckValid()
        {
            // The || short-circuits, so a default-constructed instance, whose lib_handle is null,
            // gets the library error rather than a null reference.
            if (i_class == null || GetHLib() == IntPtr.Zero)
            {
                RaiseLibErr();
            }
        }

        private byte[] CloneArray(byte[] src, int count)
        {
            // Copies the first min(src.Length, count) bytes into a new array. A 65535-byte src
            // with count 20 yields 20 bytes, and a count above the length is clamped.
            int readcount = (src.Length > count) ? count : src.Length;
            byte[] retArray = new byte[readcount];

            int index = 0;
            foreach (byte b in src)
            {
                if (index >= readcount)
                {
                    break;
                }
                retArray[index] = b;
                index++;
            }

            return retArray;
        }

        private void RaiseLibErr()
        {
            throw new Exception("Invalid Library Handle or State");
        }

        /// <summary>
        /// The size of tx_buf and rx_buf (256 × 1024 bytes), and the cap on the lengths clamped in
        /// Loopback, CreateSignPrivateKeyRSA and the signature methods.
        /// </summary>
        private const int MAX_TRBUF_SIZE = 262144;
        /// <summary>
        /// The die ID capacity announced to the library by TestOS_GetDieID.
        /// </summary>
        private const byte MAX_DIE_ID_LEN = 255;

        /// <summary>
        /// Set by AllocateResources and read only by FreeResources.
        /// </summary>
        private bool instance_ok;
        /// <summary>
        /// Kept as an array so Open can pass the slot's address while the other calls pass its
        /// value.
        /// </summary>
        private IntPtr[] lib_handle;
        /// <summary>
        /// The emitted P/Invoke type, null until LoadLib finishes.
        /// </summary>
        private Type i_class;

        private IntPtr tx_buf;
        /// <summary>
        /// Besides receiving data, rx_buf is also a second input buffer in SetPassword,
        /// UpdatePassword and AuthenticatePart2, and the staging buffer for Write and Read.
        /// </summary>
        private IntPtr rx_buf;
        /// <summary>
        /// A 4-byte length slot: Loopback uses it as 32 bits and Read as 16 bits.
        /// </summary>
        private IntPtr rx_buf_len;
    }
}
