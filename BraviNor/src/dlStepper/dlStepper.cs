/*
 * Wraps a native stepper-motor driver. The abstract Generic forwards each motion and configuration
 * call unchanged to the native function, passing the parameter-block address that the subclass
 * supplies, and casts the 16-bit native result to Status_t. V1 holds that block as a one-element
 * DataParams_t array and pins it in its constructor, so the address never moves. Init hands the
 * block, its marshalled size and the bus layer's block address to the native initializer. The
 * finalizer releases the pin.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.dlStepper
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class Generic
    {
        #region External function imports
        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_SetConfig(
            /*[In]*/IntPtr  pDataParams,
            /*[In]*/UInt16  wConfig,
            /*[In]*/UInt16  wValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_SetConfig32(
            /*[In]*/IntPtr  pDataParams,
            /*[In]*/UInt16  wConfig,
            /*[In]*/UInt32  dwValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_GetConfig(
            /*[In]   */IntPtr  pDataParams,
            /*[In]   */UInt16  wConfig,
            /*[Out]  */ref UInt16 pValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_GetConfig32(
            /*[In]   */IntPtr  pDataParams,
            /*[In]   */UInt16  wConfig,
            /*[Out]  */ref UInt32 pValue);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_MoveSteps(
            /*[In]*/IntPtr      pDataParams,
            /*[In]*/UInt16      wSpeed,
            /*[In]*/Byte        bDirection,
            /*[In]*/UInt32      wSteps,
            /*[In]*/Byte        bBlocking);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_MoveDistance(
            /*[In]*/IntPtr      pDataParams,
            /*[In]*/UInt16      wSpeed,
            /*[In]*/Byte        bDirection,
            /*[In]*/UInt32      wDistance,
            /*[In]*/Byte        bBlocking);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_GoToPosition(
            /*[In]*/IntPtr      pDataParams,
            /*[In]*/UInt16      wSpeed,
            /*[In]*/UInt32      wPosition,
            /*[In]*/Byte        bBlocking);

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_Initialize(
            /*[In]*/IntPtr      pDataParams);
        #endregion

        #region Abstract interface for members
        /// <summary>
        /// Every wrapper call below reads this address, so the block behind it must stay pinned for
        /// as long as calls are made.
        /// </summary>
        public abstract IntPtr m_pDataParams { get; }
        #endregion

        #region Interface
        public Status_t MoveSteps(UInt16 wSpeed, Byte bDirection, UInt32 wSteps, Byte bBlocking)
        {
            // Direction and blocking flags are passed as raw bytes without any check here, and the
            // step count is passed as a 32-bit value.
            return (Status_t)phdlStepper_MoveSteps(m_pDataParams, wSpeed, bDirection, wSteps, bBlocking);
        }
        public Status_t MoveDistance(UInt16 wSpeed, Byte bDirection, UInt32 wDistance, Byte bBlocking)
        {
            return (Status_t)phdlStepper_MoveDistance(m_pDataParams, wSpeed, bDirection, wDistance, bBlocking);
        }
        public Status_t GoToPosition(UInt16 wSpeed, UInt32 wPosition, Byte bBlocking)
        {
            return (Status_t)phdlStepper_GoToPosition(m_pDataParams, wSpeed, wPosition, bBlocking);
        }
        public Status_t SetConfig(UInt16 wConfig, UInt16 wValue)
        {
            return (Status_t)phdlStepper_SetConfig(m_pDataParams, wConfig, wValue);
        }
        /// <summary>
        /// Sends a 32-bit value to the native 32-bit setter. GetConfig32 is the matching read.
        /// </summary>
        public Status_t SetConfig32(UInt16 wConfig, UInt32 dwValue)
        {
            return (Status_t)phdlStepper_SetConfig32(m_pDataParams, wConfig, dwValue);
        }
        public Status_t GetConfig(UInt16 wConfig, out UInt16 pValue)
        {
            // An out parameter must be assigned before it can be passed by ref. If the native call
            // never writes it, the caller sees 0.
            pValue = 0;
            return (Status_t)phdlStepper_GetConfig(m_pDataParams, wConfig, ref pValue);
        }
        public Status_t GetConfig32(UInt16 wConfig, out UInt32 pValue)
        {
            pValue = 0;
            return (Status_t)phdlStepper_GetConfig32(m_pDataParams, wConfig, ref pValue);
        }
        public Status_t Initialize()
        {
            return (Status_t)phdlStepper_Initialize(m_pDataParams);
        }
        #endregion
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class V1 : Generic
    {
        /// <summary>
        /// Pack = 1 removes all padding. The native library receives this struct's size and
        /// address, so adding, removing, reordering or retyping a field changes the bytes it sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
            public UInt16 wId;
            public IntPtr pBalRegDataParams;
            public Byte bInit;
            public Byte bState;
            public UInt16 wRamp_delay;

            public Byte bRamp_on_of;
            public Byte bDirection;
            public UInt16 wStart_Speed;
            public UInt16 wMax_Speed;
            public UInt16 wSteps_Way_Ratio;
            public UInt16 wDistance;
            public Byte bMaxCurrent;
            public Byte bStdby_Current;
            public Byte bStdby_Current_Flag;
            public UInt32 dwMax_Position;
        }

        /// <summary>
        /// This is a one-element array rather than a plain field so that it can be pinned on the
        /// heap with a GCHandle.
        /// </summary>
        private DataParams_t[] m_DataParamsInt;
        private GCHandle m_pDataParamsInt;

        [DllImport("ObsariaRdLib.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static private UInt16 phdlStepper_V1_Init(
            /*[Out]*/ref DataParams_t m_pDataParams,
            /*[In] */UInt16 wSizeOfDataParams,
            /*[In] */IntPtr pBalRegDataParams);

        public Status_t Init(BraviNor.Bal.Generic pBal)
        {
            // With Pack = 1 the size passed here is 31 bytes when IntPtr is 8 bytes
            // (2+8+1+1+2+1+1+2+2+2+2+1+1+1+4) and 27 when it is 4. The ref element lies in the
            // pinned array, so it is the same memory m_pDataParams points to.
            return (Status_t)phdlStepper_V1_Init(ref (m_DataParamsInt[0]),
                (UInt16)Marshal.SizeOf(typeof(DataParams_t)), pBal.m_pDataParams);
        }

        public V1()
        {
            m_DataParamsInt = new DataParams_t[1];
            // A pinned array is never moved by the garbage collector, so the address that the
            // native side keeps after Init stays valid between calls.
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        ~V1()
        {
            // This check keeps Free from running on a handle that was never allocated or was
            // already freed.
            if (m_pDataParamsInt.IsAllocated) { m_pDataParamsInt.Free(); }
        }

        public DataParams_t DataParams
        {
            // A struct is returned by value, so changing the returned copy leaves the pinned block
            // untouched. Write the whole value back through the setter.
            get { return m_DataParamsInt[0]; }
            set { m_DataParamsInt[0] = value; }
        }

        public override IntPtr m_pDataParams
        {
            // This is the address of element 0 of the pinned array, the same memory that Init
            // filled.
            get { return m_pDataParamsInt.AddrOfPinnedObject(); }
        }
    }
}
