/*
 * Binds the native board functions at run time and wraps them for .NET callers. LoadLibAbS emits a
 * dynamic type with one P/Invoke method for each row of three parallel tables indexed by e_method.
 * CallAb and CallAbIp then find those methods by name and invoke them through reflection. Open
 * fills a pinned one-slot handle array that most later calls read through GetHLib, and IsValid
 * gates most calls on that handle being nonzero. Each wrapper moves its arguments into unmanaged
 * cells, makes the call, reads the results back and frees the temporary cells. Transfer calls
 * reuse preallocated length cells and one shared 1200-byte data block.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;

namespace ARMBoard
{
	/// <summary>
	/// Each instance owns its own dynamic type, native handle slot and unmanaged buffers; the
	/// finalizer releases the buffers and the pin on the handle slot.
	/// </summary>
	public class LibAbS: ILibAbS
	{
		/// <summary>
		/// Each value is an index into method_name_list, method_ret_type_list and
		/// method_argtype_list, so this order must match all three tables; e.g. DutTx = 22 selects
		/// "phRpc_H_DutTx" and the argument row (IntPtr, IntPtr[], IntPtr).
		/// </summary>
		private enum e_method
		{
			Open = 0,
			Close,
			SetTimeout,
			GetCompatibilityInfo,
			GetLastError,
			GetErrorText,
			GetHostErrorText,
			HostIoCtl,
			GetHostInfo,
			SetCommParam,
			GetDeviceInfo,
			CtrlDeviceDiag,
			SetDeviceMode,
			GetDeviceCtInfo,
			EE,
			EECfg,
			StartTestSw,
			StopTestSw,
			DataExchangeTestSw,
			DutInit,
			DutGetMode,
			DutRx,
			DutTx,
			DutTRx,
			DevIoCtl,
			DevIoLineCtl,
			DutSetMinIOMode,
			AdcGetValue,
			DacSetValue,
			DacSetWave,
			DaqGetVRef,
			DaqSetVRef,
			DaqSetGain,
			DaqGetGain,
		}

		/// <summary>
		/// Most wrappers start from AB_NOK and replace it with the native status only when IsValid
		/// passes, so a call made before Open returns 1 without reaching native code.
		/// </summary>
		private const byte AB_OK = 0;
		private const byte AB_NOK = 1;
		/// <summary>
		/// Default option value that the shorter IoCtl overloads pass in through ctrlOpt; whatever
		/// the native side writes back to it is discarded.
		/// </summary>
		private const uint SECTION_NOT_USED = 0xFFFFFFFF;
		/// <summary>
		/// Interface selectors passed as ioFn: the no-argument DutInit uses IOF_OFF, the devAddr
		/// overload IOF_I2C, the clock polarity/phase overload IOF_SPI and the speed-only overload
		/// IOF_UART.
		/// </summary>
		private const byte IOF_OFF = 0;
		private const byte IOF_I2C = 1;
		private const byte IOF_SPI = 2;
		private const byte IOF_UART = 3;
		/// <summary>
		/// DutGetMode tests this bit to decide which of its two successive reads is the extended
		/// mode word.
		/// </summary>
		private const uint IO_DIALOGUE_EXTENDED_MASK = 0x80000000;
		/// <summary>
		/// All-ones fill values used for IoStatus when no handle is open, so callers get a
		/// recognisable unknown status instead of zeros.
		/// </summary>
		private const ushort IOSTAT_ERROR_Cs_INI = 0xFFFF;
		private const ushort IOSTAT_ERROR_Ci_INI = 0xFFFF;
		private const ushort IOSTAT_ERROR_LTx_INI = 0xFFFF;
		private const ushort IOSTAT_ERROR_LRx_INI = 0xFFFF;
		private const byte IOSTAT_ERROR_HS_INI = 0xFF;
		/// <summary>
		/// EE copies eeBuf to native memory before the call only for CMD_EE_IN, and copies native
		/// data back into eeBuf after the call only for CMD_EE_OUT.
		/// </summary>
		private const byte CMD_EE_OUT = 0;
		private const byte CMD_EE_IN = 1;
		/// <summary>
		/// Size in bytes of the shared block MXBufAux and the cap on every Tx/Rx length; e.g. a
		/// 2000-byte txBuf sends only its first 1200 bytes.
		/// </summary>
		private const ushort MAX_HOST_RSVD_BUF_LENGTH_EA123 = 1200;

		/// <summary>
		/// One-slot array pinned by GCLibHandle; Open passes the whole array so the native side can
		/// store the handle in slot 0, which GetHLib reads afterwards.
		/// </summary>
		private IntPtr[] LibHandle;
		GCHandle GCLibHandle;
		/// <summary>
		/// One-slot pointer arrays passed as IntPtr[]; all three start out pointing at MXBufAux, so
		/// Tx, Rx and exchange data share one block and each call overwrites what the previous call
		/// left there.
		/// </summary>
		IntPtr[] MTxBuf, MRxBuf, MXBuf;
		/// <summary>
		/// Two-byte unmanaged length cells, replaced by fresh allocations in AllocateResources;
		/// each is written with the requested count before a call and read back after it as the
		/// native count.
		/// </summary>
		IntPtr MTxBufLen = new IntPtr();
		IntPtr MRxBufLen = new IntPtr();
		IntPtr MXBufLen = new IntPtr();
		/// <summary>
		/// The shared 1200-byte block; CtrlDeviceDiag points MXBuf[0] back at it after every call.
		/// </summary>
		IntPtr MXBufAux = new IntPtr();


		// internal data
		private Type i_class = null;

		/// <summary>
		/// Native export names, one per e_method value; LoadLibAbS declares a P/Invoke method under
		/// each name, and CallAb looks the method up by the same string.
		/// </summary>
		static readonly string[] method_name_list = new string[]{
			"phRpc_H_Open",
			"phRpc_H_Close",
			"phRpc_H_SetTimeout",
			"phRpc_H_GetCompatibilityInfo",
			"phRpc_H_GetLastError",
			"phRpc_H_GetErrorText",
			"phRpc_H_GetHostErrorText",
			"phRpc_H_HostIoCtl",
			"phRpc_H_GetHostInfo",
			"phRpc_H_SetCommParam",
			"phRpc_H_GetDeviceInfo",
			"phRpc_H_CtrlDeviceDiag",
			"phRpc_H_SetDeviceMode",
			"phRpc_H_GetDeviceCtInfo",
			"phRpc_H_EE",
			"phRpc_H_EECfg",
			"phRpc_H_StartTestSw",
			"phRpc_H_StopTestSw",
			"phRpc_H_DataExchangeTestSw",
			"phRpc_H_DutInit",
			"phRpc_H_DutGetMode",
			"phRpc_H_DutRx",
			"phRpc_H_DutTx",
			"phRpc_H_DutTRx",
			"phRpc_H_DevIoCtl",
			"phRpc_H_DevIoLineCtl",
			"phRpc_H_DutSetMinIOMode",
			"phRpc_H_AdcGetValue",
			"phRpc_H_DacSetValue",
			"phRpc_H_DacSetWave",
			"phRpc_H_DaqGetVRef",
			"phRpc_H_DaqSetVRef",
			"phRpc_H_DaqSetGain",
			"phRpc_H_DaqGetGain",
							   };

		/// <summary>
		/// Return type for each export in the same order; only the two error-text exports return
		/// IntPtr and are read through CallAbIp, while the others return a byte status read by
		/// CallAb.
		/// </summary>
		static readonly Type[] method_ret_type_list = new Type[] {
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(IntPtr),
														typeof(IntPtr),

														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
														typeof(byte),
													  };

		/// <summary>
		/// Parameter types for each export. An IntPtr[] parameter marshals as a pointer to its
		/// first element, so native code can write a pointer back into slot 0 (the handle in Open,
		/// data pointers in EE and the info calls). The object[] each wrapper builds must match its
		/// row, or Invoke throws.
		/// </summary>
		static readonly Type[][] method_argtype_list = new Type[][]{
			new Type[]{typeof(IntPtr[]), typeof(string), typeof(byte)},
			new Type[]{typeof(IntPtr[])},
			new Type[]{typeof (IntPtr), typeof (ushort)},
			new Type[]{typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[])},
			new Type[]{typeof (IntPtr)},
			new Type[]{typeof (IntPtr)},

			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr), typeof (byte)},
			new Type[]{typeof (IntPtr), typeof (byte)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (ushort), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte)},
			new Type[]{typeof (IntPtr), typeof (uint), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (uint), typeof (byte), typeof (byte)},
			new Type[]{typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr[]), typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (IntPtr), typeof (byte)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (int)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (uint), typeof (int), typeof (int)},
			new Type[]{typeof (IntPtr), typeof (IntPtr)},
			new Type[]{typeof (IntPtr), typeof (uint)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (int)},
			new Type[]{typeof (IntPtr), typeof (byte), typeof (byte), typeof (IntPtr)},
												};

		/// <summary>
		/// Builds the bindings for the named library file and allocates the buffers; no native
		/// function runs until a bound method is first invoked.
		/// </summary>
		public LibAbS(string libName)
		{
			Init(libName);
		}

		/// <summary>
		/// Chooses the library file by pointer size: a 4-byte IntPtr selects the 32-bit file and an
		/// 8-byte IntPtr selects the x64 file.
		/// </summary>
		public LibAbS()
		{
			string libName = "";
			switch (IntPtr.Size) {
				case 4:	libName = "ARMBoard.dll"; break;
				case 8:	libName = "ARMBoard_x64.dll"; break;
				default: throw new Exception("Internal Error: Neither 32 bit nor 64 bit platform detected.");
			}

			Init(libName);
		}

		/// <summary>
		/// Frees the unmanaged cells and the pin but never calls Close.
		/// </summary>
		~LibAbS()
		{
			FreeResources();
		}

		/// <summary>
		/// Both constructors call this. LoadLibAbS must build i_class before anything is invoked,
		/// and AllocateResources sets up the buffers and the zero handle that IsValid checks.
		/// </summary>
		public void Init(string libName)
		{
			LoadLibAbS(libName);
			AllocateResources();
		}

		/// <summary>
		/// Passes the pinned LibHandle array rather than GetHLib() so the native side can fill slot
		/// 0. The third argument is the name length, 0 for null. Any exception from the call,
		/// including a missing library or export, is rethrown with a fixed prefix. A handle still
		/// zero afterwards also throws, so a normal return always leaves a nonzero handle.
		/// </summary>
		public byte Open(string devName)
		{
			byte ret;
			object[] mParms = new object[] { LibHandle, devName, (byte)((devName != null) ? devName.Length : 0) };
			try
			{
				ret = CallAb(e_method.Open, mParms);
			}
			catch (Exception e)
			{
				throw new Exception("CANNOT OPEN ARM BOARD LIBRARY. Reason: " + e.ToString());
			}

			if (!IsValid())
			{
				throw new Exception("THE ARM BOARD LIBRARY HANDLE IS NOT VALID.");
			}

			return ret;
		}

		/// <summary>
		/// Returns 0 without a native call if no handle was set, and turns any exception from the
		/// call into AB_NOK. Slot 0 is not cleared here, so IsValid still returns true after Close.
		/// </summary>
		public byte Close()
		{
			byte ret = 0;
			if (IsValid())
			{
				
				object[] mParms = new object[] { LibHandle };
				try
				{
					ret = CallAb(e_method.Close, mParms);
				}
				catch (Exception)
				{
					ret = AB_NOK;
				}
			}

			return ret;
		}

		public byte SetTimeout(ushort timeoutMilliseconds)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				// Like most calls after Open, this passes the handle value from slot 0 rather than
				// the array.
				object[] mParms = new object[] { GetHLib(), timeoutMilliseconds };
				ret = CallAb(e_method.SetTimeout, mParms);
			}

			return ret;
		}

		/// <summary>
		/// Passes a one-byte cell seeded with 0 for the native side to fill; the byte read back
		/// becomes cptLvl, which stays 0 when no handle is open.
		/// </summary>
		public byte GetCompatibilityInfo(out byte cptLvl)
		{
			byte ret = AB_NOK, compatibilityLevel = 0;

			if (IsValid())
			{
				IntPtr tmpPtr = Marshal.AllocHGlobal(Marshal.SizeOf(compatibilityLevel));
				Marshal.WriteByte(tmpPtr, compatibilityLevel);

				object[] mParms = new object[] { GetHLib(), tmpPtr };

				ret = CallAb(e_method.GetCompatibilityInfo, mParms);
				compatibilityLevel = Marshal.ReadByte(tmpPtr);

				Marshal.FreeHGlobal(tmpPtr);
				cptLvl = compatibilityLevel;
			}
			else
			{
				ret = AB_NOK;
			}

			cptLvl = compatibilityLevel;
			return ret;
		}

		public byte GetLastError(out IoStatus ioStatus)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				// The native call writes a pointer to its status struct into tmpRet[0], and the
				// struct is copied out from that address below.
				IntPtr[] tmpRet = new IntPtr[1];
				object[] mParms = new object[] { GetHLib(), tmpRet };
				ret = CallAb(e_method.GetLastError, mParms);

				IoStatusS tmpIoStatus;
				tmpIoStatus.Ci = IOSTAT_ERROR_Ci_INI;
				tmpIoStatus.Cs = IOSTAT_ERROR_Cs_INI;
				tmpIoStatus.LRx = IOSTAT_ERROR_LRx_INI;
				tmpIoStatus.LTx = IOSTAT_ERROR_LTx_INI;
				tmpIoStatus.Hs = IOSTAT_ERROR_HS_INI;

				tmpIoStatus = (IoStatusS)Marshal.PtrToStructure(tmpRet[0], typeof(IoStatusS));

				// Only Cs, Ci and Hs reach the returned IoStatus; the LTx and LRx fields read from
				// native memory are dropped.
				ioStatus = new IoStatus(tmpIoStatus.Cs, tmpIoStatus.Ci,
										tmpIoStatus.Hs);
			}
			else
			{
				ioStatus = new IoStatus(IOSTAT_ERROR_Cs_INI, IOSTAT_ERROR_Ci_INI,
										IOSTAT_ERROR_HS_INI);
			}

			return ret;
		}

		/// <summary>
		/// Packs the caller's IoStatus into an unmanaged IoStatusS with zeroed lengths and passes
		/// only that pointer, with no handle. The returned pointer is read as a null-terminated
		/// ANSI string. Without an open handle it returns "" and makes no call.
		/// </summary>
		public string GetErrorText(IoStatus ioStatus)
		{
			string ret;
			if (IsValid())
			{
				IntPtr tmpRet;
				IoStatusS tmpIoStatus;
				tmpIoStatus.Cs = ioStatus.CommStatus;
				tmpIoStatus.Ci = ioStatus.CommIncidents;
				tmpIoStatus.Hs = ioStatus.PcLibStatus;
				tmpIoStatus.LTx = 0;
				tmpIoStatus.LRx = 0;

				IntPtr ioStatPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tmpIoStatus));
				Marshal.StructureToPtr(tmpIoStatus, ioStatPtr, true);

				object[] mParms = new object[] { ioStatPtr };
				tmpRet = CallAbIp(e_method.GetErrorText, mParms);
				ret = Marshal.PtrToStringAnsi(tmpRet);
				Marshal.FreeHGlobal(ioStatPtr);
			}
			else
			{
				ret = "";
			}
			return ret;
		}

		/// <summary>
		/// Uses the same marshalling as GetErrorText but calls the host-side text export.
		/// </summary>
		public string GetHostErrorText(IoStatus ioStatus)
		{
			string ret;
			if (IsValid())
			{
				IntPtr tmpRet;
				IoStatusS tmpIoStatus;
				tmpIoStatus.Cs = ioStatus.CommStatus;
				tmpIoStatus.Ci = ioStatus.CommIncidents;
				tmpIoStatus.Hs = ioStatus.PcLibStatus;
				tmpIoStatus.LTx = 0;
				tmpIoStatus.LRx = 0;

				IntPtr ioStatPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tmpIoStatus));
				Marshal.StructureToPtr(tmpIoStatus, ioStatPtr, true);

				object[] mParms = new object[] { ioStatPtr };
				tmpRet = CallAbIp(e_method.GetHostErrorText, mParms);
				ret = Marshal.PtrToStringAnsi(tmpRet);
				Marshal.FreeHGlobal(ioStatPtr);
			}
			else
			{
				ret = "";
			}
			return ret;
		}

		public byte HostIoCtl(byte ctrlMj, byte ctrlMn)
		{
			uint ctrlOpt = SECTION_NOT_USED;
			return HostIoCtl(ctrlMj, ctrlMn, ref ctrlOpt);
		}

		/// <summary>
		/// ctrlOpt goes both ways: IoCtlAux writes it into a 4-byte cell and replaces it with the
		/// value the native side leaves there.
		/// </summary>
		public byte HostIoCtl(byte ctrlMj, byte ctrlMn, ref uint ctrlOpt)
		{
			return IoCtlAux(ctrlMj, ctrlMn, ref ctrlOpt, e_method.HostIoCtl);
		}

		public byte GetHostInfo(byte infoType, out uint infoNum, out byte[] infoBuf)
		{
			return GetDHInfo(infoType, out infoNum, out infoBuf, e_method.GetHostInfo);
		}

		/// <summary>
		/// Wraps the raw count and bytes in HostInfo; without a handle these are 0 and an empty
		/// array.
		/// </summary>
		public byte GetHostInfo(byte infoType, out HostInfo hostInfo)
		{
			uint infoNum = 0;
			byte[] infoBuf = null;
			byte ret = GetHostInfo(infoType, out infoNum, out infoBuf);
			hostInfo = new HostInfo(infoNum, infoBuf);

			return ret;
		}

		/// <summary>
		/// Returns the native status directly; this wrapper has no IsValid gate, so it passes
		/// whatever slot 0 holds.
		/// </summary>
		public byte SetCommParam()
		{
			byte ret = AB_OK;

			object[] mParms = new object[] { GetHLib() };
			ret = CallAb(e_method.SetCommParam, mParms);

			return ret;
		}

		public byte GetDeviceInfo(byte infoType, out uint infoNum, out byte[] infoBuf)
		{
			return GetDHInfo(infoType, out infoNum, out infoBuf, e_method.GetDeviceInfo);
		}

		public byte GetDeviceInfo(byte infoType, out DeviceInfo devInfo)
		{
			uint infoNum = 0;
			byte[] infoBuf = null;
			byte ret = GetDeviceInfo(infoType, out infoNum, out infoBuf);
			devInfo = new DeviceInfo(infoNum, infoBuf);

			return ret;
		}

		/// <summary>
		/// Request and response share the MXBuf block. Up to 256 request bytes are copied in, and
		/// MXBufLen carries the request length in and the response length out. On AB_OK a new
		/// resBuf gets up to 256 response bytes. E.g. a 300-byte reqBuf sends 256, and a reported
		/// length of 400 yields a 256-byte resBuf. On failure resBuf is left as the caller passed
		/// it.
		/// </summary>
		public byte CtrlDeviceDiag(byte[] reqBuf, ref byte[] resBuf, byte diagJob)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				ushort MXBufLenTmp = 0;
				if (reqBuf != null)
				{
					MXBufLenTmp = (ushort)((reqBuf.Length > 256) ?
											256 : reqBuf.Length);
					Marshal.Copy(reqBuf, 0, MXBuf[0], MXBufLenTmp);
				}
				else
				{
					MXBufLenTmp = 0;
					// With no request, slot 0 is set to zero so the native side gets a null data
					// pointer. Slot 0 is set back to the shared block after the call.
					MXBuf[0] = (IntPtr)0;
				}
				Marshal.WriteInt16(MXBufLen, (short)MXBufLenTmp);

				object[] mParms = new object[] { GetHLib(), MXBuf, MXBufLen, diagJob };
				ret = CallAb(e_method.CtrlDeviceDiag, mParms);

				if (ret == AB_OK)
				{
					ushort i;
					i = (ushort)Marshal.ReadInt16(MXBufLen);
					i = (i > 256) ?
						(ushort)256 : i;

					resBuf = new byte[i];
					Marshal.Copy(MXBuf[0], resBuf, 0, i);
				}
				// Runs on every path, so the zero set by the null-request branch never carries
				// over into the next call that uses MXBuf.
				MXBuf[0] = MXBufAux;
			}

			return ret;
		}

		public byte SetDeviceMode(byte deviceMode)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), deviceMode };
				ret = CallAb(e_method.SetDeviceMode, mParms);
			}
			return ret;
		}
		public byte GetDeviceCtInfo(byte infoType, out uint infoNum, out byte[] infoBuf)
		{
			return GetDHInfo(infoType, out infoNum, out infoBuf, e_method.GetDeviceCtInfo);
		}

		public byte GetDeviceCtInfo(byte infoType, out DeviceCtInfo devInfo)
		{
			uint infoNum = 0;
			byte[] infoBuf = null;
			byte ret = GetDeviceCtInfo(infoType, out infoNum, out infoBuf);
			devInfo = new DeviceCtInfo(infoNum, infoBuf);

			return ret;
		}

		/// <summary>
		/// Moves up to min(eeBuf.Length, 255) bytes at eeAddr, and eeBuf must not be null. For
		/// CMD_EE_IN the data goes into a temporary block whose address is placed in eeBufPtr[0].
		/// For CMD_EE_OUT slot 0 starts at zero, and the native side supplies the data pointer and
		/// count. E.g. a 16-byte eeBuf seeds the length cell with 16.
		/// </summary>
		public byte EE(byte eeCmd, ushort eeAddr, byte[] eeBuf)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				byte eeBufLen = (byte)((eeBuf.Length > 255) ?
										255 : eeBuf.Length);

				IntPtr[] eeBufPtr = new IntPtr[1];
				// only in cmd on write
				IntPtr tmpBufPtr = Marshal.AllocHGlobal((int)eeBufLen);

				switch (eeCmd)
				{
					case CMD_EE_IN:
						Marshal.Copy(eeBuf, 0, tmpBufPtr, eeBufLen);
						eeBufPtr[0] = tmpBufPtr;
						break;

					case CMD_EE_OUT:
					default:
						break;
				}


				IntPtr eeBufLenPtr = Marshal.AllocHGlobal(Marshal.SizeOf(eeBufLen));
				Marshal.WriteByte(eeBufLenPtr, eeBufLen);

				object[] mParms = new object[] { GetHLib(), eeCmd, eeAddr, eeBufPtr, eeBufLenPtr };
				ret = CallAb(e_method.EE, mParms);

				// Only CMD_EE_OUT copies data back, using the count the native side wrote to the
				// length cell; other commands leave eeBuf unchanged.
				switch (eeCmd)
				{
					case CMD_EE_OUT:
						eeBufLen = Marshal.ReadByte(eeBufLenPtr);
						Marshal.Copy(eeBufPtr[0], eeBuf, 0, eeBufLen);
						break;
				}

				Marshal.FreeHGlobal(tmpBufPtr);
				Marshal.FreeHGlobal(eeBufLenPtr);
			}

			return ret;
		}

		public byte EECfg(byte eeCmd)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), eeCmd };
				ret = CallAb(e_method.EECfg, mParms);
			}

			return ret;
		}

		/// <summary>
		/// startStatus is the host status byte the native side writes into a cell, separate from
		/// the returned call status.
		/// </summary>
		public byte StartTestSw(uint startParam, out byte startStatus)
		{
			return StartStopTestSw(true, startParam, out startStatus);
		}

		/// <summary>
		/// The stop path ignores startParam; StartStopTestSw calls the two-argument stop export
		/// instead.
		/// </summary>
		public byte StopTestSw(out byte stopStatus)
		{
			uint startParam = 0;
			return StartStopTestSw(false, startParam, out stopStatus);
		}

		/// <summary>
		/// Uses the same exchange as DutTRx on the test-software export; txLength is taken by value
		/// here, so the Tx count the native side reports is discarded.
		/// </summary>
		public byte DataExchangeTestSw(byte[] txBuf, ushort txLength,
									   byte[] rxBuf, ref ushort rxLength)
		{
			return TRxAux(txBuf, ref txLength, rxBuf, ref rxLength, e_method.DataExchangeTestSw);
		}

		/// <summary>
		/// Sends the whole txBuf, which TRxAux caps at 1200 bytes; txBuf must not be null.
		/// </summary>
		public byte DataExchangeTestSw(byte[] txBuf, byte[] rxBuf, ref ushort rxLength)
		{
			ushort txLength = (ushort)txBuf.Length;
			return DataExchangeTestSw(txBuf, txLength, rxBuf, ref rxLength);
		}

		public byte DutInit(uint devSpeed, byte clkPol, byte clkPha)
		{
			return DutInit(IOF_SPI, 0, devSpeed, clkPol, clkPha);
		}

		public byte DutInit(byte devAddr, uint devSpeed)
		{
			return DutInit(IOF_I2C, devAddr, devSpeed, 0, 0);
		}

		public byte DutInit(uint devSpeed)
		{
			return DutInit(IOF_UART, 0, devSpeed, 0, 0);
		}

		/// <summary>
		/// Selects IOF_OFF with a fixed speed argument of 100000 and zero address and clock
		/// settings.
		/// </summary>
		public byte DutInit()
		{
			return DutInit(IOF_OFF, 0, 100000, 0, 0);
		}

		/// <summary>
		/// Passes all five settings by value; the overloads above fill the fields their interface
		/// doesn't use with 0.
		/// </summary>
		public byte DutInit(byte ioFn, byte devAddr, uint devSpeed, byte clkPol, byte clkPha)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), ioFn, devAddr, devSpeed, clkPol, clkPha };
				ret = CallAb(e_method.DutInit, mParms);
			}
			return ret;
		}

		public byte DutGetMode(out uint ifMode)
		{
			uint ifModeExtended;
			byte ret = DutGetMode(out ifMode, out ifModeExtended);

			return ret;
		}

		/// <summary>
		/// Reads the mode twice through DutGetModeAux. The read with IO_DIALOGUE_EXTENDED_MASK set
		/// becomes ifModeExtended. Otherwise the values swap so the first read is taken as
		/// extended. E.g. reads 0x80000010 then 0x2 give basic 0x2 and extended 0x80000010. Both
		/// statuses are summed, so any nonzero sum returns AB_NOK.
		/// </summary>
		public byte DutGetMode(out uint ifModeBasic, out uint ifModeExtended)
		{
			byte ret = AB_OK;
			
			ret += DutGetModeAux(out ifModeBasic);
			uint tmp;
			ret += DutGetModeAux(out tmp);

			if ((tmp & IO_DIALOGUE_EXTENDED_MASK) != 0)
			{
				ifModeExtended = tmp;
			}
			else
			{
				ifModeExtended = ifModeBasic;
				ifModeBasic = tmp;
			}

			return ((ret > 0) ? AB_NOK : AB_OK);
		}

		/// <summary>
		/// Requests min(rxLength, rxBuf.Length, 1200) bytes. The native count read from MRxBufLen
		/// is clamped to that request before copying out of the shared block. E.g. rxLength 50 with
		/// a 2000-byte rxBuf requests 50, and a reported 80 copies only 50. rxLength is updated
		/// even when the status is AB_NOK.
		/// </summary>
		public byte DutRx(byte[] rxBuf, ref ushort rxLength)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				ushort mRxBufLenTmp = (ushort)((rxLength > rxBuf.Length) ?
												rxBuf.Length : rxLength);
				mRxBufLenTmp = ((mRxBufLenTmp > MAX_HOST_RSVD_BUF_LENGTH_EA123) ?
								MAX_HOST_RSVD_BUF_LENGTH_EA123 : mRxBufLenTmp);
				Marshal.WriteInt16(MRxBufLen, (short)mRxBufLenTmp);
				object[] mParms = new object[] { GetHLib(), MRxBuf, MRxBufLen };
				ret = CallAb(e_method.DutRx, mParms);

				ushort tmpReturnLength;
				tmpReturnLength = (ushort)Marshal.ReadInt16(MRxBufLen);
				tmpReturnLength = ((tmpReturnLength > mRxBufLenTmp)
									 ? mRxBufLenTmp : tmpReturnLength);

				if (tmpReturnLength > 0)
				{
					Marshal.Copy(MRxBuf[0], rxBuf, 0, tmpReturnLength);
				}
				rxLength = tmpReturnLength;
			}

			return ret;
		}

		public byte DutTx(byte[] txBuf)
		{
			ushort txLength = (ushort)txBuf.Length;
			return DutTx(txBuf, ref txLength);
		}

		/// <summary>
		/// Copies min(txLength, txBuf.Length, 1200) bytes into the shared block. After the call,
		/// the block is copied back over txBuf for the count the native side reports, clamped to
		/// what was sent, and txLength returns that count.
		/// </summary>
		public byte DutTx(byte[] txBuf, ref ushort txLength)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				ushort mTxBufLenTmp = (ushort)((txLength > txBuf.Length) ?
												txBuf.Length : txLength);
				mTxBufLenTmp = ((mTxBufLenTmp > MAX_HOST_RSVD_BUF_LENGTH_EA123) ?
								MAX_HOST_RSVD_BUF_LENGTH_EA123 : mTxBufLenTmp);
				Marshal.WriteInt16(MTxBufLen, (short)mTxBufLenTmp);

				// need to pass data from txBuf to MTxBuf
				Marshal.Copy(txBuf, 0, MTxBuf[0], mTxBufLenTmp);
				object[] mParms = new object[] { GetHLib(), MTxBuf, MTxBufLen };
				ret = CallAb(e_method.DutTx, mParms);

				ushort tmpUshort;
				// The same length cell that carried the send count in now holds the native count.
				tmpUshort = (ushort)Marshal.ReadInt16(MTxBufLen);
				tmpUshort = ((tmpUshort > mTxBufLenTmp) ? mTxBufLenTmp : tmpUshort);
				Marshal.Copy(MTxBuf[0], txBuf, 0, tmpUshort);
				txLength = tmpUshort;
			}
			return ret;
		}
		
		public byte DutTRx(byte[] txBuf, byte[] rxBuf, ref ushort rxLength)
		{
			ushort txLength = (ushort)txBuf.Length;
			return DutTRx(txBuf, ref txLength, rxBuf, ref rxLength);
		}

		public byte DutTRx(byte[] txBuf, ref ushort txLength, byte[] rxBuf, ref ushort rxLength)
		{
			return TRxAux(txBuf, ref txLength, rxBuf, ref rxLength, e_method.DutTRx);
		}

		/// <summary>
		/// Sends SECTION_NOT_USED as the option and discards the value returned in it.
		/// </summary>
		public byte DevIoCtl(byte ctrlMj, byte ctrlMn)
		{
			uint ctrlOpt = SECTION_NOT_USED;
			return DevIoCtl(ctrlMj, ctrlMn, ref ctrlOpt);
		}

		public byte DevIoCtl(byte ctrlMj, byte ctrlMn, ref uint ctrlOpt)
		{
			return IoCtlAux(ctrlMj, ctrlMn, ref ctrlOpt, e_method.DevIoCtl);
		}

		public byte DevIoLineCtl(byte ctrlMj, byte ctrlAction)
		{
			uint ctrlOpt = SECTION_NOT_USED;
			return DevIoLineCtl(ctrlMj, ctrlAction, ref ctrlOpt);
		}

		public byte DevIoLineCtl(byte ctrlMj, byte ctrlAction, ref uint ctrlOpt)
		{
			return IoCtlAux(ctrlMj, ctrlAction, ref ctrlOpt, e_method.DevIoLineCtl);
		}

		/// <summary>
		/// altAddr travels in and out through a one-byte cell, and activationState is sent as 1 or
		/// 0.
		/// </summary>
		public byte DutSetMinIOMode(ref byte altAddr, bool activationState)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				IntPtr altAddrPtr = Marshal.AllocHGlobal(Marshal.SizeOf(altAddr));
				Marshal.WriteByte(altAddrPtr, altAddr);

				byte minIO = (byte)((activationState) ? 1 : 0);

				object[] mParms = new object[] { GetHLib(), altAddrPtr, minIO };
				ret = CallAb(e_method.DutSetMinIOMode, mParms);

				altAddr = Marshal.ReadByte(altAddrPtr);
				Marshal.FreeHGlobal(altAddrPtr);
			}
			return ret;
		}

		/// <summary>
		/// daqVal's current value seeds a 4-byte cell, and the value the native side leaves there
		/// replaces it.
		/// </summary>
		public byte AdcGetValue(byte channelID, ref int daqVal)
		{
			byte ret = AB_NOK;

			if (IsValid())
			{
				IntPtr daqValPtr = Marshal.AllocHGlobal(Marshal.SizeOf(daqVal));
				Marshal.WriteInt32(daqValPtr, daqVal);

				object[] mParms = new object[] { GetHLib(), channelID, daqValPtr };
				ret = CallAb(e_method.AdcGetValue, mParms);

				daqVal = Marshal.ReadInt32(daqValPtr);
				Marshal.FreeHGlobal(daqValPtr);
			}

			return ret;
		}

		public byte DacSetValue(byte channelID, int newValue)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), channelID, newValue };
				ret = CallAb(e_method.DacSetValue, mParms);
			}
			return ret;
		}

		public byte DacSetWave(byte channelID, byte waveType, uint waveFrequency,
						int waveAmplitude, int waveOffset)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), channelID, waveType, waveFrequency, waveAmplitude, waveOffset };
				ret = CallAb(e_method.DacSetWave, mParms);
			}
			return ret;
		}

		/// <summary>
		/// The uint travels through WriteInt32 and ReadInt32 casts that keep all 32 bits; e.g.
		/// 0xFFFFFFFF is written as -1 and reads back as 0xFFFFFFFF.
		/// </summary>
		public byte DaqGetVRef(ref uint vrefVal)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				IntPtr vrefValPtr = Marshal.AllocHGlobal(Marshal.SizeOf(vrefVal));
				Marshal.WriteInt32(vrefValPtr, (int)vrefVal);

				object[] mParms = new object[] { GetHLib(), vrefValPtr };
				ret = CallAb(e_method.DaqGetVRef, mParms);

				vrefVal = (uint)Marshal.ReadInt32(vrefValPtr);
				Marshal.FreeHGlobal(vrefValPtr);
			}
			return ret;
		}

		public byte DaqSetVRef(uint vrefVal)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), vrefVal };
				ret = CallAb(e_method.DaqSetVRef, mParms);
			}
			return ret;
		}

		public byte DaqSetGain(byte hwType, byte channelID, int gainVal)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				object[] mParms = new object[] { GetHLib(), hwType, channelID, gainVal };
				ret = CallAb(e_method.DaqSetGain, mParms);
			}
			return ret;
		}

		/// <summary>
		/// gainVal is seeded into a 4-byte cell and replaced by the native result, as in
		/// AdcGetValue.
		/// </summary>
		public byte DaqGetGain(byte hwType, byte channelID, ref int gainVal)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				IntPtr gainValPtr = Marshal.AllocHGlobal(Marshal.SizeOf(gainVal));
				Marshal.WriteInt32(gainValPtr, gainVal);

				object[] mParms = new object[] { GetHLib(), hwType, channelID, gainValPtr };
				ret = CallAb(e_method.DaqGetGain, mParms);

				gainVal = Marshal.ReadInt32(gainValPtr);
				Marshal.FreeHGlobal(gainValPtr);
			}
			return ret;
		}

		/// <summary>
		/// These return the bound DutTx/DutRx methods so a caller can invoke them directly; that
		/// caller must then build arguments matching method_argtype_list and do its own
		/// marshalling.
		/// </summary>
		public MethodInfo GetTxM()
		{
			return i_class.GetMethod(method_name_list[(int)e_method.DutTx]);
		}
		public MethodInfo GetRxM()
		{
			return i_class.GetMethod(method_name_list[(int)e_method.DutRx]);
		}

		/// <summary>
		/// Reads slot 0 on each call, so it sees the handle the native Open wrote, which is
		/// IntPtr.Zero before Open.
		/// </summary>
		public IntPtr GetHLib()
		{
			IntPtr tmpRet = LibHandle[0];
			return tmpRet;
		}

		#region internal method

		/// <summary>
		/// Called once from Init. The three length cells are two bytes each to match the
		/// WriteInt16/ReadInt16 calls in the transfer methods, and all buffer slots start at the
		/// shared block.
		/// </summary>
		private void AllocateResources()
		{
			// global variables
			MTxBuf = new IntPtr[1];
			MRxBuf = new IntPtr[1];
			MXBuf = new IntPtr[1];

			MTxBufLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ushort)));
			MRxBufLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ushort)));
			MXBufLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ushort)));
			MXBufAux = Marshal.AllocHGlobal(MAX_HOST_RSVD_BUF_LENGTH_EA123);

			MTxBuf[0] = MXBufAux;
			MRxBuf[0] = MXBufAux;
			MXBuf[0] = MXBufAux;

			LibHandle = new IntPtr[1];
			// Pinning keeps LibHandle at a fixed address so the pointer handed to Open stays
			// valid; FreeResources releases the pin.
			GCLibHandle = GCHandle.Alloc(LibHandle, GCHandleType.Pinned);
			LibHandle[0] = IntPtr.Zero;
		}

		/// <summary>
		/// Called only from the finalizer; it frees the shared block, the three length cells and
		/// the LibHandle pin.
		/// </summary>
		private void FreeResources()
		{
			// release resources
			Marshal.FreeHGlobal(MXBufAux);
			Marshal.FreeHGlobal(MTxBufLen);
			Marshal.FreeHGlobal(MRxBufLen);
			Marshal.FreeHGlobal(MXBufLen);
			GCLibHandle.Free();
		}

		/// <summary>
		/// Builds a run-only dynamic assembly with one public static P/Invoke method per table
		/// entry, each bound to libName with the Cdecl calling convention and a Unicode charset.
		/// CreateType finalizes the type so CallAb can reflect on it. The library file itself is
		/// resolved only when a method is first invoked.
		/// </summary>
		private void LoadLibAbS(string libName)
		{
			AssemblyName assemblyName = new AssemblyName("AbLib");
			AssemblyBuilder assemblyBuilder =
				AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);

			ModuleBuilder modBldr =
				assemblyBuilder.DefineDynamicModule(assemblyName.Name);

			TypeBuilder typeBldr = modBldr.DefineType("AbLibType",
									TypeAttributes.UnicodeClass | TypeAttributes.Public);

			// The loop walks method_name_list and indexes both type tables with the same idx, so
			// all three tables must keep the same length and order.
			if (method_ret_type_list.Length != method_argtype_list.Length)
			{
				throw new Exception("Argument list length is not the same as return value list length!");
			}
			int idx = 0;
			foreach (string name in method_name_list)
			{
				MethodBuilder methodBldr;
				methodBldr = typeBldr.DefinePInvokeMethod(name,
														  libName,
														  MethodAttributes.Static
														  | MethodAttributes.Public
														  | MethodAttributes.PinvokeImpl, 
														  CallingConventions.Standard, 
														  method_ret_type_list[idx],
														  method_argtype_list[idx], 
														  CallingConvention.Cdecl,
														  CharSet.Unicode);
				// PreserveSig returns the native value as-is (a byte status or a string pointer)
				// instead of treating it as an HRESULT.
				methodBldr.SetImplementationFlags(methodBldr.GetMethodImplementationFlags() |
													MethodImplAttributes.PreserveSig);
				idx++;
			}
			
			i_class = typeBldr.CreateType();
		}

		/// <summary>
		/// Serves the host, device and device-ct info exports, which share one five-argument shape.
		/// A 4-byte count cell starts at 0, a one-byte length cell starts at the cap, and the data
		/// pointer slot starts at zero. The length read back sizes infoBuf; e.g. a reported 20
		/// gives a 20-byte array, which stays all zeros if no pointer came back.
		/// </summary>
		private byte GetDHInfo(byte infoType, out uint infoNum, out byte[] infoBuf,
										e_method fnSelect)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				byte maxLength;
				// by def this buffer is 32bit aligned in HLib
				switch (fnSelect)
				{
					// Every case gives the same cap of 48.
					case e_method.GetDeviceInfo: maxLength = 48; break;
					case e_method.GetDeviceCtInfo: maxLength = 48; break;
					default: maxLength = 48; break;
				}

				uint infoNumAux = 0;
				IntPtr ptinfoNumAux = Marshal.AllocHGlobal(Marshal.SizeOf(infoNumAux));
				Marshal.WriteInt32(ptinfoNumAux, (int)infoNumAux);

				// args. must be passed as pinned Ptr to marshalled mem. (byte* i.e. tmpHostStatus)
				IntPtr[] infoBufPtr = new IntPtr[1];

				// args. must be passed as pinned Ptr to marshalled mem. (byte* i.e. tmpHostStatus)
				IntPtr infoBufLenAux = Marshal.AllocHGlobal(Marshal.SizeOf(maxLength));
				Marshal.WriteByte(infoBufLenAux, maxLength);

				object[] mParms = new object[] { GetHLib(), infoType, ptinfoNumAux, infoBufPtr, infoBufLenAux };
				ret = CallAb(fnSelect, mParms);

				infoNum = (uint)Marshal.ReadInt32(ptinfoNumAux);

				maxLength = Marshal.ReadByte(infoBufLenAux);
				byte[] infoBufAux = new byte[maxLength];
				// The data is copied from the pointer the native side set in infoBufPtr[0], when
				// that pointer is set. This happens even when ret is not AB_OK.
				if (infoBufPtr[0] != IntPtr.Zero)
				{
					Marshal.Copy(infoBufPtr[0], infoBufAux, 0, maxLength);
				}

				infoBuf = infoBufAux;

				// release resources
				Marshal.FreeHGlobal(ptinfoNumAux);
				Marshal.FreeHGlobal(infoBufLenAux);
			}
			else
			{
				infoBuf = new byte[0];
				infoNum = 0;
			}
			return ret;
		}

		/// <summary>
		/// Start and stop share a one-byte status cell seeded with 0. Start passes startParam ahead
		/// of the cell, and stop passes only the handle and the cell. Without a handle, cmdStatus
		/// is AB_NOK.
		/// </summary>
		private byte StartStopTestSw(bool startNStop, uint startParam, out byte cmdStatus)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				byte tmpHostStatus = 0;
				IntPtr thsPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tmpHostStatus));
				Marshal.WriteByte(thsPtr, tmpHostStatus);

				if (startNStop)
				{
					object[] mParms = new object[] { GetHLib(), startParam, thsPtr };
					ret = CallAb(e_method.StartTestSw, mParms);
				}
				else
				{
					object[] mParms = new object[] { GetHLib(), thsPtr };
					ret = CallAb(e_method.StopTestSw, mParms);
				}
				tmpHostStatus = Marshal.ReadByte(thsPtr);
				cmdStatus = tmpHostStatus;
				Marshal.FreeHGlobal(thsPtr);
			}
			else
			{
				cmdStatus = AB_NOK;
			}

			return ret;
		}

		/// <summary>
		/// Writes Tx data into the shared block through MXBuf, while MTxBufLen and MRxBufLen carry
		/// the capped lengths in and the native counts out. Rx data is read back from the same
		/// block, so it replaces the sent bytes. The Rx count is clamped to the request but the Tx
		/// count is returned as reported. E.g. txLength 10 and rxLength 64 with a 32-byte rxBuf
		/// send 10 and accept up to 32.
		/// </summary>
		private byte TRxAux(byte[] txBuf, ref ushort txLength,
							byte[] rxBuf, ref ushort rxLength,
							e_method fnSelect)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				ushort mTxBufLenTmp = (ushort)((txLength > txBuf.Length) ?
												txBuf.Length : txLength);
				mTxBufLenTmp = ((mTxBufLenTmp > MAX_HOST_RSVD_BUF_LENGTH_EA123) ?
								MAX_HOST_RSVD_BUF_LENGTH_EA123 : mTxBufLenTmp);

				ushort mRxBufLenTmp = (ushort)((rxLength > rxBuf.Length) ?
												rxBuf.Length : rxLength);
				mRxBufLenTmp = ((mRxBufLenTmp > MAX_HOST_RSVD_BUF_LENGTH_EA123) ?
								MAX_HOST_RSVD_BUF_LENGTH_EA123 : mRxBufLenTmp);

				Marshal.Copy(txBuf, 0, MXBuf[0], mTxBufLenTmp);
				Marshal.WriteInt16(MTxBufLen, (short)mTxBufLenTmp);
				Marshal.WriteInt16(MRxBufLen, (short)mRxBufLenTmp);

				// ! txLength and rxLength MUST BE SET outside (predefined max length)
				object[] mParms = new object[] { GetHLib(), MXBuf, MTxBufLen, MRxBufLen };
				ret = CallAb(fnSelect, mParms);

				ushort tmpTxLength, tmpRxLength;

				tmpTxLength = (ushort)Marshal.ReadInt16(MTxBufLen);
				tmpRxLength = (ushort)Marshal.ReadInt16(MRxBufLen);
				tmpRxLength = ((tmpRxLength > mRxBufLenTmp) ? mRxBufLenTmp : tmpRxLength);

				// Copies the received bytes even when the status is not AB_OK.
				Marshal.Copy(MXBuf[0], rxBuf, 0, tmpRxLength);

				txLength = tmpTxLength;
				rxLength = tmpRxLength;
			}
			return ret;
		}

		/// <summary>
		/// ifMode is set to 0 first, so it stays 0 when no handle is open.
		/// </summary>
		private byte DutGetModeAux(out uint ifMode)
		{
			byte ret = AB_NOK;
			ifMode = 0;

			if (IsValid())
			{
				IntPtr ifModePtr = Marshal.AllocHGlobal(Marshal.SizeOf(ifMode));
				Marshal.WriteInt32(ifModePtr, (int)ifMode);

				object[] mParms = new object[] { GetHLib(), ifModePtr };
				ret = CallAb(e_method.DutGetMode, mParms);

				ifMode = (uint)Marshal.ReadInt32(ifModePtr);
				Marshal.FreeHGlobal(ifModePtr);
			}
			return ret;
		}

		/// <summary>
		/// Serves HostIoCtl, DevIoCtl and DevIoLineCtl, which share the (handle, byte, byte, option
		/// pointer) export shape.
		/// </summary>
		private byte IoCtlAux(byte ctrlMj, byte ctrlMn, ref uint ctrlOpt, e_method fnSelect)
		{
			byte ret = AB_NOK;
			if (IsValid())
			{
				IntPtr ctrlOptPtr = Marshal.AllocHGlobal(Marshal.SizeOf(ctrlOpt));
				Marshal.WriteInt32(ctrlOptPtr, (int)ctrlOpt);

				object[] mParms = new object[] { GetHLib(), ctrlMj, ctrlMn, ctrlOptPtr };
				ret = CallAb(fnSelect, mParms);

				ctrlOpt = (uint)Marshal.ReadInt32(ctrlOptPtr);
				Marshal.FreeHGlobal(ctrlOptPtr);
			}

			return ret;
		}

		/// <summary>
		/// Looks up the static method by name on each call and unboxes the byte result; Invoke
		/// wraps any exception from inside the native call in a TargetInvocationException.
		/// </summary>
		private byte CallAb(e_method mNum, object[] parms)
		{
			MethodInfo m = i_class.GetMethod(method_name_list[(int)mNum]);
			return (byte)m.Invoke(null, parms);
		}

		/// <summary>
		/// Works the same way as CallAb for the two exports that return a string pointer.
		/// </summary>
		private IntPtr CallAbIp(e_method mNum, object[] parms)
		{
			MethodInfo m = i_class.GetMethod(method_name_list[(int)mNum]);
			return (IntPtr)m.Invoke(null, parms);
		}

		/// <summary>
		/// Returns true only when the dynamic type exists and slot 0 holds a nonzero handle.
		/// </summary>
		private bool IsValid()
		{
			bool ret = true;
			if ((i_class == null) || (GetHLib() == IntPtr.Zero))
			{
				ret = false;
			}

			return ret;
		}
		#endregion
	}
}
