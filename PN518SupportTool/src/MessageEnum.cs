/*
 * Declares, outside any namespace, the enumerations the tool uses to name commands and what they
 * display, kinds of output values and pins, log event outcomes, connection and card states, E2PROM
 * region access and RF field state. No member has an explicit value, so each one's number is its
 * position in the list, starting at zero. Inserting, removing or reordering a member shifts every
 * later number, which matters wherever a value is stored as a number or cast.
 */
#pragma warning disable 87, 1591
public enum KeyMessage {
    /// <summary>
    /// Numbering is implicit: BAL_INIT is 0, BAL_OPENPORT is 1, BAL_CLOSEPORT is 2 and
    /// DOWNLOADLIB_INIT is 3. Blank lines between groups leave no gap in the numbering.
    /// </summary>
    BAL_INIT,
    BAL_OPENPORT,
    BAL_CLOSEPORT,

    DOWNLOADLIB_INIT,
    SECURE_FW_UPGRADE,

    ABLIB_INTERFACE_INIT,
    PAL144434_INIT,
    PAL14443A_INIT,
    PAL14443B_INIT,
    PAL14444A_INIT,
    PALSLI15693_INIT,
    PALFELICA_INIT,
    PALMIFARE_INIT,
    ALMFDF_INIT,
    ALSLI15693_INIT,

    HAL_INIT,
    OSAL_INIT,

    LOAD_PROTOCOL,


    SOFT_RESET,
    REQA,
    WUPA,
    REQAENDLESS,
    REQB,
    REQBENDLESS,
    ATTRIB,
    ANTICOLISSION_L3A,
    SELECT_L3A,
    HALT_A,
    PAL14444A_ACTIVATECARD,
    DATA4,
    RXCRC_CONFIG,
    TXCRC_CONFIG,
    GETAPPIDS,
    DESELECT_CARD,
    SET_FIELD_RECOVERY_TIME,
    FIELD_ON,
    FIELD_OFF,
    FIELD_RESET,
    READ_REGISTER,
    WRITE_REGISTER,
    REQC,
    TXDATARATE_CONFIG,
    CMD_LPCD,

    EXECUTE_CMD,
    EXECUTE_INSTR,

    CMD_WRITEE2,
    CMD_READE2,

    RETRIEVERFCONFIGSIZE,
    RETRIEVERFCONFIG,
    UPDATERFCONFIG,
    AGC_VALUE,

    //ISO/IEC 15693
    INVENTORY,
    /// <summary>
    /// The INVENTORY just above is KeyMessage.INVENTORY. It is a different type and value from
    /// OutputType.INVENTORY, so the two cannot be compared or cast into each other by name.
    /// </summary>
    READ_SLI_BLOCK,
    INVENTORYREAD_15693,
    INVENTORYENDLESS_15693,
    DATAXCHG_15693,

    //Display
    DISPLAY_AIDS,
    /// <summary>
    /// All display members come after all command members, so every DISPLAY_ value is larger than
    /// any command value declared above it.
    /// </summary>
    DISPLAY_FIELDON,
    DISPLAY_FIELDOFF,
    DISPLAY_FIELDRESET,
    DISPLAY_SOFTRESET,
    DISPLAY_READREGISTER,
    DISPLAY_WRITEREGISTER,
    DISPLAY_DESELECTCARD,
    DISPLAY_DATAEXCHANGEL4,
    DISPLAY_HALTA,
    DISPLAY_ATQA,
    DISPLAY_UID,
    DISPLAY_SAK,
    DISPLAY_ATS,
    DISPLAY_IDMPMM,
    DISPLAY_PUPI,
    DISPLAY_PERFORMLPCD,
    DISPLAY_ROUTESIGNAL,
    DISPLAY_READE2,
    DISPLAY_WRITEE2,
    DISPLAY_WRITEREGISTERMASK,
    DISPLAY_WRITEE2MASK,
    DISPLAY_READLPCD,
    DISPLAY_DUMP,
    DISPLAY_LOADE2,
    DISPLAY_CONFIGXMLFILEREGISTERS,
    DISPLAY_CONFIGXMLFILETESTSIGNALS,
    DISPLAY_CONFIGXMLFILEE2,
    DISPLAY_FILELOADE2,
    DISPLAY_SAVEEEPROMDUMP,
    DISPLAY_SAVELOGFILE,
    DISPLAY_ENDLESSREQA,
    DISPLAY_ENDLESSREQB,
    DISPLAY_AGC_VALUE,
    DISPLAY_CURRENT_ITVDD,

    //ISO/IEC 15693 display
    DISPLAY_INVENTORY,
    DISPLAY_SLI_BLOCK,
    DISPLAY_INVENTORY_READ,
    DISPLAY_INVENTORYENDLESS,
    DISPLAY_DATAEXCHANGE15693
}

/// <summary>
/// The member names are spelled exactly like XMLFile's OUTPUTPIN_TYPE_ANALOG,
/// OUTPUTPIN_TYPE_DIGITAL and OUTPUTPIN_TYPE_BOTH strings.
/// </summary>
public enum OutputPinType {
    ANALOG,
    DIGITAL,
    BOTH
}

public enum OutputType {
    /// <summary>
    /// The trailing numbers restate each member's implicit value, for example ATQA is 4. They stay
    /// correct only while no member is added, removed or reordered above them.
    /// </summary>
    NONE,                           // ................................................. 0
    AIDS,                           // ................................................. 1
    REGISTER_CONTENT,               // ................................................. 2
    DATA_L4,                        // ................................................. 3
    ATQA,                           // ................................................. 4
    UID,                            // ................................................. 5
    SAK,                            // ................................................. 6
    ATS,                            // ................................................. 7
    IDMPMM,                         // ................................................. 8
    PUPI,                           // ................................................. 9
    AGC_SETTLINGTIME,               // ................................................. 10
    AGC_THRESHOLD,                  // ................................................. 11
    DUMP_EEPROM,                    // ................................................. 12
    NUMBER_REQA,                    // ................................................. 13
    NUMBER_REQAFAIL,                // ................................................. 14
    NUMBER_REQB,                    // ................................................. 15
    NUMBER_REQBFAIL,                // ................................................. 16
    INVENTORY,                      // ................................................. 17
    SLI15693_INVENTORYREAD,         // ................................................. 18
    NUMBER_INVENTORY,               // ................................................. 19
    NUMBER_INVENTORYFAIL,           // ................................................. 20
    DATA_XCHG_15693,                // ................................................. 21
    READ_BLOCK_SLI                  // ................................................. 22
}

public enum LogEventType {
    COMMAND_STATUS_SUCCESS,
    COMMAND_STATUS_ERROR,
    USER_ERROR
}

/// <summary>
/// NOT_CONNECTED is 0, so a SystemState field that is never assigned reads as NOT_CONNECTED.
/// </summary>
public enum SystemState {
    NOT_CONNECTED,
    CONNECTED,
    L3A,
    L4,
    F,
    L3B,
    SLITag,
    IDLE,
    EXAMPLE_APPLICATION
};

/// <summary>
/// The member names are spelled exactly like XMLFile's E2_REGION_ACCESS_RO, E2_REGION_ACCESS_RW and
/// E2_REGION_ACCESS_NOTACCESSIBLE strings.
/// </summary>
public enum RegionAccess {
    RO,             // e2prom region is Read Only
    RW,             // e2prom region is Read Write
    NOT_ACCESSIBLE  // region is not accessible
};

public enum AccessRight {
    READ,
    READ_WRITE
}

public enum RFfieldState {
    ON,
    OFF,
    RESET
}
