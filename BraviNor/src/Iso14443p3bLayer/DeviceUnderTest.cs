/*
 * Wraps native initialisation of an ISO 14443-3B protocol layer on a device-under-test HAL. The
 * constructor pins a one-element DataParams_t array so the struct keeps a fixed address. Init
 * passes that struct, its size and the HAL's parameter address to the native library. The
 * finalizer releases the pin.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.Iso14443p3bLayer
{
    public class DeviceUnderTest : Generic
    {
        private DataParams_t[] m_DataParamsInt;

        ~DeviceUnderTest()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        /// <summary>
        /// Get returns a copy of the struct, so to change a field, read it, modify it and assign
        /// the whole struct back.
        /// </summary>
        public DataParams_t DataParams
        {
            get
            {
                return m_DataParamsInt[0];
            }

            set
            {
                m_DataParamsInt[0] = value;
            }
        }

        [DllImport("ObsariaRdLib.dll", EntryPoint = "phpalI14443p3b_DUT_Init", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort phpalI14443p3b_DUT_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, IntPtr pHalDataParams);

        public Status_t Init(Hal.DUT pHal)
        {
            return (Status_t)phpalI14443p3b_DUT_Init(ref m_DataParamsInt[0], (ushort)Marshal.SizeOf(typeof(DataParams_t)), pHal.m_pDataParams);
        }

        /// <summary>
        /// The caller supplies the size sent to native code. Marshal.SizeOf with Pack = 1 gives 2 +
        /// 8 = 10 on 64-bit and 2 + 4 = 6 on 32-bit.
        /// </summary>
        public Status_t Init(int wDataParamSize, Hal.Generic pHal)
        {
            return (Status_t)phpalI14443p3b_DUT_Init(ref m_DataParamsInt[0], (ushort)wDataParamSize, pHal.m_pDataParams);
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public ushort wId;                                      /* ID of this layer: PHPAL_I14443P3B_ID */
            public IntPtr pHalDataParams;                              /* The data params of the HAL component */
        }

        public DeviceUnderTest() : base()
        {
            m_DataParamsInt = new DataParams_t[1];      // Must be one (1)
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }
    }
}
