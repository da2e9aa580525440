/*
 * Wraps the card-emulation functions of the native ObsariaRdLib.dll library in managed methods
 * that return its 16-bit result cast to Status_t. Every call passes m_pDataParams, which is the
 * address of the object pinned by the m_pDataParamsInt handle. A derived class such as SoftwareT4T
 * must therefore allocate that pinned handle in its constructor before any method runs. Received
 * frames are copied out of native memory into managed arrays, and the indexer turns the config
 * calls into get and set that throw on failure.
 */
using System;

using System.Runtime.InteropServices;


namespace BraviNor.T4T
{
    /// <summary>
    /// ceT4T
    /// </summary>
    public abstract class Generic
    {
        /// <summary>
        /// Pinned handle set by the derived class; it must stay allocated for as long as the native
        /// layer uses the address taken from it.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// Returns a pointer to the received bytes and their count instead of filling a caller
        /// buffer; Listen copies them out.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_Listen(IntPtr pDataParams,
                                           UInt16 wOption,
                                            ref Byte pNewState,
                                           ref IntPtr ppRxBuffer,
                                            ref UInt16 pRxLength
                                           );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_Send(IntPtr pDataParams,
                                         IntPtr pTxBuffer,
                                        UInt16 wTxLength
                                       );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_ResetTag(IntPtr pDataParams
                                       );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_SetCCFile(IntPtr pDataParams,
                                              UInt16 wMLe,
                                              UInt16 wMLc
                                              );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_SetNDEFContent(IntPtr pDataParams,
                                                   Byte bNdefSeqNo,
                                                  UInt16 wNdefFileId,
                                                  UInt16 wNdefFileSize,
                                                   Byte bNdefFileReadAC,
                                                   Byte bNdefFileWriteAC,
                                                  IntPtr pNDEFBuffer,
                                                  UInt16 wNDEFLength
                                                  );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_SetConfig(IntPtr pDataParams,
                                             UInt16 wConfig,
                                             UInt16 wValue
                                          );
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phceT4T_GetConfig(IntPtr pDataParams,
                                             UInt16 wConfig,
                                             ref UInt16 pValue
                                          );

        /// <summary>
        /// Reads one setting. The 16-bit native value widens to int, so pValue is always in the
        /// range 0 to 65535.
        /// </summary>
        public Status_t GetConfig(Config wConfig, out int pValue)
        {
            Status_t status;
            // Starts at 0, so a call that does not write the value yields 0.
            UInt16 value= 0;

            status = (Status_t)phceT4T_GetConfig(m_pDataParams,
                                                (UInt16)wConfig,
                                                ref value
                                                );

            pValue = value;

            return status;
        }

        public Status_t Listen(UInt16 wOption, out byte[] pRxBuffer)
        {
            Status_t status;
            UInt16 pRxLength=0;
            IntPtr pRxBufferLow = IntPtr.Zero;
            Byte pNewState=0;

            // wOption is passed through unchanged, and the new-state byte the library reports
            // stays local to this method.
            status= (Status_t)phceT4T_Listen(m_pDataParams, 
                                        wOption,
                                    ref pNewState,
                                    ref pRxBufferLow,
                                    ref pRxLength
                                        );

            // The copy depends only on the length and not on the status, so bytes reported
            // alongside an error code are still returned. For example, a length of 5 gives a
            // 5-byte array, and a length of 0 gives null.
            if (pRxLength > 0)
            {
                pRxBuffer = new byte[pRxLength];
                // Copies from native memory into a managed array that does not depend on the
                // native buffer.
                Marshal.Copy(pRxBufferLow, pRxBuffer, 0, pRxLength);
            }
            else
            {
                pRxBuffer = null;
            }

            return status;
        }

        public Status_t ResetTag()
        {
            return ((Status_t)phceT4T_ResetTag(m_pDataParams));
        }

        public Status_t SetConfig(Config wConfig, int wValue)
        {
            // The int is cast unchecked, so out-of-range values wrap: 65537 becomes 1, and -1
            // becomes 65535.
            return ((Status_t)phceT4T_SetConfig(m_pDataParams, (UInt16)wConfig, (UInt16)wValue));
        }

        public Status_t SetCCFile(UInt16 wMLe, UInt16 wMLc)
        {
            return ((Status_t)phceT4T_SetCCFile(m_pDataParams, wMLe, wMLc));
        }

        /// <summary>
        /// Indexer form of GetConfig and SetConfig. It throws an Exception carrying the status text
        /// whenever the result is not Error_Gen.SUCCESS, so a failure never yields a silent value.
        /// </summary>
        public int this[Config wConfig]
        {
            get { int value; Status_t status = GetConfig(wConfig, out value); if (!status.Equals(Error_Gen.SUCCESS)) throw new Exception(status.ToString()); return value; }
            set { Status_t status = SetConfig(wConfig, value); if (!status.Equals(Error_Gen.SUCCESS)) throw new Exception(status.ToString()); }
        }

        /// <summary>
        /// phceT4T DataParams pointer (use this pointer for the lower layer parameter)
        /// </summary>
        public IntPtr m_pDataParams
        {
            // AddrOfPinnedObject throws if the handle was never allocated or has been freed, so
            // this works only after the derived constructor has pinned the handle and before it is
            // freed.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}
