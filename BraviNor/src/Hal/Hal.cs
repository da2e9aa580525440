/*
 * Wraps a native reader hardware layer for managed callers: IHal lists the operations, and the
 * abstract Generic implements each one by calling a native export with the address of a pinned
 * parameter block. Every call passes m_pDataParams, which reads that address from the GCHandle a
 * subclass must allocate, pinned, before any method is used. Native results come back as a ushort
 * cast to Status_t. Received data arrives as a native pointer plus a length and is copied into a
 * new managed array, or becomes null when nothing came back. Only the indexer turns a failed
 * status into an exception; the other operations return the status for the caller to check.
 */
using System;
using System.Runtime.InteropServices;
using BraviNor.palI18000p3m3;

namespace BraviNor.Hal
{
	/// <summary>
	/// Defines the interface of a type implementing the HAL API.
	/// </summary>
    public interface IHal
    {
        Status_t Exchange(int wOption, byte[] pTxBuffer, out byte[] pRxBuffer);
        Status_t Transmit(int wOption, byte[] pTxBuffer);
        Status_t Receive(int wOption, out byte[] pRxBuffer);
        Status_t Lpcd();
        Status_t ApplyProtocolSettings(CardType bCardType);
        Status_t MfcAuthenticateKeyNo(byte bBlockNo, KeyType bKeyType, ushort wKeyNo, ushort wKeyVersion, byte[] pUid);
        Status_t MfcAuthenticate(byte bBlockNo, KeyType bKeyType, byte[] pKey, byte[] pUid);
        Status_t SetConfig(Config wConfig, int wValue);
        Status_t GetConfig(Config wConfig, out int pValue);
        /// <summary>
        /// Config access that throws on a failed status, for callers who prefer exceptions over
        /// checking Status_t from GetConfig and SetConfig.
        /// </summary>
        int this[Config wConfig] { get; set; }
        Status_t FieldOn();
        Status_t FieldOff();
        Status_t FieldReset();
        Status_t Wait(byte bUnit, int wTimeout);
        Status_t WriteRegister32(byte bAddress, uint bValue);
        Status_t ReadRegister32(byte bAddress, out uint pValue);
        Status_t WriteRegister(byte bAddress, byte bValue);
        Status_t ReadRegister(byte bAddress, out byte pValue);
    }

	/// <summary>
	/// Implements the main HAL Api interfaces.
	/// </summary>
    public abstract class Generic : IHal
    {
        // This is the actual data param structure that'll be pinned so that it can be accessed from unmanaged c files.
        protected GCHandle m_pDataParamsInt;

        /// <summary>
        /// Each native export takes the parameter-block address first and returns a ushort status.
        /// Received data is handed back through ref IntPtr and ref ushort as a pointer and a
        /// length, which the wrappers below copy out.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Exchange(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength, ref IntPtr ppRxBuffer, ref ushort pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Transmit(IntPtr pDataParams, ushort wOption, byte[] pTxBuffer, ushort wTxLength);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Receive(IntPtr pDataParams, ushort wOption, ref IntPtr ppRxBuffer, ref ushort pRxLength);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_ApplyProtocolSettings(IntPtr pDataParams, byte bCardType);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_MfcAuthenticateKeyNo(IntPtr pDataParams, byte bBlockNo, byte bKeyType, ushort wKeyNo, ushort wKeyVersion, byte[] pUid);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_MfcAuthenticate(IntPtr pDataParams, byte bBlockNo, byte bKeyType, byte[] pKey, byte[] pUid);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_SetConfig(IntPtr pDataParams, ushort wConfig, ushort wValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_GetConfig(IntPtr pDataParams, ushort wConfig, ref ushort pValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_FieldOn(IntPtr m_pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_FieldOff(IntPtr m_pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_FieldReset(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Wait(IntPtr pDataParams, byte bUnit, ushort wTimeout);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Autocoll(IntPtr pDataParams, ushort wMode, ref IntPtr ppRxBuffer, ref ushort pRxLength, ref ushort pProtParams);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_WriteRegister(IntPtr pDataParams, byte bAddress, byte bValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_ReadRegister(IntPtr pDataParams, byte bAddress, ref byte pValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Pn5180_Instr_WriteRegister(IntPtr pDataParams, byte bAddress, uint bValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Pn5180_Instr_ReadRegister(IntPtr pDataParams, byte bAddress, ref uint pValue);

        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_Lpcd(IntPtr pDataParams);

