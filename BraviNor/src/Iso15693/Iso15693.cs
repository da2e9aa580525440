/*
 * Exposes block read, write and lock, AFI and DSFID writes and locks, and system-information and
 * block-security queries to managed code by calling native exports with a pinned parameter block.
 * Generic holds the wrappers. Each one passes m_pDataParams first, casts the ushort result to
 * Status_t, and copies any returned native buffer into a new byte array, or gives null when the
 * pointer or the length is zero. SoftwareIso15693 supplies the block: its constructor pins a
 * one-element DataParams_t array, Init fills it natively together with the lower-layer object's
 * own block address, and the finalizer releases the pin.
 */
using System;
using System.Runtime.InteropServices;
using BraviNor.Hal;
using BraviNor.PalIso15693;

namespace BraviNor.Iso15693
{
	/// <summary>
	/// Derived classes must allocate m_pDataParamsInt as a pinned handle, because every command
	/// reads its address through m_pDataParams.
	/// </summary>
	public abstract class Generic
	{
		/// <summary>
		/// Allocated and freed by SoftwareIso15693 in its constructor and finalizer.
		/// </summary>
		protected System.Runtime.InteropServices.GCHandle m_pDataParamsInt;

		/// <summary>
		/// The plain exports take a byte block number, while the Extended ones take a ushort. Block
		/// 300, for example, fits only the Extended calls, since a byte stops at 255.
		/// </summary>
		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ReadSingleBlock(IntPtr pDataParams, byte bOption, byte bBlockNo, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedReadSingleBlock(IntPtr pDataParams, byte bOption, ushort wBlockNo, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ReadMultipleBlocks(IntPtr pDataParams, byte bOption, byte bBlockNo, ushort wNumBlocks, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedReadMultipleBlocks(IntPtr pDataParams, byte bOption, ushort bBlockNo, ushort wNumBlocks, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_WriteSingleBlock(IntPtr pDataParams, byte bOption, byte bBlockNo, byte[] pTxBuffer, ushort wTxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedWriteSingleBlock(IntPtr pDataParams, byte bOption, ushort bBlockNo, byte[] pTxBuffer, ushort wTxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_WriteMultipleBlocks(IntPtr pDataParams, byte bOption, byte bBlockNo, ushort wNumBlocks, byte[] pTxBuffer, ushort wTxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedWriteMultipleBlocks(IntPtr pDataParams, byte bOption, ushort bBlockNo, ushort wNumBlocks, byte[] pTxBuffer, ushort wTxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_LockBlock(IntPtr pDataParams, byte bOption, byte bBlockNo);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedLockBlock(IntPtr pDataParams, byte bOption, ushort bBlockNo);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_WriteAFI(IntPtr pDataParams, byte bOption, byte bAfi);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_LockAFI(IntPtr pDataParams, byte bOption);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_WriteDSFID(IntPtr pDataParams, byte bOption, byte bDsfid);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_LockDSFID(IntPtr pDataParams, byte bOption);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_GetSystemInformation(IntPtr pDataParams, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedGetSystemInformation(IntPtr pDataParams, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_GetMultipleBlockSecurityStatus(IntPtr pDataParams, byte bBlockNo, ushort wNumBlocks, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		[DllImport("ObsariaRdLib.dll")]
		static extern ushort phalI15693_ExtendedGetMultipleBlockSecurityStatus(IntPtr pDataParams, ushort bBlockNo, ushort wNumBlocks, ref IntPtr ppRxBuffer, ref ushort pRxLength);

		/// <summary>
		/// DEFAULT and OFF share the value 0, so both reach the native layer as the same byte, and
		/// 0 cannot tell them apart.
		/// </summary>
		public enum Option : byte
		{
			DEFAULT = 0,
			OFF = 0,
			ON = 1
		}

		/// <summary>
		/// The reply is copied out by its reported length. A zero pointer or zero length gives null
		/// rather than an empty array, whatever the status.
		/// </summary>
		public Status_t ReadSingleBlock(Option bOption, byte bBlockNo, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ReadSingleBlock(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				ref ppRxBuffer,
				ref wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		/// <summary>
		/// Same as ReadSingleBlock, but with a ushort block number for blocks above 255.
		/// </summary>
		public Status_t ExtendedReadSingleBlock(Option bOption, ushort wBlockNo, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ExtendedReadSingleBlock(
				m_pDataParams,
				(byte)bOption, 
				wBlockNo,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		/// <summary>
		/// The starting block is a byte and the count a ushort. The reply size is whatever the
		/// native layer reports, not a value computed here from wNumBlocks.
		/// </summary>
		public Status_t ReadMultipleBlocks(Option bOption, byte bBlockNo, ushort wNumBlocks, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ReadMultipleBlocks(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				wNumBlocks,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		public Status_t ExtendedReadMultipleBlocks(Option bOption, ushort bBlockNo, ushort wNumBlocks, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ExtendedReadMultipleBlocks(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				wNumBlocks,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		/// <summary>
		/// The data length comes from pTxBuffer.Length narrowed to ushort, so a null array throws
		/// NullReferenceException before the native call.
		/// </summary>
		public Status_t WriteSingleBlock(Option bOption, byte bBlockNo, byte[] pTxBuffer)
		{
			return (Status_t)phalI15693_WriteSingleBlock(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				pTxBuffer,
				(ushort)pTxBuffer.Length
				);
		}

		public Status_t ExtendedWriteSingleBlock(Option bOption, ushort bBlockNo, byte[] pTxBuffer)
		{
			return (Status_t)phalI15693_ExtendedWriteSingleBlock(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				pTxBuffer,
				(ushort)pTxBuffer.Length
				);
		}

		/// <summary>
		/// The block count and the data length are passed independently; nothing here checks that
		/// the data covers wNumBlocks blocks.
		/// </summary>
		public Status_t WriteMultipleBlocks(Option bOption, byte bBlockNo, ushort wNumBlocks, byte[] pTxBuffer)
		{
			return (Status_t)phalI15693_WriteMultipleBlocks(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				wNumBlocks,
				pTxBuffer,
				(ushort)pTxBuffer.Length
				);
		}

		public Status_t ExtendedWriteMultipleBlocks(Option bOption, ushort bBlockNo, ushort wNumBlocks, byte[] pTxBuffer)
		{
			return (Status_t)phalI15693_ExtendedWriteMultipleBlocks(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo,
				wNumBlocks,
				pTxBuffer,
				(ushort)pTxBuffer.Length
				);
		}

		/// <summary>
		/// Lock commands send no data and return only the native status.
		/// </summary>
		public Status_t LockBlock(Option bOption, byte bBlockNo)
		{
			return (Status_t)phalI15693_LockBlock(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo
				);
		}

		public Status_t ExtendedLockBlock(Option bOption, ushort bBlockNo)
		{
			return (Status_t)phalI15693_ExtendedLockBlock(
				m_pDataParams,
				(byte)bOption, 
				bBlockNo
				);
		}

		public Status_t WriteAFI(Option bOption, byte bAfi)
		{
			return (Status_t)phalI15693_WriteAFI(
				m_pDataParams,
				(byte)bOption, 
				bAfi
				);
		}

		public Status_t LockAFI(Option bOption)
		{
			return (Status_t)phalI15693_LockAFI(
				m_pDataParams,
				(byte)bOption
				);
		}

		public Status_t WriteDSFID(Option bOption, byte bDsfid)
		{
			return (Status_t)phalI15693_WriteDSFID(
				m_pDataParams,
				(byte)bOption,
				bDsfid
				);
		}
	

		/// <summary>
		/// Takes a raw byte instead of Option, unlike the other commands, so the (byte) cast leaves
		/// the value unchanged.
		/// </summary>
		public Status_t LockDSFID(byte bOption)
		{
			return (Status_t)phalI15693_LockDSFID(
				m_pDataParams,
				(byte)bOption
				);
		}

		/// <summary>
		/// Takes no option argument; only the parameter block and the reply outputs are passed.
		/// </summary>
		public Status_t GetSystemInformation(out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_GetSystemInformation(
				m_pDataParams,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		public Status_t ExtendedGetSystemInformation(out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ExtendedGetSystemInformation(
				m_pDataParams,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		/// <summary>
		/// No option argument here either. The reply is copied with the same null-on-empty rule.
		/// </summary>
		public Status_t GetMultipleBlockSecurityStatus(byte bBlockNo, ushort wNumBlocks, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_GetMultipleBlockSecurityStatus(
				m_pDataParams,
				bBlockNo,
				wNumBlocks,
				ref ppRxBuffer,
				ref wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		public Status_t ExtendedGetMultipleBlockSecurityStatus(ushort bBlockNo, ushort wNumBlocks, out byte[] pRxBuffer)
		{
			ushort wRxLength = 0;
			IntPtr ppRxBuffer = IntPtr.Zero;

			Status_t statusTmp = (Status_t)phalI15693_ExtendedGetMultipleBlockSecurityStatus(
				m_pDataParams, 
				bBlockNo,
				wNumBlocks,
				ref ppRxBuffer,
				ref  wRxLength
				);

			if(ppRxBuffer != IntPtr.Zero && wRxLength > 0)
			{
				pRxBuffer = new byte[wRxLength];
				Marshal.Copy(ppRxBuffer, pRxBuffer, 0, wRxLength);
			}
			else pRxBuffer = null;

			return statusTmp;
		}

		/// <summary>
		/// AddrOfPinnedObject throws InvalidOperationException when the handle is unallocated or
		/// not pinned, for example after the finalizer has freed it.
		/// </summary>
		public IntPtr m_pDataParams
		{
			get {return m_pDataParamsInt.AddrOfPinnedObject();}
		}
	}



	/// <summary>
	/// Provides the pinned parameter block that Generic's commands pass to the native layer.
	/// </summary>
	public class SoftwareIso15693 : Generic
	{
		/// <summary>
		/// Pack=1 removes padding, so the pointer field starts at offset 2. Marshal.SizeOf then
		/// gives 10 bytes in a 64-bit process and 6 in a 32-bit one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct DataParams_t
		{
			public ushort	wId;
			// Interface layer Data parameters.
			public IntPtr	pPalSli15693DataParams;
			
		};

		/// <summary>
		/// A one-element array is used because it can be pinned as a whole, and AddrOfPinnedObject
		/// then returns the address of element 0, the block Init fills.
		/// </summary>
		private DataParams_t[] m_DataParamsInt;

		[DllImport("ObsariaRdLib.dll")]
		private static extern ushort phalI15693_Sw_Init(ref DataParams_t m_pDataParams, ushort wSizeOfDataParams, IntPtr pPalSli15693DataParams);

		/// <summary>
		/// Passes element 0 by ref. Since the struct is blittable and its array is already pinned,
		/// the native call writes into the same memory m_pDataParams later exposes. The size sent
		/// is Marshal.SizeOf of the struct.
		/// </summary>
		public Status_t Init(PalIso15693.Generic pPalSli15693DataParams)
		{
			return (Status_t)phalI15693_Sw_Init(
				ref m_DataParamsInt[0], 
				(ushort)Marshal.SizeOf(typeof(DataParams_t)),
				pPalSli15693DataParams.m_pDataParams
				);
		}

		/// <summary>
		/// Same as the other Init, but the caller supplies the size reported to the native layer,
		/// narrowed to ushort.
		/// </summary>
		public Status_t Init(int wDataParamSize,PalIso15693.Generic pPalSli15693DataParams)
		{
			return (Status_t)phalI15693_Sw_Init(
				ref m_DataParamsInt[0], 
				(ushort)wDataParamSize,
				pPalSli15693DataParams.m_pDataParams
				);
		}

		/// <summary>
		/// Pins the array at once, so m_pDataParams is valid from construction onward and the block
		/// never moves while the native side may hold its address.
		/// </summary>
		public SoftwareIso15693()
		{
			m_DataParamsInt = new DataParams_t[1];
			m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
		}

		~SoftwareIso15693()
		{
			// The IsAllocated check keeps Free from throwing on a handle that was never set up.
			// Freeing lets the garbage collector move and reclaim the array.
			if(m_pDataParamsInt.IsAllocated) m_pDataParamsInt.Free();
		}

		public DataParams_t DataParams
		{
			// Returns a copy of the struct, so changing fields on the returned value does not
			// affect the pinned block. Assign through the setter to write a whole struct back into
			// element 0.
			get { return m_DataParamsInt[0]; }
			set { m_DataParamsInt[0] = value; }
		}
	}
}
