using System;
using System.Runtime.InteropServices;

namespace BraviNor.dlAmp
{
    /// <summary>
    /// Base for amplifier wrappers. Like the other bases, it relies on the derived constructor to
    /// pin the parameter block.
    /// </summary>
    public abstract class Generic
    {
         
        protected GCHandle m_pDataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlAmp_SetPower(
            /*[In]*/IntPtr pDataParams,
            /*[In]*/Byte bPowerOn);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlAmp_SetGain(
            /*[In]*/IntPtr pDataParams,
            /*[In]*/UInt16 wGainValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlAmp_SetConfig(
            /*[In]  */IntPtr pDataParams,
            /*[In]  */UInt16 wIdentifier,
            /*[In]  */UInt16 wValue);

        /// <summary>
        /// This import uses out rather than ref, so the marshaller does not copy in an initial
        /// value. The managed wrapper below needs no pre-assignment.
        /// </summary>
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlAmp_GetConfig(
            /*[In]  */IntPtr pDataParams,
            /*[In]  */UInt16 wIdentifier,
            /*[Out] */out UInt16 pwValue);

        /// <summary>
        /// This function switches the Amplifier block on and off. Has to be done once after Reader-Chip startup.
        /// </summary>
        /// <param name="bPowerOn">
        /// <br /><see cref="Power.OFF"/> - Powers off the amplifier block
        /// <br /><see cref="Power.ON"/>  - Powers on the amplifier block
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Power switch-setting was successful.
        /// </returns>
        public Status_t SetPower(Byte bPowerOn)
        {
            return (Status_t)phdlAmp_SetPower(m_pDataParams, bPowerOn);
        }

        /// <summary>
        /// This function sets the gain of the Amplifier block.
        /// </summary>
        /// <param name="wGainValue">
        /// <br /> Selectable range <see cref="Gain.MIN"/> - <see cref="Gain.MAX"/>
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Gain-setting was successful.
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_CONFIGURATION"/> - DSP configuration is missing
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_VERSION"/> - Invalid DSP configuration, big performance penalty
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS_INVALID_DSP_BIT_VERSION"/> - Operation performed successfully, but with unknown DSP bit version. Functionality of driver library limited
        /// </returns>
        public Status_t SetGain(UInt16 wGainValue)
        {
            return (Status_t)phdlAmp_SetGain(m_pDataParams, wGainValue);
        }

        /// <summary>
        /// Sets a configuration parameter of the Amplifier block.
        /// </summary>
        /// <param name="wIdentifier">
        /// Identifies which configuration parameter to set.
        /// </param>
        /// <param name="wValue">
        /// Configuration value.
        /// <br />Refer to the description of wIdentifier for a possible configuration values.
        /// </param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Configuration value set successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_PARAMETER"/> - The HAL configuration can not be set.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_VALUE"/> - The HAL configuration value is not supported.
        /// </returns>
        public Status_t SetConfig(UInt16 wIdentifier, UInt16 wValue)
        {
            return (Status_t)phdlAmp_SetConfig(m_pDataParams, wIdentifier, wValue);
        }

        /// <summary>
        /// Get a configuration parameter of the Amplifier block.
        /// </summary>
        /// <param name="wIdentifier">Identifies which configuration parameter to get.</param>
        /// <param name="pwValue">Configuration value.</param>
        /// <returns>
        /// Status code
        /// <br /><see cref="Status_t.PH_ERR_SUCCESS"/> - Configuration value got successfully.
        /// <br /><see cref="Status_t.PH_ERR_INVALID_PARAMETER"/> - One parameter has an invalid value.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_PARAMETER"/> - The HAL configuration can not be set.
        /// <br /><see cref="Status_t.PH_ERR_UNSUPPORTED_VALUE"/> - The HAL configuration value is not supported.
        /// </returns>
        public Status_t GetConfig(UInt16 wIdentifier, out UInt16 pwValue)
        {
            // The native function writes the value directly. If it returns an error without
            // writing, the caller gets whatever the marshaller supplies for an unwritten out
            // value.
            return (Status_t)phdlAmp_GetConfig(m_pDataParams,
					  wIdentifier, 
                      out pwValue);
        }

        /// <summary>
        /// Get a pointer of DataParams.
        /// </summary>
        /// <returns>
        /// A pointer(IntPtr) of DataParams.
        /// </returns>
        public IntPtr m_pDataParams
        {
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }

    public class AR75A250 : Generic
    {
        /// <summary>
        /// The fields are private and are set only by the native Init. DataParams lets callers copy
        /// the block as a whole but not read single fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
			private UInt16 wId;
            private IntPtr pBalRegDataParams;
            private UInt16 wCurrentGain;
            private Byte bWait;
        }

        private DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlAmp_AR75A250_Init(
            /*[Out]*/ref DataParams_t m_pDataParams,
            /*[In] */UInt16 wSizeOfDataParams,
            /*[In] */IntPtr pBalRegDataParams);

        public Status_t Init(BraviNor.Bal.Generic pBal)
        {
            // The bus-layer address is stored natively, so the bus object passed here must stay
            // alive as long as this amplifier.
            return (Status_t)phdlAmp_AR75A250_Init(ref (m_DataParamsInt[0]),
                (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pBal.m_pDataParams);
        }

        public AR75A250()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~AR75A250()
        {
            if (m_pDataParamsInt.IsAllocated) { m_pDataParamsInt.Free(); }
        }

        public DataParams_t DataParams
        {
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }
        /// <summary>
        /// These are the values for SetPower's bPowerOn. The method takes a plain Byte, so the enum
        /// has to be cast.
        /// </summary>
        public enum Power : byte
        {
            OFF = 0x00,
            ON = 0x01
        }
        /// <summary>
        /// This is the gain range for SetGain: 0 to 4095, a 12-bit span. Values outside it are not
        /// rejected on the managed side.
        /// </summary>
        public enum Gain : ushort
        {
            MIN = 0,
            MAX = 4095
        }
    }
}
