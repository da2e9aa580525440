using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BraviNor.Iso14443p4
{
    /// <summary>
    /// ISO14443-4 Contactless Communication Protocol Abstraction PAL.
    /// </summary>
    public abstract class Generic
    {
        /// <summary>
        /// Garbage Collection Pinned Structure to hold the members of the c level structure "DataParams".
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// Import the 'phpalI14443p4mC_ResetProtocol' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_ResetProtocol(
            IntPtr pDataParams);

        /// <summary>
        /// Import the 'phpalI14443p4mC_SetConfig' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_SetConfig(
            IntPtr pDataParams,
            ushort wConfig,
            ushort pValue);

        /// <summary>
        /// Import the 'phpalI14443p4mC_GetConfig' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_GetConfig(
            IntPtr pDataParams,
            ushort wConfig,
            ref ushort pValue);

        /// <summary>
        /// Import the 'phpalI14443p4mC_Receive' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_Receive(
            IntPtr pDataParams,
            ushort wOption,
            ref IntPtr ppRxBuffer,
            ref ushort pRxLength);

        /// <summary>
        /// Import the 'phpalI14443p4mC_Transmit' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_Transmit(
            IntPtr pDataParams,
            ushort wOption,
            Byte[] pTxBuffer,
            ushort wTxLength);

        /// <summary>
        /// Import the 'phpalI14443p4mC_Activate' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_Activate(
            IntPtr pDataParams,
            Byte[] pRats,
            ushort wRatsLength,
            Byte[] pAts,
            ushort wAtsLength);

        /// <summary>
        /// Import the 'phpalI14443p4mC_Wtx' function.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort phpalI14443p4mC_Wtx(
            IntPtr pDataParams);

        /// <summary>
        /// Gets a PAL configuration.
        /// </summary>
        /// <param name="wConfig">Config option to get - see defines beginning with PHPAL_I14443P4mC_CONFIG_</param>
        /// <param name="pValue">Value of the selected configuration option.</param>
        public Status_t GetConfig(
            Config wConfig,
            out int pValue)
        {
            Status_t status;
            // The native call writes a 16-bit value, so a ushort temporary is used and widened
            // afterwards.
            UInt16 pValueTemp = 0;

            status = (Status_t)phpalI14443p4mC_GetConfig(m_pDataParams, (ushort)wConfig, ref pValueTemp);
            // Widening to int always gives 0..65535.
            pValue = pValueTemp;
            return status;
        }

        /// <summary>
        /// This function receives frames from the PCD.
        /// </summary>
        /// <param name="wOption">
        /// Option parameter.
        /// </param>
        /// <param name="pRxBuffer">
        /// IntPtr to a data buffer that will be filled with data received from the PICC.
        /// </param>
        public Status_t Receive(
            ushort wOption,
            out byte[] pRxBuffer)
        {
            Status_t status;
            UInt16 pRxLength = 0;
            IntPtr pRxBufferRef = IntPtr.Zero;

            // The native side returns a pointer into its own buffer plus a length; no managed
            // memory is handed in.
            status = (Status_t)phpalI14443p4mC_Receive(m_pDataParams, wOption, ref pRxBufferRef, ref pRxLength);

            // A zero length gives a null array, not an empty one, so callers must check for null.
            if (pRxLength > 0)
            {
                pRxBuffer = new Byte[pRxLength];
                // Copies the bytes out at once, because the native buffer can be reused by the
                // next protocol call.
                Marshal.Copy(pRxBufferRef, pRxBuffer,  0, pRxLength);
            }
            else
            {
                pRxBuffer = null;
            }
          
            return status;
        }

        /// <summary>
        /// Resets the protocol layer.
        /// </summary>
        public Status_t ResetProtocol()
        {
            return (Status_t)phpalI14443p4mC_ResetProtocol(m_pDataParams);
        }

        /// <summary>
        /// Sets a PAL configuration.
        /// </summary>
        /// <param name="wConfig">Configuration option that shall be set - see defines beginning with PHPAL_I14443P4mC_CONFIG_</param>
        /// <param name="wValue">New value of the selected configuration option.</param>
        public Status_t SetConfig(
            Config wConfig,
            int wValue)
        {
            // Both casts keep only the low 16 bits, so an int value of 70000 arrives as 4464.
            return (Status_t)phpalI14443p4mC_SetConfig(m_pDataParams, (ushort)wConfig, (ushort)wValue);
        }

        /// <summary>
        /// This function sends frames towards the PCD.
        /// </summary>
        /// <param name="wOption">Option parameter.</param>
        /// <param name="pTxBuffer">Data buffer that holds the data to be sent to the PICC.</param>
        public Status_t Transmit(
            int wOption,
            Byte[] pTxBuffer)
        {
            // A null pTxBuffer throws on .Length before the native call. Lengths above 65535 keep
            // only their low 16 bits.
            return (Status_t)phpalI14443p4mC_Transmit(m_pDataParams, (ushort)wOption, pTxBuffer, (ushort)pTxBuffer.Length);
        }

        /// <summary>
        /// This function configures a PCD and activates the PICC using the RATS command.
        /// </summary>
        /// <param name="pRats">Data buffer with RATS command to send.</param>
        /// <param name="pAts">Data Buffer with ATS response to be filled.</param>
        public Status_t Activate(
            Byte[] pRats, 
            Byte[] pAts)
        {
            // Both arrays must be non-null because their lengths are read. pAts is passed as a
            // buffer the native side may fill.
            return (Status_t)phpalI14443p4mC_Activate(m_pDataParams, pRats, (ushort)pRats.Length, pAts, (ushort)pAts.Length);
        }

        /// <summary>
        /// Extends the timeout period from the PICC processing command.
        /// </summary>
        public Status_t Wtx()
        {
            return (Status_t)phpalI14443p4mC_Wtx(m_pDataParams);
        }

        /// <summary>
        /// Accessor into the getting with return of value and modifying with error value throw new exception.
        /// </summary>
        public int this[Config wConfig]
        {
            // Turns a non-success status into an exception so the indexer can return a plain
            // value.
            get{
                int returnValue;
                Status_t status = GetConfig(wConfig, out returnValue);
                if (Error_Gen.SUCCESS != (Error_Gen)status.Error)
                    throw new Exception(status.ToString());
                return returnValue;
            }
            // Uses the same truncating SetConfig path, so values outside 0..65535 are cut to 16
            // bits before the status is checked.
            set{
                Status_t status = SetConfig(wConfig, value);
                if (Error_Gen.SUCCESS != (Error_Gen)status.Error)
                    throw new Exception(status.ToString());
            }
        }

        /// <summary>
        /// Get the pinned memory address. See also GCHandle.AddrOfPinnedObject
        /// </summary>
        public IntPtr m_pDataParams
        {
            // Only valid while the derived class's pinned handle is allocated; AddrOfPinnedObject
            // throws otherwise.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}
