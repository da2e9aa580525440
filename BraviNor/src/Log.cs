/*
 * Bridges the native logging functions to managed code: Init gives the native side a function
 * pointer and a pinned table of register slots, Register pins an array of native log entries for
 * one component and links it to that component's parameter block, and the Add and Execute wrappers
 * forward log calls unchanged. When the native side fires its callback, CallbackInt copies each
 * native entry into a managed LogEntry_t and passes the array to the callback stored by Init. Init
 * must run with a non-null callback before Register, because Register writes into the handle array
 * Init creates.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor
{
    public class Log
    {
        /// <summary>
        /// Byte-packed mirror of one native register slot; Init hands the native side an array of
        /// these, so field order and packing must match the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct RegisterEntryInt_t
        {
            public IntPtr pDataParams;
            public IntPtr pLogEntries;
            public UInt16 wNumEntries;
            public UInt16 wMaxEntries;
        }

        /// <summary>
        /// Byte-packed mirror of one native log entry as CallbackInt reads it from unmanaged
        /// memory; with Pack = 1 its size is the sum of its fields, for example 1 + 8 + 8 + 2 + 1 =
        /// 20 bytes in a 64-bit process, and that size is the stride used to step through the
        /// entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct LogEntryInt_t
        {
            public byte bLogType;
            /// <summary>
            /// Points to a zero-terminated byte string.
            /// </summary>
            public IntPtr pString;
            public IntPtr pData;
            public UInt16 wDataLen;
            /// <summary>
            /// Either DATATYPE_BUFFER or DATATYPE_VALUE; decides whether pData is copied in order
            /// or reversed.
            /// </summary>
            public byte bDataType;
        }

        /// <summary>
        /// Managed copy of a log entry, built by CallbackInt and handed to the user callback.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LogEntry_t
        {
            public string pString;
            public Byte[] pData;
            public eLogType bLogType;
        }

        public enum eLogOption
        {
            CATEGORY_ENTER = 1,
            CATEGORY_GEN = 2,
            CATEGORY_LEAVE = 3,
        }

        public enum eLogType
        {
            INFO = 0,
            ERROR = 1,
            WARN = 2,
            DEBUG = 3,
        }

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        public delegate void CallbackDelegate(IntPtr pDataParams, eLogOption bOption, LogEntry_t[] pLogEntries);
        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        private delegate void CallbackDelegateInt(IntPtr pDataParams, byte bOption, IntPtr pLogEntries, UInt16 wLogEntries);

        /// <summary>
        /// Register slot table given to the native side; Init allocates NumRegisterEntries of them
        /// and pins the array through the handle below so its address stays fixed while native code
        /// holds it.
        /// </summary>
        private RegisterEntryInt_t[] m_RegisterEntriesInt;
        private System.Runtime.InteropServices.GCHandle m_pRegisterEntriesInt;

        /// <summary>
        /// One pinned entry-array handle per registered component, in registration order; its
        /// length is the capacity set by Init.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle[] m_pLogEntriesArrays;

        /// <summary>
        /// Count of successful registrations, which is also the slot Register fills next.
        /// </summary>
        private int m_NumLogEntriesArrays;

        private const byte DATATYPE_BUFFER = 0x00;
        private const byte DATATYPE_VALUE = 0x01;

        /// <summary>
        /// Holds the delegate whose function pointer the native side calls, keeping it reachable
        /// for as long as this object lives.
        /// </summary>
        private CallbackDelegateInt m_LogCallbackInt;
        private CallbackDelegate m_LogCallback;

        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_Init")]
        private static extern UInt16 phLog_Init(IntPtr pLogCallback, IntPtr pRegisterEntries, UInt16 wNumRegisterEntries);

        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_Register")]
        private static extern UInt16 phLog_Register(IntPtr pDataParams, IntPtr pLogEntries, UInt16 wNumEntries);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_AddString")]
        private static extern void phLog_AddString(IntPtr pDataParams, byte bLogType, char[] pString);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_AddParam_Uint8")]
        private static extern void phLog_AddParam_Uint8(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_AddParam_Uint16")]
        private static extern void phLog_AddParam_Uint16(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_AddParam_Uint32")]
        private static extern void phLog_AddParam_Uint32(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_AddParam_Buffer")]
        private static extern void phLog_AddParam_Buffer(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam, UInt16 wLength);
        [DllImportAttribute("ObsariaRdLib.dll", EntryPoint = "phLog_Execute")]
        private static extern void phLog_Execute(IntPtr pDataParams, byte bOption);

        /// <summary>
        /// Converts one native batch into managed entries and forwards it; pLogEntries is advanced
        /// by the packed struct size after each read, so the entries must lie contiguously.
        /// </summary>
        private void CallbackInt(IntPtr pDataParams, byte bOption, IntPtr pLogEntries, UInt16 wLogEntries)
        {
            var LogEntries = new LogEntry_t[wLogEntries];

            byte bReadByte;
            int i;

            for (int j = 0; j < wLogEntries; j++)
            {
                LogEntryInt_t LogEntryNative = (LogEntryInt_t)Marshal.PtrToStructure(pLogEntries, typeof(LogEntryInt_t));
                pLogEntries = new IntPtr(pLogEntries.ToInt64() + Marshal.SizeOf(typeof(LogEntryInt_t)));

                // Copies the string byte by byte, turning each byte into the char with the same
                // code, until the terminating zero; a string whose first byte is zero leaves
                // pString null.
                i = 0;
                do
                {
                    bReadByte = Marshal.ReadByte(LogEntryNative.pString, i++);
                    if (bReadByte != 0x00)  // Account for '\0'
                        LogEntries[j].pString += (char)bReadByte;
                } while (bReadByte != 0x00);

                // With wDataLen of zero the array is empty and pData is never read.
                LogEntries[j].pData = new byte[LogEntryNative.wDataLen];

                if (LogEntryNative.bDataType == DATATYPE_BUFFER)
                {
                    for (i = 0; i < LogEntries[j].pData.Length; i++)
                    {
                        LogEntries[j].pData[i] = Marshal.ReadByte(LogEntryNative.pData, i);
                    }
                }
                else
                {
                    // A value entry is copied in reverse, so memory bytes 0x34 0x12 become {0x12,
                    // 0x34}: a little-endian number comes out most significant byte first.
                    int x = 0;
                    for (i = LogEntries[j].pData.Length; i > 0; i--)
                    {
                        LogEntries[j].pData[x++] = Marshal.ReadByte(LogEntryNative.pData, i-1);
                    }
                }

                // Type codes outside eLogType are kept as plain numbers in the enum.
                LogEntries[j].bLogType = (eLogType)LogEntryNative.bLogType;
            }

            m_LogCallback(pDataParams, (eLogOption)bOption, LogEntries);
        }

        /// <summary>
        /// The Add wrappers and Execute pass their arguments straight through; each ref byte
        /// parameter gives the native side the address of the caller's variable.
        /// </summary>
        public void AddString(IntPtr pDataParams, byte bLogType, char[] pString)
        {
            phLog_AddString(pDataParams, bLogType, pString);
        }
        public void AddParam_Uint8(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam)
        {
            phLog_AddParam_Uint8(pDataParams, bLogType, pName, ref pParam);
        }
        public void AddParam_Uint16(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam)
        {
            phLog_AddParam_Uint16(pDataParams, bLogType, pName, ref pParam);
        }
        public void AddParam_Uint32(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam)
        {
            phLog_AddParam_Uint32(pDataParams, bLogType, pName, ref pParam);
        }
        public void AddParam_Buffer(IntPtr pDataParams, byte bLogType, char[] pName, ref byte pParam, UInt16 wLength)
        {
            phLog_AddParam_Buffer(pDataParams, bLogType, pName, ref pParam, wLength);
        }
        public void Execute(IntPtr pDataParams, eLogOption bOption)
        {
            phLog_Execute(pDataParams, (byte)bOption);
        }

        /// <summary>
        /// With a callback, releases handles pinned by an earlier Init, allocates
        /// NumRegisterEntries register slots and as many entry-array handle slots, restarts the
        /// registration count at zero, and passes the native side pointers to CallbackInt and the
        /// pinned slot table.
        /// </summary>
        public Status_t Init(CallbackDelegate LogCallback, UInt16 NumRegisterEntries)
        {
            IntPtr pLogCallback;
            IntPtr pRegisterEntries;

            if (LogCallback != null)
            {
                // Freeing before reallocating lets Init run again without leaving the old arrays
                // pinned.
                if (m_pRegisterEntriesInt.IsAllocated)
                    m_pRegisterEntriesInt.Free();

                if (m_pLogEntriesArrays != null)
                {
                    foreach (GCHandle handle in m_pLogEntriesArrays)
                    {
                        if (handle.IsAllocated)
                            handle.Free();
                    }   
                }

                m_RegisterEntriesInt = new RegisterEntryInt_t[NumRegisterEntries];
                m_pRegisterEntriesInt = System.Runtime.InteropServices.GCHandle.Alloc(m_RegisterEntriesInt, System.Runtime.InteropServices.GCHandleType.Pinned);

                m_pLogEntriesArrays = new GCHandle[NumRegisterEntries];
                m_NumLogEntriesArrays = 0;

                // The pointer comes from the stored m_LogCallbackInt rather than a new delegate,
                // so the object the native side calls stays referenced.
                pLogCallback = Marshal.GetFunctionPointerForDelegate(m_LogCallbackInt);
                pRegisterEntries = m_pRegisterEntriesInt.AddrOfPinnedObject();

            }
            else
            {
                // A null callback sends zero pointers and a count of zero to the native side.
                pLogCallback = IntPtr.Zero;
                pRegisterEntries = IntPtr.Zero;
                NumRegisterEntries = 0;
            }

            // Stored after either branch, so a null callback also clears the managed target.
            m_LogCallback = LogCallback;
            return (Status_t)phLog_Init(pLogCallback, pRegisterEntries, NumRegisterEntries);
        }

        /// <summary>
        /// Finds the component's native parameter block by matching its direct base class only, so
        /// a type reaching one of these Generic classes through an intermediate class returns
        /// INVALID_PARAMETER; a null Component throws on GetType.
        /// </summary>
        public Status_t Register(object Component, int NumEntries)
        {
            IntPtr pComponent;
            Status_t Ret;

            if (Component.GetType().BaseType == typeof(BraviNor.Bal.Generic))
            {
                pComponent = ((BraviNor.Bal.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.Hal.Generic))
            {
                pComponent = ((BraviNor.Hal.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.CidManager.Generic))
            {
                pComponent = ((BraviNor.CidManager.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.CryptoRng.Generic))
            {
                pComponent = ((BraviNor.CryptoRng.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.CryptoSym.Generic))
            {
                pComponent = ((BraviNor.CryptoSym.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.KeyStore.Generic))
            {
                pComponent = ((BraviNor.KeyStore.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palEpcUid.Generic))
            {
                pComponent = ((BraviNor.palEpcUid.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palFelica.Generic))
            {
                pComponent = ((BraviNor.palFelica.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palI14443p3a.Generic))
            {
                pComponent = ((BraviNor.palI14443p3a.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.Iso14443p3bLayer.Generic))
            {
                pComponent = ((BraviNor.Iso14443p3bLayer.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palI14443p4.Generic))
            {
                pComponent = ((BraviNor.palI14443p4.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palI14443p4a.Generic))
            {
                pComponent = ((BraviNor.palI14443p4a.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palI18000p3m3.Generic))
            {
                pComponent = ((BraviNor.palI18000p3m3.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palI18092mPI.Generic))
            {
                pComponent = ((BraviNor.palI18092mPI.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.palMifare.Generic))
            {
                pComponent = ((BraviNor.palMifare.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.PalIso15693.Generic))
            {
                pComponent = ((BraviNor.PalIso15693.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alFelica.Generic))
            {
                pComponent = ((BraviNor.alFelica.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.Iso15693.Generic))
            {
                pComponent = ((BraviNor.Iso15693.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alI18000p3m3.Generic))
            {
                pComponent = ((BraviNor.alI18000p3m3.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alMfc.Generic))
            {
                pComponent = ((BraviNor.alMfc.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alMfdf.Generic))
            {
                pComponent = ((BraviNor.alMfdf.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.MifarePlus.Generic))
            {
                pComponent = ((BraviNor.MifarePlus.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alMful.Generic))
            {
                pComponent = ((BraviNor.alMful.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alP40CmdPriv.Generic))
            {
                pComponent = ((BraviNor.alP40CmdPriv.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alP40CmdPub.Generic))
            {
                pComponent = ((BraviNor.alP40CmdPub.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.Sli.Generic))
            {
                pComponent = ((BraviNor.Sli.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.alVca.Generic))
            {
                pComponent = ((BraviNor.alVca.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.dlAmp.Generic))
            {
                pComponent = ((BraviNor.dlAmp.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.dlMstAmpOsc.Generic))
            {
                pComponent = ((BraviNor.dlMstAmpOsc.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.dlOsci.Generic))
            {
                pComponent = ((BraviNor.dlOsci.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.dlRdFpga.Generic))
            {
                pComponent = ((BraviNor.dlRdFpga.Generic)Component).m_pDataParams;
            }
            else if (Component.GetType().BaseType == typeof(BraviNor.dlThstrm.Generic))
            {
                pComponent = ((BraviNor.dlThstrm.Generic)Component).m_pDataParams;
            }
            else
            {
                return new Status_t(Error_CompCode.LOG, Error_Param.INVALID_PARAMETER);
            }

            // A new pinned array of NumEntries native entries is allocated only while slots set by
            // Init remain.
            if (m_NumLogEntriesArrays < m_pLogEntriesArrays.Length)
            {
                m_pLogEntriesArrays[m_NumLogEntriesArrays] = System.Runtime.InteropServices.GCHandle.Alloc(new LogEntryInt_t[NumEntries], System.Runtime.InteropServices.GCHandleType.Pinned);
            }
            // NumEntries is sent as 16 bits, so 70000 reaches the native side as 4464.
            Ret = (Status_t)phLog_Register(pComponent, m_pLogEntriesArrays[m_NumLogEntriesArrays].AddrOfPinnedObject(), (UInt16)NumEntries);
            
            // Only a successful registration advances the count, so after a failure the next
            // Register uses the same slot index.
            if (Ret.Equals(new Status_t()))	//	Success
                m_NumLogEntriesArrays++;

            return Ret;
        }

        /// <summary>
        /// Creates the internal delegate once; every later Init reuses it.
        /// </summary>
        public Log()
        {
            m_LogCallbackInt = new CallbackDelegateInt(CallbackInt);
        }
        ~Log()
        {
            // Reset log
            phLog_Init(IntPtr.Zero, IntPtr.Zero, 0);

            // Freed only after the native reset above, so the native side has dropped the callback
            // and the pinned table before this memory can move.
            if (m_pRegisterEntriesInt.IsAllocated)
                m_pRegisterEntriesInt.Free();

            if (m_pLogEntriesArrays != null)
            {
                foreach (GCHandle handle in m_pLogEntriesArrays)
                {
                    if (handle.IsAllocated)
                        handle.Free();
                }
            }
        }
    }
}
