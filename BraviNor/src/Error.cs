namespace BraviNor
{
    /// <summary>
    /// Generic error codes: the low byte of a status. Every error enum is byte-based, because
    /// Status_t unboxes any of them as Error_Gen.
    /// </summary>
    public enum Error_Gen : byte
    {
        SUCCESS = 0x00,
        NXPRDLIB_OK = SUCCESS,
        NEXTAB_SUCCESS = SUCCESS
    }

    /// <summary>
    /// Communication errors, shared by all components (below 0x80).
    /// </summary>
    public enum Error_Comm : byte
    {
        /// <summary>No answer within the timeout, e.g. no card in the field.</summary>
        TIMEOUT = 0x01,
        COLLISION_ERROR = 0x02
    }

    /// <summary>
    /// Parameter errors, shared by all components (below 0x80).
    /// </summary>
    public enum Error_Param : byte
    {
        INVALID_PARAMETER = 0x21,
        UNSUPPORTED_PARAMETER = 0x22,
        USE_CONDITION = 0x23
    }

    /// <summary>
    /// Component codes: the high byte of a status. Success carries no component, so the names
    /// that the callers compare a success against are all 0.
    /// </summary>
    public enum Error_CompCode : byte
    {
        GENERIC = 0x00,
        COMP_OK = GENERIC,
        NEXTAB_SUCCESS = GENERIC,
        BAL = 0x01,
        HAL = 0x02,
        COMPCODE_HAL = HAL,
        NFCSTATUS_INVALID_PARAMETER = HAL,
        PAL_ISO14443P4 = 0x03,
        PAL_MIFARE = 0x04,
        PAL_SLI15693 = 0x05,
        PAL_I18092MPI = 0x06,
        PAL_I18092MT = 0x07,
        AL_FELICA = 0x10,
        AL_MFP = 0x11,
        AL_MFDF = 0x12,
        AL_MFDFEV2 = 0x13,
        AL_VCA = 0x14,
        AL_I18000P3M3 = 0x15,
        AL_T1T = 0x16,
        AL_Top = 0x17,
        DL_THSTRM = 0x20,
        DL_OSCI = 0x21,
        DL_MSTAMPOSC = 0x22,
        DL_RDFPGA = 0x23,
        DL_STEPPER = 0x24,
        LOG = 0x30
    }
}
