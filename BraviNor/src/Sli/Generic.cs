/*
 * Wraps functions of a native library as instance methods that return its 16-bit status cast to
 * Status_t, each passing the address from m_pDataParams as the first argument. Methods that read
 * data allocate a managed buffer of a fixed expected size, let the native call fill it, and then
 * size it by the outcome: to a reported count, to a fixed length, or to zero on failure. The class
 * itself keeps no state besides m_pDataParamsInt, which nothing here assigns, so a derived type
 * must hold a pinned handle there before any wrapper is called.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviNor.Sli
{
    public abstract class Generic
    {
        #region error Codes


        #endregion

        #region Enums

        /// <summary>
        /// Byte value handed to the native EASAlarm call; OFF is an alias of DEFAULT, so both are
        /// 0x00 and only ON is 0x01.
        /// </summary>
        public enum Option : byte
        {
            DEFAULT = 0x00,
            OFF = DEFAULT,
            ON = 0x01
        }

        #endregion

        #region Declarations

        #endregion
        #region Structs

        #endregion

        #region pinvoke methods

        /// <summary>
        /// Every import takes the parameter block address first; byte arrays are blittable, so the
        /// native code reads from or writes directly into the managed buffers the wrappers
        /// allocate.
        /// </summary>
        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_GetRandomNumber(IntPtr pDataParams, Byte[] pRnd);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_SetPWD(IntPtr pDataParams, Byte bPwdIdentifier, Byte[] pXorPwd);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_WritePWD(IntPtr pDataParams, Byte bPwdIdentifier, Byte[] pPwd);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_LockPWD(IntPtr pDataParams, Byte bPwdIdentifier);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_64BitPWDProtection(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_ProtectPage(IntPtr pDataParams, Byte bPageNo, Byte bProtectionStatus);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_LockPageProtectionCondition(IntPtr pDataParams, Byte bPageNo);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_GetMultipleBlockProtStatus(IntPtr pDataParams, Byte bBlockNo, UInt16 bNumBlocks, Byte[] pProtectionStates, ref Byte pNumReceivedStates);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_Destroy(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_EnablePrivacy(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_ReadSignature(IntPtr pDataParams, Byte[] pSignature);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_SetEAS(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_ResetEAS(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_LockEAS(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_EASAlarm(IntPtr pDataParams, Byte bOption, Byte[] pEasIdValue, Byte bEasIdMaskLength, Byte[] pEas);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_PwdProtectEAS(IntPtr pDataParams);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_WriteEAS_ID(IntPtr pDataParams, Byte[] pEasIdValue);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_ReadEPC(IntPtr pDataParams, Byte[] pEpc);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_GetObsariaSystemInfo(IntPtr pDataParams, Byte[] pProtectionPointer, Byte[] pProtectionCondition, Byte[] pLockBits, Byte[] pFeatureFlags);

        [DllImport("ObsariaRdLib.dll")]
        private static extern UInt16 phalSli_GetRandomNumberSetPWD(IntPtr pDataParams, Byte bPwdIdentifier, Byte[] pPwd);

        #endregion
        #region Implementation
        /// <summary>
        /// The two-byte buffer is returned whatever the status; on failure its contents are
        /// whatever the native call left in it.
        /// </summary>
        public Status_t GetRandomNumber(out byte[] pRnd)
        {
            pRnd = new Byte[2];

            Status_t m_nStatus;
            m_nStatus = (Status_t)phalSli_GetRandomNumber(m_pDataParams, pRnd);
            if (m_nStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<Byte>(ref pRnd, 2);
            }

            return m_nStatus;
        }

        /// <summary>
        /// The password bytes are passed through as given; neither their length nor bPwdIdentifier
        /// is checked before the native call.
        /// </summary>
        public Status_t SetPWD(Byte bPwdIdentifier, Byte[] pXorPwd)
        {
            return ((Status_t)phalSli_SetPWD(m_pDataParams, bPwdIdentifier, pXorPwd));
        }

        public Status_t WritePWD(Byte bPwdIdentifier, Byte[] pPwd)
        {
            return ((Status_t)phalSli_WritePWD(m_pDataParams, bPwdIdentifier, pPwd));
        }

        public Status_t LockPWD(Byte bPwdIdentifier)
        {
            return ((Status_t)phalSli_LockPWD(m_pDataParams, bPwdIdentifier));
        }

        public Status_t _64BitPWDProtection()
        {
            return ((Status_t)phalSli_64BitPWDProtection(m_pDataParams));
        }

        public Status_t ProtectPage(Byte bPageNo, Byte bProtectionStatus)
        {
            return ((Status_t)phalSli_ProtectPage(m_pDataParams, bPageNo, bProtectionStatus));
        }

        public Status_t LockPageProtectionCondition(Byte bPageNo)
        {
            return ((Status_t)phalSli_LockPageProtectionCondition(m_pDataParams, bPageNo));
        }

        /// <summary>
        /// The 256-byte buffer covers every count the native side can report, since it reports the
        /// count as a Byte (0 to 255) even though bNumBlocks is a UInt16.
        /// </summary>
        public Status_t GetMultipleBlockProtStatus(Byte bBlockNo, UInt16 bNumBlocks, out byte[] pProtectionStates)
        {
            pProtectionStates = new byte[256];

            Status_t m_nStatus;
            Byte bNumReceivedStates = 0;
            m_nStatus = (Status_t)phalSli_GetMultipleBlockProtStatus(m_pDataParams, bBlockNo, bNumBlocks, pProtectionStates, ref bNumReceivedStates);
            if (m_nStatus.Equals(Error_Gen.SUCCESS))
            {                
                // Trims to the count the native call reported, e.g. asking for 4 blocks and
                // getting 4 states back yields a 4-byte array; on failure the full 256-byte buffer
                // is returned.
                Array.Resize<Byte>(ref pProtectionStates, bNumReceivedStates);
            }

            return m_nStatus;
        }

        public  Status_t Destroy()
        {
            return ((Status_t)phalSli_Destroy(m_pDataParams));
        }

        public Status_t EnablePrivacy()
        {
            return ((Status_t)phalSli_EnablePrivacy(m_pDataParams));
        }

        public Status_t ReadSignature( out byte[] pSignature)
        {
            // Fixed 32-byte buffer; on success the resize keeps all 32 bytes, and on failure the
            // array is returned at the same length.
            pSignature = new byte[32];

            Status_t m_nStatus;
            m_nStatus = (Status_t)phalSli_ReadSignature(m_pDataParams, pSignature);
            if (m_nStatus.Equals(Error_Gen.SUCCESS))
            {
                Array.Resize<Byte>(ref pSignature, 32);
            }

            return m_nStatus;
        }
        public Status_t SetEAS()
        {
            return ((Status_t)phalSli_SetEAS(m_pDataParams));
        }
        public Status_t ResetEAS()
        {
            return ((Status_t)phalSli_ResetEAS(m_pDataParams));
        }
        public Status_t LockEAS()
        {
            return ((Status_t)phalSli_LockEAS(m_pDataParams));
        }
        /// <summary>
        /// The response buffer starts at 32 bytes and its final length depends on both status and
        /// arguments.
        /// </summary>
        public Status_t EASAlarm(Option bOption, Byte[] pEasIdValue, Byte bEasIdMaskLength, out byte[] pEas)
        {
            pEas = new byte[32];

            Status_t m_nStatus;

            m_nStatus = (Status_t)phalSli_EASAlarm(m_pDataParams, (byte)bOption, pEasIdValue, bEasIdMaskLength, pEas);
            if (m_nStatus.Equals(Error_Gen.SUCCESS))
            {
                // Only the combination Option.ON with a mask length of 0 cuts the result to two
                // bytes; e.g. Option.OFF, or ON with mask length 8, keeps all 32 bytes.
                if ((Option.ON == bOption) && (0x00 == bEasIdMaskLength))
                {
                    Array.Resize<Byte>(ref pEas, 2);
                }
                
            }

            else
            {
                // Any non-success status returns an empty array, so callers can detect failure
                // from Length 0 as well as from the status.
                Array.Resize<Byte>(ref pEas, 0);
            }

            return m_nStatus;
        }
        public Status_t PwdProtectEAS()
        {
            return (Status_t)phalSli_PwdProtectEAS(m_pDataParams);
        }
        public Status_t WriteEAS_ID(Byte[] pEasIdValue)
        {
            return (Status_t)phalSli_WriteEAS_ID(m_pDataParams, pEasIdValue);
        }
        public Status_t ReadEPC(out byte[] pEpc)
        {
            // Unlike the other readers, the 12-byte buffer is returned as is whatever the status.
            pEpc = new byte[12];

            return (Status_t)phalSli_ReadEPC(m_pDataParams, pEpc);
        }
        /// <summary>
        /// Four out arrays are filled by one native call; three single-byte values and an
        /// eight-byte feature flag field.
        /// </summary>
        public Status_t GetObsariaSystemInfo(out byte[] pProtectionPointer, out byte[] pProtectionCondition, out byte[] pLockBits, out byte[] pFeatureFlags)
        {
            pProtectionPointer = new byte[1];
            pProtectionCondition = new byte[1];
            pLockBits = new byte[1];
            pFeatureFlags = new byte[8];

            Status_t m_nStatus;
            m_nStatus = (Status_t)phalSli_GetObsariaSystemInfo(m_pDataParams, pProtectionPointer, pProtectionCondition, pLockBits, pFeatureFlags);
            if (m_nStatus.Equals(Error_Gen.SUCCESS))
            {
                // check if the sli flavors are available in the response

                if  (0x80 != (pFeatureFlags[3] & 0x80))
                {
                    Array.Resize<Byte>(ref pFeatureFlags, 4);
                }
            }

            else
            {
                // On failure all four arrays become empty, so no stale single bytes or flags
                // survive a failed call.
                Array.Resize<Byte>(ref pFeatureFlags, 0);
                Array.Resize<Byte>(ref pProtectionCondition, 0);
                Array.Resize<Byte>(ref pLockBits, 0);
                Array.Resize<Byte>(ref pProtectionPointer, 0);
            }

            return m_nStatus;
        }

        public Status_t GetRandomNumberSetPWD(Byte bPwdIdentifier, Byte[] pPwd)
        {
            return ((Status_t)phalSli_GetRandomNumberSetPWD(m_pDataParams, bPwdIdentifier, pPwd));
        }
        #endregion
        #region Properties
        /// <summary>
        /// Recomputed on every access from the handle rather than cached;
        /// GCHandle.AddrOfPinnedObject throws InvalidOperationException when the handle was not
        /// allocated as pinned.
        /// </summary>
        public IntPtr m_pDataParams
        {
            get
            {
                return m_pDataParamsInt.AddrOfPinnedObject();
            }
        }
        /// <summary>
        /// Must stay pinned and allocated for as long as any wrapper may run, because the native
        /// calls receive the raw address taken from it.
        /// </summary>
        protected GCHandle m_pDataParamsInt;
        #endregion
    }
}
