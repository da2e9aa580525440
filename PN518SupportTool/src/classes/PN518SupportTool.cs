/*
 * Wraps a USB board link, a PN518 hardware layer, protocol layers and application layers behind
 * one facade. Most public methods forward to one layer, append the returned StatusMessage to an
 * in-memory log and move a shared SystemState according to the result type. initSupportTool runs a
 * fixed start-up order: three XML configuration loads, then BALInit only when the tool was
 * NOT_CONNECTED, then OSALInit, HALInit, the protocol inits and the application inits, stopping at
 * the first step that does not succeed. Card operations check a separately tracked RF field state
 * and refuse when it is OFF. The register list and EEPROM mapping loaded from XML are shared by
 * the register, EEPROM, LPCD and DPC methods, so those methods depend on the loads having run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraviNor;
using System.Windows;
using ARMBoard;
using System.ComponentModel;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Holds one instance of each layer for its whole lifetime. The layers are tied to each other
    /// only inside the init methods below, so card, register and EEPROM operations assume
    /// initSupportTool has completed. Every operation that produces a StatusMessage appends it to
    /// listStatusMessage, apart from the early field-OFF refusals and a few intermediate statuses
    /// noted below.
    /// </summary>
    public class PN518SupportTool
    {
        /// <summary>
        /// Coarse session state. It is NOT_CONNECTED after construction, after init errors, after
        /// closePort and after firmware download. It becomes CONNECTED after a full init, and
        /// card-level values such as L3A, L3B, L4, F, SLITag and IDLE follow successful card
        /// commands. initSupportTool reads it to decide whether the board link must be opened
        /// again.
        /// </summary>
        SystemState state;
        /// <summary>
        /// Field state as last recorded through setRFState or softReset. RFField and the AGC tests
        /// switch the hardware field without touching this value, so callers must keep it in step
        /// themselves. Before any assignment it holds default(RFfieldState).
        /// </summary>
        RFfieldState FieldState;
        /// <summary>
        /// Running log of the StatusMessages produced through this class, in call order.
        /// saveLogInformation exports the whole list and sendOneStatusMessage reads its second
        /// entry. No method here removes entries.
        /// </summary>
        List<StatusMessage> listStatusMessage;

        /* Variables */
        BoardCommunication USBcommunication;
        /// <summary>
        /// Created with a null BAL. It only receives the board's BAL in HALInit, so it must not be
        /// used for hardware calls before that step.
        /// </summary>
        HardwareLayerPN518 PN518;
        /// <summary>
        /// Hosts the protocol objects. The PAL144434 object is re-initialised after each successful
        /// layer-4 activation, and it is the base that PALMifareInit builds the Mifare object on.
        /// </summary>
        ProtocolLayer PALLayer;
        /// <summary>
        /// Application objects that are initialised on top of the PALMifare object and the
        /// palsli15693 object, together with the hardware layer.
        /// </summary>
        ApplicationLayer ALLayer;
        /// <summary>
        /// Used only by SFWU, which leaves state NOT_CONNECTED whatever the result.
        /// </summary>
        FirmwareDowloader SecureFWUpgrade;
        /// <summary>
        /// Used to download, run, ping, stop and close the example application. The download leaves
        /// state NOT_CONNECTED, and run and ping set it according to the result type.
        /// </summary>
        SecFWDownloader SecFWUpdater;
        
        /* Configuration XML FILE */
        List<Register> registerList;
        /* EEPROM NFC CONFIGURATION */
        E2PROM mappingE2prom;
        /* TEST SIGNALS CONFIGURATION */
        List<OutputPin> outputpin;
        /// <summary>
        /// analogtestsignal, together with outputpin above and debugsignalsgroup below, is filled
        /// by loadXMLTestSignalConfiguration through out parameters. The getters return these lists
        /// as they are, and each is null until that load assigns it.
        /// </summary>
        List<AnalogTestSignal> analogtestsignal;
        List<DebugSignalsGroup> debugsignalsgroup;

        /// <summary>
        /// Raised from PN518SupportTool_PollResult, with this instance as sender, whenever a
        /// subscribed layer reports a poll result. Relayed messages are not added to
        /// listStatusMessage.
        /// </summary>
        public event AsyncMessageHandler MessageAdded;

        /// <summary>
        /// Set only through setStopAGCLoading and tested once per CorrelationTest iteration, after
        /// the current reading has been recorded, so the reading taken in the stopping iteration is
        /// kept. The flag keeps its value between runs: a caller must pass false before a new
        /// sweep, or that sweep ends after its first reading.
        /// </summary>
        private Boolean endStopAGC = false;
        /// <summary>
        /// Lock taken around the read of endStopAGC inside the CorrelationTest loop.
        /// </summary>
        private Object StopAGClockObject = new Object();


        /// <summary>
        /// Builds every layer but sends nothing to the hardware. state starts at NOT_CONNECTED, so
        /// the first initSupportTool call always opens the board link through BALInit.
        /// </summary>
        public PN518SupportTool()
        {
            listStatusMessage = new List<StatusMessage>();

            state                   = SystemState.NOT_CONNECTED;
            USBcommunication        = new BoardCommunication();
            SecureFWUpgrade         = new FirmwareDowloader();
            SecFWUpdater            = new SecFWDownloader();

            // The null BAL is replaced in HALInit with the BAL obtained from USBcommunication.
            PN518                   = new HardwareLayerPN518(null);

            PALLayer                = new ProtocolLayer();
            ALLayer                 = new ApplicationLayer();

            /* Set Event for the Logging message */         
            PALLayer.getPAL14443B().PollResult  += new PollResultHandler(PN518SupportTool_PollResult);
            // These subscriptions, together with the 14443B one above, route poll results from the
            // 14443A, 14443B and palsli15693 objects and from the hardware layer into one handler,
            // which re-raises them as MessageAdded. The 14443-4, Mifare and Felica objects are not
            // subscribed here.
            PALLayer.getPAL14443A().PollResult  += new PollResultHandler(PN518SupportTool_PollResult);
            PALLayer.getpalsli15693().PollResult+= new PollResultHandler(PN518SupportTool_PollResult);
            PN518.PollResult                    += new PollResultHandler(PN518SupportTool_PollResult);
        }

        /* Layer initialisation */
        public StatusMessage BALInit()
        {
            // Unlike the other init wrappers, this one logs only a successful result. An error
            // sets NOT_CONNECTED, and a USER_ERROR changes neither the log nor the state, but the
            // status is returned to the caller in all three cases.
            StatusMessage status = USBcommunication.BALInit();
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    listStatusMessage.Add(status);
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /// <summary>
        /// initSupportTool runs this after OSALInit and, when the tool starts unconnected, after
        /// BALInit.
        /// </summary>
        public StatusMessage HALInit()
        {
            // The BAL is fetched from the board link and handed over on every call, so a link
            // reopened by BALInit is always the one the hardware layer receives.
            PN518.setBAL(USBcommunication.getBal());

            StatusMessage status = PN518.HALInit();
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /// <summary>
        /// Like the other init wrappers, it logs every result and drops the state to NOT_CONNECTED
        /// only on COMMAND_STATUS_ERROR. USER_ERROR leaves the state as it was.
        /// </summary>
        public StatusMessage OSALInit()
        {
            StatusMessage status = PN518.OSALInit();
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /// <summary>
        /// Each PAL init below receives the hardware layer, except PALMifareInit, which is built on
        /// the 14443-4 object instead.
        /// </summary>
        public StatusMessage PAL14443AInit()
        {
            StatusMessage status = PALLayer.getPAL14443A().PALInit(PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;  
        }

        public StatusMessage PAL14443BInit()
        {
            StatusMessage status = PALLayer.getPAL14443B().PALInit(PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /// <summary>
        /// The same 14443-4 init is repeated by Activate_ISO14443B, activateLayer4A and
        /// activateCardA after each successful activation.
        /// </summary>
        public StatusMessage PAL144434Init()
        {
            StatusMessage status = PALLayer.getPAL144434().PALInit(PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage PALMifareInit()
        {
            // Takes the 14443-4 object as its base, so it relies on PAL144434Init having run
            // first, which initSupportTool ensures by its order.
            StatusMessage status = PALLayer.getPALMifare().PALInit(PALLayer.getPAL144434());
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage PALFelicaInit()
        {
            StatusMessage status = PALLayer.getPALFelica().PALInit(PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage PALSLI15693Init()
        {
            StatusMessage status = PALLayer.getpalsli15693().PALInit(PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* Secure File Application */
        // ALMFD
        public StatusMessage ALMFDFInit()
        {
            // Built on the Mifare protocol object and the hardware layer. On error it returns
            // early, which gives the same result as the break used in the other wrappers.
            StatusMessage status = ALLayer.getALMFDesFire().ALInit(PALLayer.getPALMifare(), PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    return status;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;  
        }

        // ALSli15693
        public StatusMessage ALSLI15693Init()
        {
            // Built on the palsli15693 protocol object and the hardware layer, so PALSLI15693Init
            // must run first.
            StatusMessage status = ALLayer.getALSli15693().ALInit(PALLayer.getpalsli15693(), PN518);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    return status;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        // Support tool Initialisation
        public List<StatusMessage> initSupportTool()
        {
            /* Initialisation of support tool support sequence:
                * 1) BALInit (if not done before)
                * 2) OSALInit 
                * 3) HALInit + hard Reset of the RF IC
                * 4) PAL14443AInit 
                * 5) PAL14443BInit 
                * 6) PAL144434Init 
                * 7) PALMifareInit 
                * 8) PALFelicainit 
                */
            // record the status messages
            List<StatusMessage> listStatusMessageTemp = new List<StatusMessage>();

            StatusMessage initStepStatusMessage;
            // Taken before any step runs. Only a NOT_CONNECTED start triggers BALInit, so a
            // re-init while the port is open reuses the existing link.
            SystemState lastState = getState();

            // Every step appends its status to a list local to this call, so the caller gets
            // exactly the messages of this run, while each step also records into the shared log.
            // Any non-success status returns the list at once, with that failing message last.
            initStepStatusMessage = this.loadXMLRegisterConfiguration();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // Must follow the register load, because the mapping loader receives registerList by
            // reference and may change or replace it.
            initStepStatusMessage = this.loadXMLE2promMappingConfiguration();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // load XML configuration for test signals
            initStepStatusMessage = this.loadXMLTestSignalConfiguration();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // When the tool is not NOT_CONNECTED, the board link is kept and only the layers above
            // it are initialised again.
            if (lastState == SystemState.NOT_CONNECTED)
            {
                // 1) BALInit
                initStepStatusMessage = this.BALInit();
                listStatusMessageTemp.Add(initStepStatusMessage);
                if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
                {
                    return listStatusMessageTemp;
                }
            }
            // 2) OSALInit
            initStepStatusMessage = this.OSALInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 3) HALInit + hard Reset of the RF IC
            initStepStatusMessage = this.HALInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 4) PAL14443AInit
            initStepStatusMessage = this.PAL14443AInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 4) PAL14443BInit
            initStepStatusMessage = this.PAL14443BInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 5) PAL144434Init
            initStepStatusMessage = this.PAL144434Init();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 6) PALMifareInit
            initStepStatusMessage = this.PALMifareInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 7) PALFelciainit
            initStepStatusMessage = this.PALFelicaInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 7) PALSLI15693init
            initStepStatusMessage = this.PALSLI15693Init();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 9) ALMFDFInit
            initStepStatusMessage = this.ALMFDFInit();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // 9) ALSLI15693Init
            initStepStatusMessage = this.ALSLI15693Init();
            listStatusMessageTemp.Add(initStepStatusMessage);
            if (initStepStatusMessage.getType() != LogEventType.COMMAND_STATUS_SUCCESS)
            {
                return listStatusMessageTemp;
            }
            // Reached only when all steps succeed, which is 14 steps from NOT_CONNECTED or 13 when
            // BALInit is skipped. This is the only assignment of CONNECTED in the init path.
            state = SystemState.CONNECTED;
            return listStatusMessageTemp;
        }
        /* function to load the Register configuration */
        public StatusMessage loadXMLRegisterConfiguration()
        {
            // The status starts as a success and becomes USER_ERROR only when one of the catch
            // blocks runs. Its information text is extended with the error details.
            StatusMessage status = new StatusMessage(new Status_t(),
                                                    "Loading of the PN518 Registers XML File configuration",
                                                    LogEventType.COMMAND_STATUS_SUCCESS, 
                                                    null);
            listStatusMessage.Add(status);

            DisplayMessage displayMessage;

            string xmlFilePath;
            // The XML file is looked up one directory above the executable's folder. For example,
            // an assembly at X\bin\app.exe gives X\ConfigurationXML\registersPN518.xml.
            string whole_path = Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The separator is prepended by hand because the parent's FullName is concatenated as
            // a plain string, not combined with Path.Combine.
            string consecutive_path = Path.DirectorySeparatorChar + Path.Combine("ConfigurationXML", "registersPN518.xml");
            xmlFilePath = Directory.GetParent(Directory.GetParent(whole_path).FullName).FullName + consecutive_path;
             
            try
            {
                displayMessage = new DisplayMessage(KeyMessage.DISPLAY_CONFIGXMLFILEREGISTERS);
                status.addMessage(displayMessage);

                // registerList is replaced as a whole. If the loader throws, the assignment does
                // not happen and the previous list stays in place.
                registerList = FileLoader.loadRegisterLayout(xmlFilePath);
            }catch (FileLoaderException fe)
            {
                status.setInformation(status.getInformation()+ "\n(Incorrect XML layout)\nDetails of the error:\n" + fe.Message);
                status.setType(LogEventType.USER_ERROR);
            }catch (Exception e)
            {
                // FileLoaderException is caught first and reported as an XML layout error. Any
                // other exception falls to this catch, which also names the full file path.
                status.setInformation(status.getInformation() + "\n(Exception thrown due to the loading of the file:"+xmlFilePath+")\nDetails of the error:\n" + e.Message);
                status.setType(LogEventType.USER_ERROR);
            }
        
            // Only success or USER_ERROR can come out of the code above, so this switch forces
            // NOT_CONNECTED whenever the load failed.
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
            }

            return status;
        }
        /* function to load the E2Prom memory mapping configuration */
        public StatusMessage loadXMLE2promMappingConfiguration()
        {
            // Same structure and error handling as the register load, for the EEPROM mapping file
            // in the same ConfigurationXML folder.
            StatusMessage status = new StatusMessage(new Status_t(),
                                                    "Loading of the PN518 E2prom mapping XML File configuration",
                                                    LogEventType.COMMAND_STATUS_SUCCESS,
                                                    null);
            listStatusMessage.Add(status);

            DisplayMessage displayMessage;

            string xmlFilePath;
            string whole_path = Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string consecutive_path = Path.DirectorySeparatorChar + Path.Combine("ConfigurationXML", "E2PromPN518mapping.xml");
            xmlFilePath = Directory.GetParent(Directory.GetParent(whole_path).FullName).FullName + consecutive_path;

            try
            {
                displayMessage = new DisplayMessage(KeyMessage.DISPLAY_CONFIGXMLFILEE2);
                status.addMessage(displayMessage);

                // mappingE2prom is an out argument, so the loader assigns it. registerList is
                // passed by ref and may be edited or replaced, which is why the register file has
                // to be loaded first.
                FileLoader.loadFileE2PromMapping(xmlFilePath, out this.mappingE2prom, ref this.registerList);
            }catch (FileLoaderException fe)
            {
                status.setInformation(status.getInformation() +"\n(Incorrect XML layout)\nDetails of the error:\n" + fe.Message);
                status.setType(LogEventType.USER_ERROR);
            }catch (Exception e)
            {
                status.setInformation(status.getInformation() + "\n(Exception thrown due to the loading of the file:" + xmlFilePath + ")\nDetails of the error:\n" + e.Message);
                status.setType(LogEventType.USER_ERROR);
            }
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
            }
            return status;
        }

        /* function to load the Test Signals configuration */
        public StatusMessage loadXMLTestSignalConfiguration()
        {
            // Same structure and error handling as the other two XML loads, for the test signal
            // file.
            StatusMessage status = new StatusMessage(new Status_t(),
                                                    "Loading of the PN518 Test Signals XML File configuration",
                                                    LogEventType.COMMAND_STATUS_SUCCESS,
                                                    null);
            listStatusMessage.Add(status);

            DisplayMessage displayMessage;

            string xmlFilePath;
            string whole_path = Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string consecutive_path = Path.DirectorySeparatorChar + Path.Combine("ConfigurationXML", "testSignalsPN518.xml");
            xmlFilePath = Directory.GetParent(Directory.GetParent(whole_path).FullName).FullName + consecutive_path;

            try
            {
                displayMessage = new DisplayMessage(KeyMessage.DISPLAY_CONFIGXMLFILETESTSIGNALS);
                status.addMessage(displayMessage);

                // The fields themselves are passed as out arguments, so the loader writes directly
                // into outputpin, analogtestsignal and debugsignalsgroup.
                FileLoader.loadFileTestSignals(xmlFilePath, out outputpin, out analogtestsignal, out debugsignalsgroup);
            }catch (FileLoaderException fe)
            {
                status.setInformation(status.getInformation() + "\n(Incorrect XML layout)\nDetails of the error:\n" + fe.Message);
                status.setType(LogEventType.USER_ERROR);
            }
            catch (Exception e)
            {
                status.setInformation(status.getInformation() + "\n(Exception thrown due to the loading of the file:" + xmlFilePath + ")\nDetails of the error:\n" + e.Message);
                status.setType(LogEventType.USER_ERROR);
            }
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
            }
            return status;
        }
        /* Get IDm and PMm Felica functionality */
        public StatusMessage getIDmPMm(int dataRate, bool optionLoadProtocol)
        {
            StatusMessage status;

            // Each transaction-starting method checks the tracked field state first. This refusal
            // is returned without being logged and without changing state.
            if(this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn ON RF FIELD for any transaction");

                return status;
            }

            status = PALLayer.getPALFelica().getIDmPMm(dataRate, optionLoadProtocol);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    // A successful Felica read moves the session to F. An error returns it to
                    // CONNECTED, which drops any earlier card-level state.
                    state = SystemState.F;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* Activate 14443B Card */
        public StatusMessage activateCardB(bool multiple, bool reset, byte datarate, uint timeout, int timeinterREQ, bool optionLoadProtocol)
        {
            StatusMessage status;

            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn ON RF FIELD for any transaction");

                return status;
            }

            status = PALLayer.getPAL14443B().activateCardB(multiple, reset, datarate, timeout, timeinterREQ, optionLoadProtocol);
            listStatusMessage.Add(status);
            // For a single activation, success leaves the session at L3B. For a multiple-card run,
            // success resets it to CONNECTED. Errors leave the state unchanged in both cases.
            if (!multiple)
            {
                switch (status.getType())
                {
                    case LogEventType.COMMAND_STATUS_SUCCESS:
                        state = SystemState.L3B;
                        break;
                    case LogEventType.COMMAND_STATUS_ERROR:
                        break;
                    case LogEventType.USER_ERROR:
                        break;
                }
            }
            else
            {
                switch (status.getType())
                {
                    case LogEventType.COMMAND_STATUS_SUCCESS:
                        state = SystemState.CONNECTED;
                        break;
                    case LogEventType.COMMAND_STATUS_ERROR:
                        break;
                    case LogEventType.USER_ERROR:
                        break;
                }
            }
            return status;
        }
        
        public StatusMessage Activate_ISO14443B()
        {
            StatusMessage status;
            StatusMessage status_temp;
            
            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn ON RF FIELD for any transaction");

                return status;
            }

            status = PALLayer.getPAL14443B().ActivateCard_ISO14443B();
            listStatusMessage.Add(status);

            // On success the state moves to L3B and then, if the 14443-4 re-init succeeds, to L4.
            // If the re-init returns COMMAND_STATUS_ERROR, its message is returned instead of the
            // activation message and the state stays L3B. A USER_ERROR from the re-init is logged,
            // but the activation success is still returned.
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.L3B;
                    status_temp = PALLayer.getPAL144434().PALInit(this.PN518);
                    listStatusMessage.Add(status_temp);
                    switch (status_temp.getType())
                    {
                        case LogEventType.COMMAND_STATUS_SUCCESS:
                            state = SystemState.L4;
                            break;
                        case LogEventType.COMMAND_STATUS_ERROR:
                            return status_temp;
                        case LogEventType.USER_ERROR:
                            break;
                    }
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* for loop during a waitCardRemoval */
        public void setEnduserB(bool endLoop)
        {
            // Forwarded to the 14443B object, which reads the flag in its waitCardRemoval loop.
            PALLayer.getPAL14443B().setEnduser(endLoop);
        }

        public StatusMessage activateLayer3A(bool optionLoadProtocol, bool optionRequestA)
        {
            StatusMessage status;

            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn ON RF FIELD for any transaction");

                return status;
            }

            // Success sets L3A. The two option flags are passed through unchanged.
            status = PALLayer.getPAL14443A().activateLayer3A(optionLoadProtocol, optionRequestA);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.L3A;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage haltA()
        {
            // No field check is made here. Success moves the session to IDLE, and errors leave the
            // state unchanged.
            StatusMessage status = PALLayer.getPAL14443A().haltA();
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.IDLE;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /// <summary>
        /// Unlike the layer-3 call, this has no field check. The state becomes L4 only when both
        /// the layer-4 activation and the 14443-4 re-init succeed. A re-init USER_ERROR leaves the
        /// state unchanged but still returns the activation status.
        /// </summary>
        public StatusMessage activateLayer4A(byte dataRate)
        {
            StatusMessage status = PALLayer.getPAL14443A().activateLayer4A(dataRate);
            listStatusMessage.Add(status);
            StatusMessage status_temp;

            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:

                    status_temp = PALLayer.getPAL144434().PALInit(this.PN518);
                    listStatusMessage.Add(status_temp);
                    switch(status_temp.getType())
                    {
                        case LogEventType.COMMAND_STATUS_SUCCESS:
                            state = SystemState.L4;
                            break;
                        case LogEventType.COMMAND_STATUS_ERROR:
                            return status_temp;
                        case LogEventType.USER_ERROR:
                            break;
                    }

                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* function to test */
        public StatusMessage activateCardA(bool multiple, bool reset, byte datarate, uint timeout, int timeinterREQ)
        {
            StatusMessage status;

            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn RF FIELD ON for any transaction");

                return status;
            }

            // With multiple false, this follows activateLayer4A: success re-initialises the
            // 14443-4 object and sets L4 when that succeeds, and a re-init error is returned in
            // place of the activation status.
            status = PALLayer.getPAL14443A().activateCardA(multiple, reset, datarate, timeout, timeinterREQ);

            listStatusMessage.Add(status);

            StatusMessage status_temp;

            if (!multiple)
            {
                switch (status.getType())
                {
                    case LogEventType.COMMAND_STATUS_SUCCESS:
                        status_temp = PALLayer.getPAL144434().PALInit(this.PN518);
                        listStatusMessage.Add(status_temp);
                        switch (status_temp.getType())
                        {
                            case LogEventType.COMMAND_STATUS_SUCCESS:
                                state = SystemState.L4;
                                break;
                            case LogEventType.COMMAND_STATUS_ERROR:
                                return status_temp;
                            case LogEventType.USER_ERROR:
                                break;
                        }
                        break;
                    case LogEventType.COMMAND_STATUS_ERROR:
                        break;
                    case LogEventType.USER_ERROR:
                        break;
                }
            }
            else
            {
                // For multiple-card runs the result is only logged, and the state is never
                // changed.
                switch (status.getType())
                {
                    case LogEventType.COMMAND_STATUS_SUCCESS:
                        break;
                    case LogEventType.COMMAND_STATUS_ERROR:
                        break;
                    case LogEventType.USER_ERROR:
                        break;
                }
            }
            return status;
        }

        /// <summary>
        /// Passes the message through unchanged, with this instance as sender. When nothing is
        /// subscribed, the message is dropped.
        /// </summary>
        private void PN518SupportTool_PollResult(object sender, StatusMessage m)
        {
            if (MessageAdded != null)
            {
                MessageAdded(this, m);
            }
        }

        /* for loop during a waitCardRemoval */
        public void setEnduserA(bool endLoop)
        {
            // Forwarded to the 14443A object, which reads the flag in its waitCardRemoval loop.
            PALLayer.getPAL14443A().setEnduser(endLoop);
        }

        /* function to test */
        public StatusMessage getAppIds()
        {
            // Uses the DESFire object set up in ALMFDFInit. The result is only logged, and the
            // state is unchanged.
            StatusMessage status = ALLayer.getALMFDesFire().getAppIds();
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }
        public StatusMessage ReadSLIBlock(byte bBlockNum)
        {
            // No field check is made. The block number is passed through unchanged, and the state
            // is not touched.
            StatusMessage status = ALLayer.getALSli15693().ReadSingleBlock(bBlockNum);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        public StatusMessage ISO15693_GetInventory(bool optionLoadProtocol, byte bTimeSlots)
        {
            StatusMessage status;
            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn ON RF FIELD for any transaction");

                return status;
            }

            // Success moves the session to SLITag. Errors leave the state unchanged, and the
            // time-slot byte is passed through unchanged.
            status = PALLayer.getpalsli15693().ISO15693_Inventory(optionLoadProtocol, bTimeSlots);

            listStatusMessage.Add(status);

            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.SLITag;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage InventoryRead_15693(bool multiple, bool reset, bool fastInventory, uint timeout, int timeinterInventory, bool optionLoadProtocol)
        {
            StatusMessage status;

            if (this.getRfState() == RFfieldState.OFF)
            {
                status = new StatusMessage(new Status_t(), "Field OFF", LogEventType.USER_ERROR, null);
                status.setInformation("Turn RF FIELD ON for any transaction");

                return status;
            }

            // The callee takes timeout before fastInventory, which is the reverse of this method's
            // own parameter order. Success sets CONNECTED rather than SLITag.
            status = PALLayer.getpalsli15693().InventoryRead15693(multiple, reset, timeout, fastInventory, timeinterInventory, optionLoadProtocol);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.CONNECTED;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        } 

        public StatusMessage dataExchange_15693(byte[] dataToTransmitt, bool TXCRC, bool RXCRC)
        {
            // Raw exchange through the palsli15693 object, with separate CRC flags for transmit
            // and receive. The result is only logged.
            StatusMessage status = PALLayer.getpalsli15693().dataExchange(dataToTransmitt, TXCRC, RXCRC);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        /* for loop during a waitCardRemoval */
        public void setEnduser15693(bool endLoop)
        {
            // Forwarded to the palsli15693 object, which reads the flag in its waitCardRemoval
            // loop.
            PALLayer.getpalsli15693().setEnduser(endLoop);
        }

        /* Read register functionnality */
        public StatusMessage readRegister(Register register, Protocol protocol)
        {
            // The Register and Protocol objects are passed through unchanged. The result is only
            // logged, and the state is never touched.
            StatusMessage status = PN518.readRegister(register, protocol);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        public StatusMessage writeRegister(Register register, Protocol protocol, uint value, uint mask)
        {
            // value and mask are forwarded unchanged, so how the mask merges with the current
            // register content is decided by the hardware layer.
            StatusMessage status = PN518.writeRegister(register, protocol, value, mask);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* E2Prom Dump functionality */
        public StatusMessage saveEEPROMDump(string path)
        {
            // Writes the mapping held in memory rather than reading the chip. dumpEEPROM passes
            // that mapping by ref to the hardware layer, so it can be refreshed before saving.
            // Only FileLoaderException is caught, so other exceptions reach the caller.
            StatusMessage status = new StatusMessage(new Status_t(),
                                                    "Saving of the E2PROM dump data into the file",
                                                    LogEventType.COMMAND_STATUS_SUCCESS,
                                                    null);
            listStatusMessage.Add(status);
            try
            {
                DisplayMessage displayMessage = new DisplayMessage(KeyMessage.DISPLAY_SAVEEEPROMDUMP);
                status.addMessage(displayMessage);

                FileLoader.exportFileDump(path, mappingE2prom);
                
            }catch(FileLoaderException exception)
            {
                status.setType(LogEventType.USER_ERROR);
                status.setInformation(status.getInformation() + "\nDetails of the error:\n"+ exception.Message);
                return status;
            }
            return status;
        }

        /* write and read one byte from the eeprom */
        public StatusMessage ReadEEPROM(byte address, out byte data)
        {
            // data stays 0 unless the read succeeds. On success, the first byte of the one-byte
            // request is returned.
            data = 0;
            StatusMessage status;
            byte[] dataRead;
            status = PN518.EEPROM_Read(address, out dataRead, 1);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                  data = dataRead[0];
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage WriteEEPROM(byte address, byte data)
        {
            StatusMessage status;
            // The single byte is wrapped in a one-element array, because the hardware call takes a
            // buffer and a length.
            byte[] dataArray = new byte[1];
            dataArray[0] = data;
            status = PN518.EEPROM_Write(address, dataArray, 1);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        public StatusMessage loadEEPROM()
        {
            // Hands the current in-memory mapping to the hardware layer. After loadEEPROMFile has
            // merged a file, this is the call that passes the file's content on.
            StatusMessage status = PN518.loadE2Prom(mappingE2prom);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
              
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage loadEEPROMFile(string path)
        {
            // Validates a file against the current mapping and merges it into memory. No hardware
            // call is made here.
            StatusMessage status = new StatusMessage(new Status_t(),
                                                    "Loading of the file containing the E2PROM data",
                                                    LogEventType.COMMAND_STATUS_SUCCESS,
                                                    null);
            listStatusMessage.Add(status);

            E2PROM newE2Prom;
            try
            {
                DisplayMessage displayMessage = new DisplayMessage(KeyMessage.DISPLAY_FILELOADE2);
                status.addMessage(displayMessage);

                // registerList is passed by ref, so the loader may change it even when the mapping
                // check below then rejects the file.
                FileLoader.loadFileEEPROM(path, out newE2Prom, ref registerList);
            }
            catch(FileLoaderException exception)
            {
                status.setType(LogEventType.USER_ERROR);
                status.setInformation(status.getInformation() + "\nDetails of the error:\n" + exception.Message);
                return status;
            }

            // E2PROM.Equals decides whether the file's layout matches the expected mapping. After
            // a normal return newE2Prom is always assigned, because it is an out argument.
            if (!newE2Prom.Equals(this.mappingE2prom))
            {
                status.setType(LogEventType.USER_ERROR);
                status.setInformation(status.getInformation() + "\nEEPROM mapping of the file:" + path +" does not match with the expected mapping.\nTake E2PromPN518mapping.xml as model.");
                return status;
            }

            // Each file region is matched to the current mapping by its offset, then emptied and
            // refilled. The mapping object itself stays the one shared with the other methods, so
            // only its data changes.
            foreach (RegionData Rdata in newE2Prom.getRegionData())
            {
                this.mappingE2prom.getRegionData(Rdata.getRegionOffset()).clearData();
                this.mappingE2prom.getRegionData(Rdata.getRegionOffset()).addData(Rdata.getData());
            }
            return status;
        }

        public StatusMessage dumpEEPROM()
        {
            // mappingE2prom is passed by ref, so the hardware layer can fill or replace the shared
            // mapping that saveEEPROMDump and the LPCD and DPC methods read.
            StatusMessage status = PN518.dumpE2Prom(ref mappingE2prom);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:

                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* Get the register list in order to populate the combo box items */
        public List<Register> getRegisterList()
        {
            // Returns the live list, not a copy. It is null until the register XML has loaded.
            return registerList;
        }

        /* RF field switch ON/OFF */
        public StatusMessage RFField(RFfieldState state)
        {
            /* Prebehold of the current card state */
            if (state == RFfieldState.RESET)
            {
                // RESET drops any card-level state to CONNECTED before the hardware call, whether
                // or not that call succeeds. ON and OFF leave the state alone. The parameter
                // shadows the field, so the field is reached through this.
                this.state = SystemState.CONNECTED;
            }

            // FieldState is not updated here, so callers record the new field state with
            // setRFState.
            StatusMessage status = PN518.RFField(state);
            listStatusMessage.Add(status);

            return status;
        }

        /* log file auto save */
        public StatusMessage saveLogInformation(string path)
        {

            // The save message is added to the log before the export, so the exported log includes
            // this entry.
            StatusMessage status = new StatusMessage(new Status_t(), 
                                                    "Saving of the log file",
                                                    LogEventType.COMMAND_STATUS_SUCCESS, 
                                                    null);
            listStatusMessage.Add(status);

            try
            {
                DisplayMessage displayMessage = new DisplayMessage(KeyMessage.DISPLAY_SAVELOGFILE);
                status.addMessage(displayMessage);

                // Exports the whole accumulated list. Only LogFileTextException is caught; any
                // other exception reaches the caller.
                LogFileText.exportLog(path, this.listStatusMessage);
            }
            catch (LogFileTextException exception)
            {
                status.setType(LogEventType.USER_ERROR);
                status.setInformation(status.getInformation() + "\nDetails of the error:\n" + exception.Message);
                return status;
            }
            return status;
        }
        /* for loop during waitCardRemoval for the LowPowerCardDetection*/
        public void setEnduserLPCD(bool endLoop)
        {
            // Forwarded to the hardware layer, which reads the flag in its low-power card
            // detection wait loop.
            PN518.setEnduserLPCD(endLoop);
        }
        public void RESET_DUT()
        {
            // Hard reset without logging and without touching state or FieldState, unlike
            // softReset.
            PN518.PN5180_HardReset();
        }

        /* Return all output pin configuration */
        public List<OutputPin> getOutputPin()
        {
            // This getter and the two below return the live lists from the test signal XML, or
            // null before that load.
            return this.outputpin;
        }

        /* Return all analogic signals configuration */
        public List<AnalogTestSignal> getAnalogTestSignal()
        {
            return this.analogtestsignal;
        }
        
        /* Return all debug signals grouped configuration */
        public List<DebugSignalsGroup> getDebugSignalGroup()
        {
            return this.debugsignalsgroup;
        }

        /* Software reset */
        public StatusMessage softReset()
        {
            // After the reset, the state is set to CONNECTED and the field is recorded as OFF,
            // whatever the reset's status type.
            StatusMessage status = PN518.softReset();
            listStatusMessage.Add(status);
            
            /* Reset state to CONNECTED like for the HALInit */
            setState(SystemState.CONNECTED);
            setRFState(RFfieldState.OFF);

            return status;
        }

        /* Assign pins to a test signals group */
        public StatusMessage routeSignal(DebugSignalsGroup signalgroup, Dictionary<int, TestSignal> listSignal, Dictionary<int, OutputPin> listPin)
        {
            // Routes a group of test signals to pins. Both dictionaries are passed unchanged, and
            // the state is not affected.
            StatusMessage status = PN518.routeSignal(signalgroup, listSignal, listPin);
            listStatusMessage.Add(status);

            return status;
        }

        /* assign pins to a analog signal */
        public StatusMessage routeSignal(Dictionary<int, AnalogTestSignal> listAnalogTestSignal, Dictionary<int, OutputPin> listPin)
        {
            // Overload for analog test signals. It forwards and logs the same way as the group
            // overload.
            StatusMessage status = PN518.routeSignal(listAnalogTestSignal, listPin);
            listStatusMessage.Add(status);

            return status;
        }
        /* Enable and disable testsignals*/
        public StatusMessage EnableTestSignal(Boolean TestbusEnable)
        {
            StatusMessage status;
            byte[] dataArray = new byte[1];
            // Enabling writes 0xFF and disabling writes 0x00 to EEPROM address 23.
            if(TestbusEnable)
                dataArray[0] = 0xff;
            else
                dataArray[0] = 0x00;

            status = PN518.EEPROM_Write(23, dataArray, 1);
            listStatusMessage.Add(status);
            // The soft reset runs even when the write failed. Its status is neither logged nor
            // returned, and unlike softReset() it leaves state and FieldState unchanged.
            PN518.softReset();

            return status;
        }

        /* To configure the registers CFG, IRQ_ENABLE and DELTA for automatic mode or CFG2 and CFG3 for manual mode before to trigger the LPCD */
        public StatusMessage configLPCD(BraviNor.Hal.Pn5180.LpcdMode mode, BraviNor.Hal.Pn5180.LpcdOption option, byte bI, byte bQ, uint powerDownTimeMs, uint detectionTimeUs)
        {
            // The mode, option, I/Q bytes and timing values are forwarded unchanged. The result is
            // only logged.
            StatusMessage status = PN518.configLPCD(mode, option, bI, bQ, powerDownTimeMs, detectionTimeUs);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        /* Read LPCD configuration stored in the e2prom */
        public StatusMessage GetLPCD_Config()
        {
            // This initial status is overwritten by the read's status below, so its text is never
            // returned.
            StatusMessage status = new StatusMessage(new Status_t(), "Read LPCD Config", LogEventType.COMMAND_STATUS_SUCCESS,null);
            TraceMessage t;
            MessageInput MI;
            MessageInput MI2;
            MessageOutput MO;
            byte bcount = 0;
            byte bOffset = 30;
            byte[] readBytes = null;
            byte bLength = 7;

            // Finds the SystemConfiguration region's offset. If several regions match, the last
            // one wins, and if none match the base stays 0.
            List<RegionData> ListRegionData = mappingE2prom.getRegionData();
            foreach (RegionData region in ListRegionData)
            {
                if (region.getRegionName() == "SystemConfiguration")
                {
                    bcount = (byte)region.getRegionOffset();
                }
            }

            // Reads seven bytes starting 30 bytes into the region. For example, a region at offset
            // 0x10 gives address 0x2E. The byte cast wraps sums above 255.
            status = PN518.EEPROM_Read((byte)(bcount + bOffset), out readBytes, bLength);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    // The trace records the address, converted by convertToArrayMSB, and the
                    // requested length as inputs, and the bytes read as output.
                    MI = new MessageInput("bE2PromAddress", PN518GUI_Tools.convertToArrayMSB((uint)(byte)(bcount + bOffset)));
                    MI2 = new MessageInput("bDataLength", new byte[] { bLength });
                    MO = new MessageOutput("pDataRead", readBytes);
                    t = new TraceMessage(KeyMessage.DISPLAY_READLPCD, new List<MessageOutput> { MO }, new List<MessageInput> { MI, MI2 });
                    status.addMessage(t);
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        /* Save LPCD and temperature configuration to the e2prom */
        public StatusMessage LPCD_Ref_threshold_config(byte[] LPCDReference, byte LPCDThreshold, byte bLCPD_Refval_control, byte bLpcdFieldON_time, byte bLpcd_GPIO_Toggle_BeforeFieldON, byte bLpcd_GPIO_Toggle_AfterFieldOFF)
        {
            StatusMessage status;
            byte bcount = 0;
            byte bOffset = 30;
            // Two layouts share this area: seven bytes from offset 30, starting with the
            // reference, or five bytes from offset 32 without it. The seven-byte buffer is used
            // unless the check below replaces it.
            byte[] needToBeWritten = new byte[7];

            List<RegionData> ListRegionData = mappingE2prom.getRegionData();
            foreach (RegionData region in ListRegionData)
            {
                if (region.getRegionName() == "SystemConfiguration")
                {
                    bcount = (byte)region.getRegionOffset();
                }
            }

            // If either of the two low bits of the control byte is set, the short layout is
            // chosen. For example, control 0x02 writes [fieldOn, threshold, 0x02, before, after]
            // at base+32.
            if ((bLCPD_Refval_control & 0x03) != 0)
            {
                needToBeWritten = new byte[5];
                bOffset += 2;
                needToBeWritten[0] = bLpcdFieldON_time;
                needToBeWritten[1] = LPCDThreshold;
                needToBeWritten[2] = bLCPD_Refval_control;
                needToBeWritten[3] = bLpcd_GPIO_Toggle_BeforeFieldON;
                needToBeWritten[4] = bLpcd_GPIO_Toggle_AfterFieldOFF;
            }
            else
            {
                // Reverses the caller's array in place, then copies it to the front of the buffer.
                // For example, a reference {0x12,0x34} starts the buffer with 0x34,0x12. A
                // reference longer than two bytes is partly overwritten from index 2, and one
                // longer than seven makes ConstrainedCopy throw.
                Array.Reverse(LPCDReference);
                Array.ConstrainedCopy(LPCDReference, 0, needToBeWritten, 0, LPCDReference.Length);
                needToBeWritten[2] = bLpcdFieldON_time;
                needToBeWritten[3] = LPCDThreshold;
                needToBeWritten[4] = bLCPD_Refval_control;
                needToBeWritten[5] = bLpcd_GPIO_Toggle_BeforeFieldON;
                needToBeWritten[6] = bLpcd_GPIO_Toggle_AfterFieldOFF;
            }
            // The write goes ahead even when no SystemConfiguration region was found, in which
            // case the base is 0. The length fits a byte, since it is 5 or 7.
            status = PN518.EEPROM_Write((byte)(bcount + bOffset), needToBeWritten, (byte)needToBeWritten.Length);
            listStatusMessage.Add(status);

            return status;
        }

        /* get set Support Tool State */
        public SystemState getState()
        {
            return state;
        }
        public void setState(SystemState System_State)
        {
            state = System_State;
        }

        /* get set Support Tool RFfield state */
        public RFfieldState getRfState()
        {
            return FieldState;
        }
        public void setRFState(RFfieldState RF_State)
        {
            this.FieldState = RF_State;
        }
        /* Load Protocol settings for defined information */
        public StatusMessage LoadProtocol(byte cardtype, byte datarate)
        {
            TraceMessage trace;
            // Starts as an empty-text success. Card types 1 to 4 select 14443A, 14443B, Felica or
            // palsli15693. Any other value leaves the status as a success and still attaches the
            // trace.
            StatusMessage status = new StatusMessage(new Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null);
            switch (cardtype)
            {
                case 1:
                    // CheckSuccess receives the status by ref and can change it according to the
                    // layer result. The same holds for the next two cases.
                    PN518GUI_Tools.CheckSuccess(PALLayer.getPAL14443A().ISO14443A_LoadProtocol_Selected_datarate(datarate), ref status);
                    break;
                case 2:
                    PN518GUI_Tools.CheckSuccess(PALLayer.getPAL14443B().ISO14443B_LoadSelected_Datarate(datarate), ref status);
                    break;
                case 3:
                    PN518GUI_Tools.CheckSuccess(PALLayer.getPALFelica().Felica_LoadSelected_Datarate(datarate), ref status);
                    break;
                case 4:
                    // For type 4, the layer's own message replaces the status, and datarate is not
                    // used.
                    status = PALLayer.getpalsli15693().ISO15693_Loadprotocol();
                    break;
            }
            MessageInput MI = new MessageInput("CardType", new byte[] { cardtype });
            trace = new TraceMessage(KeyMessage.LOAD_PROTOCOL, null, new List<MessageInput> { MI });
            // On failure, the LOAD_PROTOCOL error text is appended and the trace is not attached.
            // In neither case is the status added to listStatusMessage.
            if (!status.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS))
            {
                status.setInformation(status.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.LOAD_PROTOCOL).string_error);
                return status;
            }
            status.addMessage(trace);
            return status;
        }

        public StatusMessage deselectCard()
        {
            // Success moves the session to IDLE. Errors leave the state unchanged.
            StatusMessage status = PALLayer.getPAL144434().deselectCard();
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.IDLE;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }

            return status;
        }

        public StatusMessage dataExchange(byte[] dataToTransmitt, bool TXCRC, bool RXCRC)
        {
            // Exchange through the 14443-4 object, with separate transmit and receive CRC flags.
            // The state is unchanged.
            StatusMessage status = PALLayer.getPAL144434().dataExchange(dataToTransmitt, TXCRC, RXCRC);
            listStatusMessage.Add(status);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage closePort()
        {
            // The state becomes NOT_CONNECTED even when closing fails, so the next initSupportTool
            // call runs BALInit again.
            StatusMessage status = USBcommunication.closePort();
            listStatusMessage.Add(status);
            state = SystemState.NOT_CONNECTED;
            return status;
        }

        public void test()
        {
        }

        public StatusMessage sendOneStatusMessage()
        {
            // Returns the log entry at index 1. With fewer than two entries, the List indexer
            // throws ArgumentOutOfRangeException.
            return listStatusMessage[1];
        }
        /// <summary>
        /// Sweeps an ITVDD value upward from ITVDDVal by StepSize, reading one AGC value per step
        /// after a soft reset and switching the field on. The readings come back as flat pairs in
        /// AGC_Current_Value, and the last soft reset's status is returned.
        /// </summary>
        public StatusMessage CorrelationTest(ushort ITVDDVal, byte ITVDDMax, byte StepSize, string LoadingName, out List<UInt32> AGC_Current_Value)
        {
            StatusMessage status;
            Register reg = new Register();
            UInt32 val = 0;
            // Filled as flat pairs: [ITVDD0, AGC0, ITVDD1, AGC1, ...].
            AGC_Current_Value = new List<UInt32>();

            byte bcount = 0;

            // DPC region offset, used after the loop. If several regions match, the last one wins,
            // and 0 is used if none match.
            List<RegionData> ListRegionData = mappingE2prom.getRegionData();
            foreach (RegionData region in ListRegionData)
            {
                if (region.getRegionName() == "DPC")
                {
                    bcount = (byte)region.getRegionOffset();
                }
            }

            // Intermediate statuses are only logged. The soft reset and field-on results do not
            // stop the sweep.
            status = PN518.softReset();
            listStatusMessage.Add(status);

            // The hardware field is switched directly, so FieldState keeps its previous value.
            status = PN518.RFField(RFfieldState.ON);
            listStatusMessage.Add(status);

            // If no RF_STATUS entry at 0x1D exists, reg stays the freshly constructed Register.
            foreach (Register registerLoop in registerList)
            {
                if (registerLoop.getName() == "RF_STATUS" && registerLoop.getAddress() == 0x1D)
                {
                    reg = registerLoop;
                    break;
                }
            }

            while (true)
            {
                // ITVDDVal is cast to byte for the read, so values above 255 wrap there while the
                // unwrapped value is recorded. Each read status is neither logged nor checked.
                status = PN518.ReadAGC_Value(reg, (byte)ITVDDVal, out val);

                AGC_Current_Value.Add(ITVDDVal);
                AGC_Current_Value.Add(val);

                /* stop when the user requested the end of the AGC loading */
                lock (this.StopAGClockObject)
                {
                    if (this.endStopAGC)
                    {
                        break;
                    }
                }

                /* Wait for user to press OK for current ITVDD Value && AGC update */
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("For ITVDD value = " + ITVDDVal.ToString() + "\n AGC Value =" + val.ToString(), "Information");
                // The modal box blocks the calling thread once per step. Any result other than OK
                // ends the sweep.
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    break;
                }
                // Example: start 10, step 5, max 22 gives reads at 10, 15 and 20; 25 exceeds 22
                // and ends the loop. With StepSize 0 the value never passes the max, so only the
                // flag or the dialog can stop the sweep.
                ITVDDVal += StepSize;
                if (ITVDDVal > ITVDDMax)
                {
                    break;
                }
            }

            // After the sweep, the field is switched off, DPC is switched with (true, offset,
            // false), and a soft reset ends the run. Only that reset's status is returned.
            status = PN518.RFField(RFfieldState.OFF);
            listStatusMessage.Add(status);

            status = PN518.DPC_EnableDisable(true, bcount, false);
            listStatusMessage.Add(status);

            status = PN518.softReset();
            listStatusMessage.Add(status);

            return status;
        }

        public StatusMessage CalibrationTest(uint itvddlimit, byte[] GEAR_AGC, out uint GEAR_AGC_HIGH)
        {
            StatusMessage status;
            Register reg = new Register();
            byte bcount = 0;
            // Offset inside the DPC region where the two bytes are written: a fixed 0x01 followed
            // by GEAR_AGC[0]. Only the first GEAR_AGC element is read.
            byte regOffset = 0x28;
            byte[] Data_to_be_Written = new byte[2];

            List<RegionData> ListRegionData = mappingE2prom.getRegionData();
            foreach (RegionData region in ListRegionData)
            {
                if (region.getRegionName() == "DPC")
                {
                    bcount = (byte)region.getRegionOffset();
                }
            }

            // The field is switched off before the EEPROM write and switched on again after DPC is
            // enabled. FieldState is not updated by either call.
            status = PN518.RFField(RFfieldState.OFF);
            listStatusMessage.Add(status);
            /* Write GEAR_AGC[0] in eeprom changing only 1st and 2nd byte */
            Data_to_be_Written[0] = 0x01;
            Data_to_be_Written[1] = GEAR_AGC[0];

            // Example: a DPC region at 0x40 gives address 0x68. The sum is cast to byte, so it
            // wraps above 255.
            status = PN518.DPC_RegionWrite((byte)(bcount + regOffset), 2, Data_to_be_Written);
            listStatusMessage.Add(status);

            /*  download the data into pm memory, load the default calibration, enable the fw correction */
            status = PN518.DPC_EnableDisable(true, bcount, true);
            listStatusMessage.Add(status);

            status = PN518.RFField(RFfieldState.ON);
            listStatusMessage.Add(status);

            // Same RF_STATUS lookup as in CorrelationTest. If there is no match, a blank Register
            // is used.
            foreach (Register registerLoop in registerList)
            {
                if (registerLoop.getName() == "RF_STATUS" && registerLoop.getAddress() == 0x1D)
                {
                    reg = registerLoop;
                    break;
                }
            }

            // itvddlimit is cast to byte. The read's status is returned to the caller but is not
            // added to the log.
            status = PN518.ReadAGC_Value(reg, (byte)itvddlimit, out GEAR_AGC_HIGH);

            // Blocks on a message box. The field stays on after this method returns.
            System.Windows.Forms.MessageBox.Show(" Gear with TxSettings = 0x" + PN518GUI_Tools.translateDecToHex(GEAR_AGC[0]) + "\n Gear AGCValue =" + GEAR_AGC_HIGH.ToString() + "\n ITVDD Limit value = " + itvddlimit.ToString(), "Information");

            return status;
        }

        public void setStoreAGCVal(bool endLoop)
        {
            // Forwarded to the hardware layer, which reads the flag during its AGC store loop.
            PN518.setEnduserStoreAGC(endLoop);
        }

        public void setStopAGCLoading(bool endLoop)
        {
            // CorrelationTest reads this flag under StopAGClockObject once per step.
            endStopAGC = endLoop;
        }
        public StatusMessage Update_DPC_Calibrationdata(byte RegionOffset, byte Numberofbytes, byte[] pDatatoWrite)
        {
            StatusMessage status = null;
            byte bcount = 0, Datalength = 0;
            byte[] dataread;

            // Takes the DPC region's offset and length, with the last match winning. The length is
            // cast to byte, so values above 255 wrap.
            List<RegionData> ListRegionData = mappingE2prom.getRegionData();
            foreach (RegionData region in ListRegionData)
            {
                if (region.getRegionName() == "DPC")
                {
                    bcount = (byte)region.getRegionOffset();
                    Datalength = (byte)region.getRegionLength();
                }
            }

            // Reads the whole region, patches part of it, then writes the whole buffer back, so
            // bytes outside the patch keep the values just read.
            status = PN518.DPC_RegionRead(bcount, Datalength, out dataread);
            listStatusMessage.Add(status);

            try
            {
                // Copies Numberofbytes bytes of pDatatoWrite into dataread at RegionOffset. For
                // example, offset 4 and count 2 replace dataread[4] and dataread[5]. If the range
                // lies outside either array, the copy throws, a box is shown, and the unchanged
                // buffer is still written back.
                Array.ConstrainedCopy(pDatatoWrite, 0, dataread, (int)RegionOffset, (int)Numberofbytes);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Unable to read data from eeprom for DPC region");
            }

            status = PN518.DPC_RegionWrite(bcount, (uint)dataread.Length, dataread);
            listStatusMessage.Add(status);

            // The result is only logged and returned. No branch changes the state.
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            return status;
        }

        public StatusMessage SFWU(bool SigFilePresent, string sfwu_file, string sig_file, BackgroundWorker bw_Sfwu)
        {
            StatusMessage status = null;
            // The signature flag, both file paths and the BackgroundWorker are forwarded
            // unchanged. The state is forced to NOT_CONNECTED afterwards, so a full
            // initSupportTool, including BALInit, is needed to reconnect.
            status = SecureFWUpgrade.SecureFirmwareUpgrade(SigFilePresent, sfwu_file, sig_file, bw_Sfwu);
            listStatusMessage.Add(status);
            state = SystemState.NOT_CONNECTED;

            return status;
        }
        public StatusMessage LoadEMVCo_Application()
        {
            StatusMessage status = null;
            string final_path;
            // The current SystemState is passed to the downloader as a byte.
            byte state_current = (byte)getState();

            string whole_path = Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string consecutive_path = Path.DirectorySeparatorChar + Path.Combine("Examples", "EMVCo_Polling.bin");
            // Resolved like the XML files: the Examples folder one level above the executable's
            // directory.
            final_path = Directory.GetParent(Directory.GetParent(whole_path).FullName).FullName + consecutive_path;
            status = SecFWUpdater.DownloadFirmware("", final_path, state_current);
            listStatusMessage.Add(status);
            // The state becomes NOT_CONNECTED whatever the download result.
            state = SystemState.NOT_CONNECTED;

            return status;
        }
        public StatusMessage RunApplication()
        {
            StatusMessage status = null;
            status = SecFWUpdater.RunFirmware("");
            // Success sets EXAMPLE_APPLICATION and an error sets NOT_CONNECTED. The status is
            // logged after the state update.
            switch(status.getType())
                {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.EXAMPLE_APPLICATION;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
               }
            listStatusMessage.Add(status);
            return status;
        }
        public StatusMessage CloseConnect()
        {
            StatusMessage status = null;
            // Logs and returns the close result without changing the state.
            status = SecFWUpdater.CloseConnection("");
            listStatusMessage.Add(status);
            return status;
        }
        public StatusMessage PassTestID_Application(string[] testID)
        {
            StatusMessage status = null;

            // Same state handling as RunApplication. The test IDs are forwarded unchanged.
            status = SecFWUpdater.PingPong("", testID);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    state = SystemState.EXAMPLE_APPLICATION;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    break;
                case LogEventType.USER_ERROR:
                    break;
            }
            listStatusMessage.Add(status);
            return status;
        }
        public StatusMessage StopApplciation()
        {
            StatusMessage status = null;
            // A ping with the fixed ID "15" comes first. StopApplication is called only if that
            // ping succeeds, and then both messages are logged, the stop's message is returned,
            // and the state is EXAMPLE_APPLICATION whatever the stop returned.
            string[] testID = { "15" };
            status = SecFWUpdater.PingPong("", testID);
            switch (status.getType())
            {
                case LogEventType.COMMAND_STATUS_SUCCESS:
                    listStatusMessage.Add(status);
                    status = SecFWUpdater.StopApplication("");
                    state = SystemState.EXAMPLE_APPLICATION;
                    break;
                case LogEventType.COMMAND_STATUS_ERROR:
                    state = SystemState.NOT_CONNECTED;
                    // On a ping error, the ping's message is returned without being logged, after
                    // setting NOT_CONNECTED.
                    return status;
                case LogEventType.USER_ERROR:
                    break;
            }
            listStatusMessage.Add(status);
            return status;
        }

        public void SetSecFirmwareStatus(Boolean value)
        {
            // Forwarded to the downloader unchanged. The state is not affected.
            SecFWUpdater.setbflag_SecFWDownloader(value);
        }
    }
}
