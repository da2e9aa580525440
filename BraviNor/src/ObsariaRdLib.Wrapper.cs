namespace BraviNor
{
    using System;


    /// <summary>
    /// Return value for all exported functions.
    /// The first byte can hold a component code, the second byte is the details of the error.
    /// </summary>
    public class Status_t
    {
        private const UInt16 COMP_MASK = 0xFF00;
        private const UInt16 ERR_MASK = 0x00FF;
        #region Constructors

        /// <summary>
        /// Creates a new Status_t with the given values.
        /// </summary>
        /// <param name="CompCode">The Error_CompCode.</param>
        /// <param name="Error">The error code.</param>
        public Status_t(Error_CompCode CompCode, Enum Error)
        {
            m_CompCode = CompCode;
            // Only the low byte of the error value is stored.
            m_Error = (byte)(Error_Gen)Error;
        }

        /// <summary>
        /// Creates a new Status_t with the given value.
        /// </summary>
        /// <param name="status">Status value.</param>
        public Status_t(Int32 status)
        {
            // Only the low 16 bits are used, so 0x0A85 gives component 0x0A and error 0x85, and
            // any higher bits are dropped.
            m_CompCode = (Error_CompCode)((status & COMP_MASK) >> 8);
            m_Error = (byte)(status & ERR_MASK);
        }

        /// <summary>
        /// Creates a new Status_t containing a generic success status.
        /// </summary>
        public Status_t()
        {
            // The wrappers compare results against this value to detect success.
            m_CompCode = Error_CompCode.GENERIC;
            m_Error = 0;
        }

        #endregion Constructors
        #region Operators

        #region Overloaded operators

        // Overloaded operators
        public override bool Equals(Object status)
        {
            if (status.GetType() != typeof(Status_t))
                return false;

            return Equals((Status_t)status);
        }

        /// <summary>
        /// Compares two Status_t objects.
        /// </summary>
        /// <param name="status">The object to compare to.</param>
        /// <returns>True if if both refer to the same Error_CompCode and Error code.</returns>
        public bool Equals(Status_t status)
        {
            if (this.m_CompCode == status.m_CompCode && this.m_Error == status.m_Error)
                return true;
            return false;
        }

        /// <summary>
        /// Compares the current status to a Error_CompCode and Error combination.
        /// </summary>
        /// <param name="CompCode">The component code to compare to.</param>
        /// <param name="Error">The error code to compare to.</param>
        /// <returns>True if both refer to the same Error_CompCode and Error code.</returns>
        public bool Equals(Error_CompCode CompCode, Enum Error)
        {
            if (m_CompCode == CompCode && m_Error == (byte)(Error_Gen)Error)
                return true;
            return false;
        }

        /// <summary>
        /// Compares the current status to a Error.
        /// </summary>
        /// <param name="Error">The error code to compare to.</param>
        /// <returns>True if both refer to the same Error code.</returns>
        public bool Equals(Enum Error)
        {
            // Compares only the error byte and ignores the component, so the same code from
            // different components matches.
            if (m_Error == (byte)(Error_Gen)Error)
                return true;
            return false;
        }

        #endregion
        #region Conversion operators

        // Implicit conversion operators.
        public static implicit operator Status_t(UInt16 status)
        {
            // Native return codes arrive here with the component in the high byte and the error in
            // the low byte, so 0x0A85 splits into 0x0A and 0x85.
            Error_CompCode Comp = (Error_CompCode)((status & Status_t.COMP_MASK) >> 8);
            byte Error = (byte)(status & Status_t.ERR_MASK);

            return new Status_t(Comp, (Error_Gen)Error);
        }

        public static implicit operator UInt16(Status_t status)
        {
            // Inverse of the split in the UInt16 conversion, so converting back yields the same
            // 16-bit code.
            UInt16 val = (UInt16)(((Byte)status.m_CompCode) << 8);
            val |= status.m_Error;

            return val;
        }

        public static implicit operator Int32(Status_t status)
        {
            // Goes through UInt16, so the result is always in the range 0..65535.
            return (UInt16)status;
        }

        #endregion
        #region Comparison operators

        // Comparison operators
        public static bool operator ==(Status_t a, Status_t b)
        {
            if (a.Equals(b))
                return true;
            return false;
        }

        public static bool operator !=(Status_t a, Status_t b)
        {
            return !(a == b);
        }

        #endregion
        #endregion

        public override string ToString()
        {
            string temp = "";

            // The component prefix is left out when the error is 0, so a success status prints
            // only the error name.
            if (m_Error != 0)
            {
                temp = CompCode.ToString();
                temp += ",";
            }
            temp += Error.ToString();

            return temp;
        }

        public override int GetHashCode()
        {
            // Hashes the packed 16-bit code, so statuses that are equal also hash alike.
            return (int)(this);
        }

        /// <summary>
        /// Gets the component code.
        /// </summary>
        public Error_CompCode CompCode
        {
            get { return (Error_CompCode)this.m_CompCode; }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public Enum Error
        {
            get
            {
                // Error codes from 0x80 upwards are specific to the component.
                if (this.m_Error >= (Byte)0x80)
                {
                    // The component in the high byte picks the enum type. A component not listed
                    // below falls back to Error_Gen after the switch.
                    switch (this.m_CompCode)
                    {
                        case Error_CompCode.BAL:
                            return (Bal.RdFpga.Error)this.m_Error;

                        case Error_CompCode.HAL:
                            return (Hal.HalSamAV2.Error)this.m_Error;

                        case Error_CompCode.PAL_ISO14443P4:
                            return (palI14443p4.Error)this.m_Error;

                        case Error_CompCode.PAL_MIFARE:
                            return (palMifare.Error)this.m_Error;

                        case Error_CompCode.PAL_SLI15693:
                            return (PalIso15693.Error)this.m_Error;

                        case Error_CompCode.PAL_I18092MPI:
                            return (palI18092mPI.Error)this.m_Error;

                        case Error_CompCode.PAL_I18092MT:
                            return (NfcPeerToPeer.Error)this.m_Error;

                        case Error_CompCode.AL_FELICA:
                            return (alFelica.Error)this.m_Error;

                        case Error_CompCode.AL_MFP:
                            return (MifarePlus.Error)this.m_Error;

                        case Error_CompCode.AL_MFDF:
                            return (alMfdf.Error)this.m_Error;

                        case Error_CompCode.AL_MFDFEV2:
                            return (alMfdfEv2.Error)this.m_Error;

                        case Error_CompCode.AL_VCA:
                            return (alVca.Error)this.m_Error;

                        case Error_CompCode.AL_I18000P3M3:
                            return (alI18000p3m3.Error)this.m_Error;

                        case Error_CompCode.AL_T1T:
                            return (alT1T.Error)this.m_Error;

                        case Error_CompCode.AL_Top:
                            return (alTOP.Error)this.m_Error;

                        case Error_CompCode.DL_THSTRM:
                            return (dlThstrm.Error)this.m_Error;

                        case Error_CompCode.DL_OSCI:
                            return (dlOsci.Error)this.m_Error;


                        case Error_CompCode.DL_MSTAMPOSC:
                            return (dlMstAmpOsc.Error)this.m_Error;

                        case Error_CompCode.DL_RDFPGA:
                            return (dlRdFpga.Error)this.m_Error;

                        case Error_CompCode.DL_STEPPER:
                            return (dlStepper.Error)this.m_Error;

                    }

                    return (Error_Gen)this.m_Error;
                }

                // Below 0x80 the code is shared by all components: communication errors are tried
                // first, then parameter errors, then generic codes.
                if (Enum.IsDefined(typeof(Error_Comm), this.m_Error))
                    return (Error_Comm)this.m_Error;
                else if (Enum.IsDefined(typeof(Error_Param), this.m_Error))
                    return (Error_Param)this.m_Error;
                else
                    return (Error_Gen)this.m_Error;
            }

        }

        private Error_CompCode m_CompCode;
        private Byte m_Error;
    }

}