        /// <summary>
        /// The select command length and the count of valid bits in its last byte are passed
        /// separately from the array, so the caller supplies both rather than having them taken
        /// from pSelCmd.Length.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_I18000p3m3Inventory(IntPtr pDataParams, byte[] pSelCmd, byte bSelCmdLen, byte bNumValidBitsinLastByte, byte[] pBeginRndCmd, byte bTSprocessing, ref IntPtr ppRxBuffer, ref ushort wRxBufferLen);
        [DllImport("ObsariaRdLib.dll")]
        static extern ushort phhalHw_I18000p3m3ResumeInventory(IntPtr pDataParams, ref IntPtr ppRxBuffer, ref ushort wRxBufferLen);

        /// <summary>
        /// Sends pTxBuffer and copies whatever reply the native layer reports. The status is
        /// returned even when it signals failure, and pRxBuffer is still set in that case, possibly
        /// to null.
        /// </summary>
        public Status_t Exchange(int wOption, byte[] pTxBuffer, out byte[] pRxBuffer)
        {
            Status_t statusTmp;
            // Both outputs start at zero, so if the native call leaves them untouched the check
            // below yields a null buffer instead of reading an unset pointer.
            ushort wRxLength = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;
            // The length is taken from pTxBuffer.Length and narrowed to ushort, so a null buffer
            // throws NullReferenceException before any native call, and only lengths up to 65535
            // fit the length field.
            statusTmp = (Status_t)phhalHw_Exchange(
                m_pDataParams,
                (ushort)wOption,
                pTxBuffer,
                (ushort)pTxBuffer.Length,
                ref ppRxBuffer,
                ref wRxLength
                );

            // A zero pointer or a zero length both give null, never an empty array. When data is
            // present, exactly wRxLength bytes are copied into a new managed array, so the caller
            // holds its own copy rather than the native pointer.
            if (ppRxBuffer != IntPtr.Zero && wRxLength > 0)
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
            }
            else pRxBuffer = null;

            return statusTmp;
        }
        /// <summary>
        /// Send-only counterpart of Exchange: the length comes from the array in the same way, and
        /// no reply is collected.
        /// </summary>
        public Status_t Transmit(int wOption, byte[] pTxBuffer)
        {
            Status_t statusTmp = (Status_t)phhalHw_Transmit(
                m_pDataParams,
                (ushort)wOption,
                pTxBuffer,
                (ushort)pTxBuffer.Length
                );

            return statusTmp;
        }
        /// <summary>
        /// Receive-only counterpart of Exchange, with the same null-on-empty rule for pRxBuffer.
        /// </summary>
        public Status_t Receive(int wOption, out byte[] pRxBuffer)
        {
            Status_t statusTmp;
            ushort wRxLength = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;
            statusTmp = (Status_t)phhalHw_Receive(
                m_pDataParams,
                (ushort)wOption,
                ref ppRxBuffer,
                ref wRxLength
                );

            if (ppRxBuffer != IntPtr.Zero && wRxLength > 0)
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
            }
            else pRxBuffer = null;

