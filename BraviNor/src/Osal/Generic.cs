/*
 * Wraps the native OSAL event and timer functions for managed callers and holds the pinned handle
 * to the dataparams that those native calls use. Derived classes such as Winos allocate
 * m_pDataParamsInt in their constructor, m_pDataParams turns it into a raw pointer, and
 * Timer_Create passes that pointer to the native library. The event calls take no dataparams, so
 * they work without that handle. Every native result is a ushort that is cast to Status_t for the
 * caller.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.Osal
{
    public class Generic
    {
        public const byte PH_OSAL_TIMER_UNIT_US = 0x00;
        public const byte PH_OSAL_TIMER_UNIT_MS = 0x01;


        /// <summary>
        /// This class never allocates the handle itself; a derived constructor must pin its own
        /// dataparams array here before m_pDataParams or Timer_Create is used.
        /// </summary>
        protected GCHandle m_pDataParamsInt;

        public enum Error : byte
        {
            PH_OSAL_ERR_NO_FREE_TIMER = 0x80,
            PH_OSAL_ERR_INVALID_TIMER = 0x81
        }

        public enum EventType : uint
        {
            E_PH_OSAL_EVT_WAITING = 0x00000000U,
            E_PH_OSAL_EVT_RF = 0x00000001U,
            E_PH_OSAL_EVT_RXDATA_AVAILABLE = 0x00000002U,
            E_PH_OSAL_EVT_TXDATA_AVAILABLE = 0x00000004U,
            E_PH_OSAL_EVT_RTO_TIMEOUT = 0x00000008U,
            E_PH_OSAL_EVT_ERROR = 0x00000010U,
            E_PH_OSAL_EVT_ABORT = 0x00000020U,
            E_PH_OSAL_EVT_LLCP_ACTIVATED = 0x00000040U,
            /// <summary>
            /// 0x3F is the OR of the six flags RF through ABORT: 0x01|0x02|0x04|0x08|0x10|0x20 =
            /// 0x3F.
            /// </summary>
            E_PH_OSAL_EVT_TYPE_ALL = 0x0000003FU,
            E_PH_OSAL_SIZEADJUST_EVT_TYPE = 0x7FFFFFFFU
        }

        public enum EventSource : uint
        {
            E_PH_OSAL_EVT_SRC_ISR = (0x00000000),
            E_PH_OSAL_EVT_SRC_HAL = (0x00000001),
            E_PH_OSAL_EVT_SRC_LIB = (0x00000002),
            E_PH_OSAL_EVT_SRC_APP = (0x00000003),
            E_PH_OSAL_EVT_SRC_NONE = (0x00000004),
            E_PH_OSAL_SIZEADJUST_EVT_SRC = (0x7FFFFFFF),
        }

        public enum EventDestination : uint
        {
            E_PH_OSAL_EVT_DEST_HAL = (0x00000000),
            E_PH_OSAL_EVT_DEST_LIB = (0x00000001),
            E_PH_OSAL_EVT_DEST_APP = (0x00000002),
            E_PH_OSAL_EVT_DEST_NONE = (0x00000003),
            E_PH_OSAL_SIZEADJUST_EVT_DEST = (0x7FFFFFFF),
        }


        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phOsal_Event_Init();
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phOsal_Event_Post(EventType eEvtType, EventSource eSrc, EventDestination eDest);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phOsal_Timer_Create(IntPtr pDataParams, ref UInt32 timerId);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phOsal_Timer_Start(IntPtr pDataParams, UInt32 dwTimerId, UInt32 dwRegTimeCnt, IntPtr pApplication_callback, IntPtr pContext);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phOsal_Timer_Stop(IntPtr pDataParams, UInt32 timerId);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phOsal_Timer_Wait(IntPtr pDataParams, byte bTimerDelayUnit, UInt16 wDelay);
        [DllImport("ObsariaRdLib.dll")]
        static unsafe extern private ushort phOsal_Timer_Delete(IntPtr pDataParams, UInt32 timerId);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phOsal_GetMemory(IntPtr pDataParams, UInt32 dwLength, ref IntPtr pMem);
        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phOsal_FreeMemory(IntPtr pDataParams, IntPtr ptr);

        /// <summary>
        /// Create a new Timer
        /// </summary>
        /// <param name="timerId">Timer ID</param>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        /// <errreturn>#PH_ERR_FAILED</errreturn>
        public Status_t Timer_Create(out UInt32 timerId)
        {
            // C# requires a variable to be assigned before it is passed by ref, so the out
            // parameter is set to zero here; the native call may then overwrite it.
            timerId = 0;
            return (Status_t)phOsal_Timer_Create(m_pDataParams, ref timerId);
        }

        public Status_t WinOs_Init()
        {
            // This call takes no dataparams pointer, so it does not depend on m_pDataParamsInt
            // being allocated.
            return (Status_t)phOsal_Event_Init();
        }

        public Status_t PostEvent(EventType eEvtType, EventSource eSrc, EventDestination eDest)
        {
            // The three enums are passed to the native side as their uint values.
            return (Status_t)phOsal_Event_Post(eEvtType, eSrc, eDest);
        }
        
        public IntPtr m_pDataParams
        {
            get
            {
                // GCHandle.AddrOfPinnedObject throws InvalidOperationException when the handle is
                // not allocated, for example on a plain Generic or after a derived finalizer has
                // freed it.
                return m_pDataParamsInt.AddrOfPinnedObject();
            }
        }  
    }
}
