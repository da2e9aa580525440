/*
 * Opens the board interface library, runs a fixed start-up sequence on the attached device, and
 * then drives its control lines. One of the two ArmBoard_Interface overloads must run first: it
 * creates lib_ab and reads the library handle, and every other method dereferences lib_ab. The I2C
 * overload takes an address and speed, and the SPI overload takes clock polarity, phase and speed.
 * EnterDownloadMode and EnterNormalOperationMode are mirror images: each switches the FDL start
 * signal, sets or clears the DWL_REQ and CLK_REQ pads, and then pulses VEN through ResetPN5180.
 * CloseArmboard closes the library again.
 */
using System;
using System.Windows.Forms;
using ARMBoard;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Wraps the ARM board interface library
    /// </summary>
  public class ArmBoard
    {
     
        /// <summary>
        /// Native library handle taken from GetHLib during ArmBoard_Interface; it stays IntPtr.Zero
        /// until then and is exposed through Handle.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// Null until an ArmBoard_Interface overload runs; SetPad, ClearPad, the mode switches and
        /// CloseArmboard all call through it.
        /// </summary>
        public ARMBoard.LibAbS lib_ab;

        /// <summary>
        /// Action codes passed to DevIoCtl; the GPIO_ values below are line numbers for
        /// DevIoLineCtl.
        /// </summary>
        private const byte ACT_SET_VEN = 66;
        private const byte VEN_RESET = 0;
        private const byte ACT_ALLOCATE = 68;
        private const byte ACT_WAIT = 69;
        private const byte ACT_ALLOCATE_FDL = 71;
        private const byte ACT_SET_START = 74;
        private const byte ACT_BIC = 77;
        private const byte ACT_SET_START_FDL = 78;
        private const byte ACT_INIT_MUX = 80;
        private const byte TIMEUNIT_US = 0xff;
        private const byte BIC_PN51X = 1;
        private const byte GPIO_VEN = 4;
        private const byte GPIO_DWL_REQ = 8;
        private const byte GPIO_CLK_REQ = 25;
        private const uint GPIO_MIFARE_MASK = 2;


        /// <summary>
        /// Brings up the I2C variant; failures never escape as exceptions and come back as a
        /// StatusMessage of type COMMAND_STATUS_ERROR.
        /// </summary>
        public StatusMessage ArmBoard_Interface(byte i2c_addr, uint i2c_speed)
        {
            // Starts as a success message and is only changed in the catch block.
            StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SUCCESS : Connection to ARMboard Interface!",LogEventType.COMMAND_STATUS_SUCCESS);
            uint errorcode;
            try
            {                
                lib_ab = new LibAbS("ARMBoard.dll");
                lib_ab.Open(null);                
                handle = lib_ab.GetHLib();                
                byte trc = 0;
                errorcode = uint.MaxValue;
                // trc adds up the return codes; a nonzero sum is raised as an exception so the
                // catch marks a failure.
                trc += lib_ab.DutInit(i2c_addr, i2c_speed);
                // bring device into HW reset state
                trc += lib_ab.DevIoCtl(ACT_SET_VEN, VEN_RESET);                
                // errorcode is reused as the ref argument for several DevIoCtl calls; here it
                // carries 5000 into the ACT_WAIT action.
                errorcode = 5000;
                trc += lib_ab.DevIoCtl(ACT_WAIT, TIMEUNIT_US, ref errorcode);                
                // redirect BIC_CS to PN5180 BIC_CS                
                trc += lib_ab.DevIoCtl(ACT_BIC, BIC_PN51X);                
                // Only the low two bits of the address reach the mux action, e.g. address 0x2A &
                // 0x03 gives 2.
                errorcode = i2c_addr & 0x03u;
                trc += lib_ab.DevIoCtl(ACT_INIT_MUX, TIMEUNIT_US, ref errorcode);
                
                // start signal assert                
                trc += lib_ab.DevIoCtl(ACT_SET_START, (byte) 0x00);                
                // The mask value 2 is handed to ACT_ALLOCATE through the same ref variable.
                errorcode = GPIO_MIFARE_MASK;
                trc += lib_ab.DevIoCtl(ACT_ALLOCATE, TIMEUNIT_US, ref errorcode);
                if (0 < trc)
                {
                    throw new Exception("ARMboard returned error code " + trc);
                }
                
            }
            catch (Exception e)
            {
                // Any exception lands here, including a failure to load the DLL and the
                // nonzero-sum exception above; its text is appended to the message.
                result.setInformation("No connection to ARMboard! Exception = {0}" + e.ToString());
                result.setType(LogEventType.COMMAND_STATUS_ERROR);
                return result;
            }
            
            return result;
        }



        /// <summary>
        /// SPI variant: the same sequence as the I2C overload but without the ACT_INIT_MUX step,
        /// and DutInit receives the speed before cpol and cpha.
        /// </summary>
        public StatusMessage ArmBoard_Interface(byte cpol, byte cpha, uint spi_speed)
        {
            StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SUCCESS : Connection to ARMboard Interface!", LogEventType.COMMAND_STATUS_SUCCESS);
            byte trc = 0;
            try
            {
                lib_ab = new LibAbS("ARMBoard.dll");
                lib_ab.Open(null);
                handle = lib_ab.GetHLib();
                uint errorcode;
                trc += lib_ab.DutInit(spi_speed, cpol, cpha);               
                trc += lib_ab.DevIoCtl(ACT_SET_VEN, VEN_RESET);                
                errorcode = 5000;
                trc += lib_ab.DevIoCtl(ACT_WAIT, TIMEUNIT_US, ref errorcode);                
                trc += lib_ab.DevIoCtl(ACT_BIC, BIC_PN51X);                
                trc += lib_ab.DevIoCtl(ACT_SET_START, (byte) 0x00);                
                errorcode = GPIO_MIFARE_MASK;
                trc += lib_ab.DevIoCtl(ACT_ALLOCATE, TIMEUNIT_US, ref errorcode);
                if (0 < trc)
                {
                    throw new Exception("ARMboard returned error code " + trc);
                }

            }
            catch (Exception e)
            {
                result.setInformation("No connection to ARMboard! Exception = {0}" + e.ToString());
                result.setType(LogEventType.COMMAND_STATUS_ERROR);
                return result;
            }
           
            return result;
        }

        /// <summary>
        /// Drives the pad's GPIO line to 1 and throws if the library reports a nonzero code;
        /// DWL_REQ is handled by the default branch.
        /// </summary>
        private void SetPad(Pad p)
        {
            byte trc = 0;
            switch (p)
            {
                case Pad.VEN:
                    trc = lib_ab.DevIoLineCtl(GPIO_VEN, 1);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to set VEN pad!");
                    }
                    break;
                case Pad.CLK_REQ:
                    trc = lib_ab.DevIoLineCtl(GPIO_CLK_REQ, 1);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to clear CLK REQ pad!");
                    }
                    break;
                default:
                    trc = lib_ab.DevIoLineCtl(GPIO_DWL_REQ, 1);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to set DWL REQ pad!");
                    }
                    break;
            }
        }

        /// <summary>
        /// Counterpart of SetPad that drives the line to 0.
        /// </summary>
        private void ClearPad(Pad p)
        {
            byte trc = 0;
            switch (p)
            {
                case Pad.VEN:
                    trc = lib_ab.DevIoLineCtl(GPIO_VEN, 0);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to clear VEN pad!");
                    }
                    break;
                case Pad.CLK_REQ:
                    trc = lib_ab.DevIoLineCtl(GPIO_CLK_REQ, 0);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to clear CLK REQ pad!");
                    }
                    break;                
                default:
                    trc = lib_ab.DevIoLineCtl(GPIO_DWL_REQ, 0);
                    if (trc > 0)
                    {
                        throw new Exception("Unable to clear DWL REQ pad!");
                    }
                    break;
            }
        }

        /// <summary>
        /// VEN goes low for 100 ms and then high, and a further 100 ms passes before the caller
        /// continues.
        /// </summary>
        public void ResetPN5180()
        {
            ClearPad(Pad.VEN);
            System.Threading.Thread.Sleep(100);
            SetPad(Pad.VEN);
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// The FDL allocation and start signal are set first; DWL_REQ and CLK_REQ are then raised
        /// before the VEN pulse, so both are already high when the device leaves reset.
        /// </summary>
        public void EnterDownloadMode()
        {
            
            uint errorcode = 1;
            byte trc = 0;
            // A nonzero sum from these two calls aborts before any pad changes.
            trc += lib_ab.DevIoCtl(ACT_ALLOCATE_FDL, 0xff, ref errorcode);
            trc += lib_ab.DevIoCtl(ACT_SET_START_FDL, 0x01);
            if(0 < trc)
            {
                throw new Exception("No connection to ARMboard!");
            }
            SetPad(Pad.DWL_REQ);
            SetPad(Pad.CLK_REQ);
            ResetPN5180();
        }

        /// <summary>
        /// Same steps as EnterDownloadMode with 0 in place of 1, and the two pads cleared before
        /// the reset pulse.
        /// </summary>
        public void EnterNormalOperationMode()
        {
            uint errorcode = 0;
            byte trc = 0;
            trc += lib_ab.DevIoCtl(ACT_ALLOCATE_FDL, 0xff, ref errorcode);
            trc += lib_ab.DevIoCtl(ACT_SET_START_FDL, 0x00);
            if (0 < trc)
            {
                throw new Exception("No connection to ARMboard!");
            }
            ClearPad(Pad.DWL_REQ);            
            ClearPad(Pad.CLK_REQ);
            ResetPN5180();
        }

        public ARMBoard.LibAbS ArmBoardLib
        {
            get{return lib_ab;}
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// DWL_REQ is 0, which is also the value the default branches in SetPad and ClearPad fall
        /// back to.
        /// </summary>
        public enum Pad{DWL_REQ=0, CLK_REQ, VEN}


        /// <summary>
        /// Reports success unconditionally; an exception from Close, or a null lib_ab, propagates
        /// to the caller.
        /// </summary>
        public StatusMessage CloseArmboard()
        {
            StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SUCCESS : Close ARMboard Interface!", LogEventType.COMMAND_STATUS_SUCCESS);            
            lib_ab.Close();
            return result;
        }



    }
}