            return statusTmp;
        }
        /// <summary>
        /// Not part of IHal, so callers need a Generic reference to use it. The protocol parameters
        /// go through a local because a C# out parameter cannot be passed by ref before it is
        /// assigned.
        /// </summary>
        public Status_t Autocoll(ushort wMode, out byte[] pRxBuffer, out ushort pProtParams)
        {

            Status_t statusTmp;
            ushort wRxLength = 0;
            ushort ppProtParams = 0;
            IntPtr ppRxBuffer = IntPtr.Zero;
            statusTmp = (Status_t)phhalHw_Autocoll(
                m_pDataParams,
                (ushort)wMode,
                ref ppRxBuffer,
                ref wRxLength,
                ref ppProtParams
                );
            if (ppRxBuffer != IntPtr.Zero && wRxLength > 0)
            {
                pRxBuffer = new byte[wRxLength];
                Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
            }
            else pRxBuffer = null;
            // pProtParams is set whatever the status, so on failure it carries whatever the native
            // call wrote, or 0 if it wrote nothing.
            pProtParams = ppProtParams;
            return statusTmp;
        }
        public Status_t Lpcd()
        {
            return (Status_t)phhalHw_Lpcd(m_pDataParams);
        }

        /// <summary>
        /// The CardType enum is narrowed to a byte for the native call.
        /// </summary>
        public Status_t ApplyProtocolSettings(CardType bCardType)
        {
            return (Status_t)phhalHw_ApplyProtocolSettings(
              m_pDataParams,
              (byte)bCardType
              );
        }

        /// <summary>
        /// Authenticates with a key picked by number and version, unlike MfcAuthenticate, which
        /// takes the key bytes directly.
        /// </summary>
        public Status_t MfcAuthenticateKeyNo(byte bBlockNo, KeyType bKeyType, ushort wKeyNo, ushort wKeyVersion, byte[] pUid)
        {
            Status_t statusTmp;
            byte bKeyType1 = (byte)bKeyType;
            statusTmp = (Status_t)phhalHw_MfcAuthenticateKeyNo(m_pDataParams, bBlockNo, bKeyType1, wKeyNo, wKeyVersion, pUid);
            return statusTmp;
        }

        public Status_t MfcAuthenticate(byte bBlockNo, KeyType bKeyType, byte[] pKey, byte[] pUid)
        {
            Status_t statusTmp;
            byte bKeyType1 = (byte)bKeyType;
            // pKey and pUid are passed as arrays with no accompanying length.
            statusTmp = (Status_t)phhalHw_MfcAuthenticate(m_pDataParams, bBlockNo, bKeyType1, pKey, pUid);
            return statusTmp;
        }

        /// <summary>
        /// The int value is narrowed to ushort, so only 0 through 65535 reach the native layer
        /// intact.
        /// </summary>
        public Status_t SetConfig(Config wConfig, int wValue)
        {
            return (Status_t)phhalHw_SetConfig(
                m_pDataParams,
                (ushort)wConfig,
                (ushort)wValue);
        }

        /// <summary>
        /// The native layer writes a ushort, which is then widened, so pValue always lies between 0
        /// and 65535.
        /// </summary>
        public Status_t GetConfig(Config wConfig, out int pValue)
        {
            Status_t statusTmp;
            ushort wValueTmp = 0;

            statusTmp = (Status_t)phhalHw_GetConfig(
                m_pDataParams,
                (ushort)wConfig,
                 ref wValueTmp);

            // The value is assigned whatever the status; on failure it is whatever the native call
            // left, or 0.
            pValue = wValueTmp;
            return statusTmp;
        }

        /// <summary>
        /// The getter goes through GetConfig and the setter through SetConfig, so the same ushort
        /// range and narrowing rules apply here.
        /// </summary>
        public int this[Config wConfig]
        {
            get
            {
                int value;

                Status_t status = this.GetConfig(wConfig, out value);
                if ((Error_Gen)(object)status.Error != Error_Gen.SUCCESS)
                {
                    // The message carries the status text; the numeric code is not attached to the
                    // exception in any other form.
                    throw new Exception(status.ToString());
                }

                return value;
            }

            set
            {
                Status_t status = this.SetConfig(wConfig, value);
                if ((Error_Gen)(object)status.Error != Error_Gen.SUCCESS)
                {
                    throw new Exception(status.ToString());
                }
            }
        }
        /// <summary>
        /// FieldOn, FieldOff and FieldReset each pass only the parameter block and return the
        /// native status unchanged.
        /// </summary>
        public Status_t FieldOn()
        {
            return (Status_t)phhalHw_FieldOn(
                m_pDataParams
                );
        }

        public Status_t FieldOff()
        {
            return (Status_t)phhalHw_FieldOff(
                m_pDataParams
                );
        }

        public Status_t FieldReset()
        {
            return (Status_t)phhalHw_FieldReset(
                m_pDataParams
                );
        }

        /// <summary>
        /// bUnit is passed through as given, while wTimeout is narrowed to ushort, so timeouts
        /// above 65535 do not fit.
        /// </summary>
        public Status_t Wait(byte bUnit, int wTimeout)
        {
            return (Status_t)phhalHw_Wait(
                m_pDataParams,
                bUnit,
                (ushort)wTimeout
                );
        }

        public Status_t WriteRegister(byte bAddress, byte bValue)
        {
            return (Status_t)phhalHw_WriteRegister(
                m_pDataParams,
                bAddress,
                bValue
                );
        }

        public Status_t ReadRegister(byte bAddress, out byte pValue)
        {
            // Preset because C# requires an out parameter to be assigned before it can be passed
            // by ref. It also leaves 0 if the native call writes nothing.
            pValue = 0;
            return (Status_t)phhalHw_ReadRegister(
                m_pDataParams,
                bAddress,
                ref pValue
                );
        }

        /// <summary>
        /// Uses a different native entry point from WriteRegister, one that carries a 32-bit value
        /// instead of a byte.
        /// </summary>
        public Status_t WriteRegister32(byte bAddress, uint bValue)
        {
            return (Status_t)phhalHw_Pn5180_Instr_WriteRegister(
                    m_pDataParams,
                    bAddress,
                    bValue
                );
        }
        public Status_t ReadRegister32(byte bAddress, out uint pValue)
        {
            // Preset to 0 for the same reason as in ReadRegister.
            pValue = 0;
            return (Status_t)phhalHw_Pn5180_Instr_ReadRegister(
                    m_pDataParams,
                    bAddress,
                    ref pValue
                );
        }

        /// <summary>
        /// Runs an inventory and copies the reply. The length output is filled in even when the
        /// buffer output ends up null.
        /// </summary>
        public Status_t I18000p3m3Inventory(byte[] pSelCmd, byte bSelCmdLen, byte bNumValidBitsinLastByte, byte[] pBeginRndCmd, byte bTSprocessing, out byte[] ppRxBuffer, out ushort wRxBufferLen)
        {
            Status_t statusTmp;
            IntPtr ppRxBuffertmp = IntPtr.Zero;
            wRxBufferLen = 0;

            ushort wRxBufferLent = 0;
            statusTmp = (Status_t)phhalHw_I18000p3m3Inventory(
                m_pDataParams,
                pSelCmd,
                bSelCmdLen,
                bNumValidBitsinLastByte,
                pBeginRndCmd,
                bTSprocessing,
                ref ppRxBuffertmp,
                ref wRxBufferLent
                );
            // The native length is reported as it stands, so a caller can see a nonzero length
            // alongside a null buffer if the pointer came back zero. Check ppRxBuffer before using
            // wRxBufferLen.
            wRxBufferLen = wRxBufferLent;
            if (ppRxBuffertmp != IntPtr.Zero && wRxBufferLen > 0)
            {
                ppRxBuffer = new byte[wRxBufferLen];
                Marshal.Copy(ppRxBuffertmp, ppRxBuffer, 0, wRxBufferLen);
            }
            else
            {
                ppRxBuffer = null;
            }
            return statusTmp;
        }

        /// <summary>
        /// Continues an inventory started by I18000p3m3Inventory, with the same rules for the
        /// length and buffer outputs.
        /// </summary>
        public Status_t I18000p3m3ResumeInventory(out byte[] ppRxBuffer, out ushort wRxBufferLen)
        {
            Status_t statusTmp;
            IntPtr ppRxBuffertmp = IntPtr.Zero;
            wRxBufferLen = 0;
            ushort wRxBufferLent = 0;
            statusTmp = (Status_t)phhalHw_I18000p3m3ResumeInventory(
                m_pDataParams,
                ref ppRxBuffertmp,
                ref wRxBufferLent
                );
            wRxBufferLen = wRxBufferLent;
            if (ppRxBuffertmp != IntPtr.Zero && wRxBufferLen > 0)
            {
                ppRxBuffer = new byte[wRxBufferLen];
                Marshal.Copy(ppRxBuffertmp, ppRxBuffer, 0, wRxBufferLen);
            }
            else
            {
                ppRxBuffer = null;
            }
            return statusTmp;
        }

        /// <summary>
        /// Every wrapper reads this on each call. AddrOfPinnedObject throws
        /// InvalidOperationException if the handle is unallocated or not pinned, so the subclass
        /// must set up m_pDataParamsInt before any method is used.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }

        public const int FIELD_OFF_DEFAULT = 5;
        public const int FIELD_RECOVERY_DEFAULT = 5;

        public const byte MFC_KEY_LENGTH = 6;
    }
}
