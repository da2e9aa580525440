using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using DownloadLibNet;
using System.Windows.Forms;
using BraviNor;
using System.Windows.Controls;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
  public class FirmwareDowloader
  {
    DownloadLibNet.LibDlS DwldLib;
    ArmBoard Ablib;

    /// <summary>
    /// The delegates are kept in fields so the garbage collector does not collect them while the
    /// native library still holds them.
    /// </summary>
    LibDlS.CbTxRx cbtx;
    LibDlS.CbTxRx cbrx;

    /// <summary>
    /// 
    /// Callback method we want to be called by the DownloadLib when it needs to transmit something.
    /// Callback method prototype for the transmit callback:
    /// Parameters
    ///libH
    ///A handle to enable the library instance to be identified.
    ///
    ///txBuf[in,out]
    ///Pointer to the TX buffer containing the data to be transmitted. Please note that the parameter txBuf cannot be a const because ARMBoard_Tx expects a pointer to non-const data.
    ///
    ///txBufLen
    ///Pointer to a ushort maintained as a signed 16-bit value containing the length of the TX buffer.
    ///Return values
    ///unsigned
    ///success (ERROR_NONE) or an other status code otherwise.
    /// </summary>
    /// <param name="libH"></param>
    /// <param name="txBuf"></param>
    /// <param name="txBufLen"></param>
    /// <returns></returns>
    private byte CbTx(IntPtr libH, ref IntPtr txBuf, IntPtr txBufLen)
    {

        //Converting data block for passing to PN51x3 - 
        ushort length = (ushort)Marshal.ReadInt16(txBufLen);
        // The copy into temp_bytes is not passed on; the native transmit method reads txBuf
        // itself.
        byte[] temp_bytes = new byte[length];
        Marshal.Copy(txBuf, temp_bytes, 0, length);

        IntPtr[] ptrArray = new IntPtr[1];
        ptrArray[0] = txBuf;

        //MethodInfo overrides
        var myMethod = Ablib.ArmBoardLib.GetTxM();

        var methodParams = new object[] { libH, ptrArray, txBufLen };

        byte result = 1;
        try
        {
            // The board may replace the buffer pointer, so it is read back from the array after
            // the call.
            result = (byte)myMethod.Invoke(null, methodParams);
            txBuf = ptrArray[0];

        }
        catch (Exception e)
        {
            throw new Exception("DELEGATE TX: Exception = {0}" + e.ToString());
        }

        return result;
    }


    private byte CbRx(IntPtr libH, ref IntPtr rxBuf, IntPtr rxBufLen)
    {

      IntPtr[] ptrArray = new IntPtr[1];
      ptrArray[0] = rxBuf;

      //MethodInfo
      var myMethod = Ablib.ArmBoardLib.GetRxM();

      var methodParams = new object[] { libH, ptrArray, rxBufLen };

      byte result = 1;
      try
      {
        result = (byte)myMethod.Invoke(null, methodParams);
        // The pointer is read back before the length is read, so the copy below uses the buffer
        // the board returned.
        rxBuf = ptrArray[0];

      }
      catch (Exception e)
      {
        throw new Exception("DELEGATE RX: Exception = {0}" + e.ToString());
      }
      ushort length2 = (ushort)Marshal.ReadInt16(rxBufLen);
      byte[] temp_bytes = new byte[length2];
      Marshal.Copy(rxBuf, temp_bytes, 0, length2);
      return result;

    }

    /// <summary>
    /// Converts one hex digit character to its value, for example 'B' gives 11; any other character
    /// gives 0.
    /// </summary>
    public static byte HexDigitValue(byte input)
    {
      if (input >= '0' && input <= '9') return (byte)(input - '0');
      if (input >= 'a' && input <= 'f') return (byte)(input - 'a' + 10);
      if (input >= 'A' && input <= 'F') return (byte)(input - 'A' + 10);
      return 0;
    }

    public StatusMessage SFWU(byte[] swfuSequence, System.ComponentModel.BackgroundWorker bw_Sfwu) 
    {
       StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SUCCESS : Secure Firmware Upgrade.", LogEventType.COMMAND_STATUS_SUCCESS);
           
        //Download/update the Firmware to the device
        //Parse the FRase file (Just Request - Responses)

        //First reset the PN51x
        Ablib.EnterDownloadMode();
        //Extract Frames

        ushort frameLen;
        // Each frame starts with a two-byte big-endian length, for example 0x01 0x20 gives 288.
        frameLen = (ushort)((swfuSequence[0] << 8) & 0xFF00);
        frameLen += (ushort)(swfuSequence[1]);

            //Valid HDLL frame length must be below 1024
             if (frameLen>=1024)
             {
                result.setInformation("Doesn't look like as if the sequence contains a valid HDLL header!");
                result.setType(LogEventType.COMMAND_STATUS_ERROR);
                 return result;
             }


        //Create a list of keys to represent HDLL blocks
        //start extracting the blocks
        List<byte[]> HDLLData = new List<byte[]>();
        int curPos = 0;
        // Frames are cut one after another; curPos moves forward by the length plus the two header
        // bytes.
        do
        {
          byte[] block = new byte[frameLen];
          // A length that runs past the end of the array makes Array.Copy throw ArgumentException.
          Array.Copy(swfuSequence,curPos+2,block,0,frameLen);
          HDLLData.Add(block);
          curPos += frameLen + 2;
          //Over read
          if (curPos >= swfuSequence.Length) break;

          // A single trailing byte makes swfuSequence[curPos+1] throw IndexOutOfRangeException.
          frameLen = (ushort)((swfuSequence[curPos] << 8) & 0xFF00);
          frameLen += (ushort)(swfuSequence[curPos+1]);


          //Valid HDLL frame length must be below 1024
           if (frameLen>=1024)
           {
                  result.setInformation("Doesn't look like as if the sequence contains a valid HDLL header!");
                  result.setType(LogEventType.COMMAND_STATUS_ERROR);
                   return result;
           }

        } while (true);


        // The first report carries the frame count, tagged "Framecount", so the progress UI can
        // size itself before the per-frame reports.
        bw_Sfwu.ReportProgress(HDLLData.Count, "Framecount");

        
        for (int i =0; i<HDLLData.Count;i++)
        {

          try
          {
                // Progress is reported as the one-based frame number before each send.
                bw_Sfwu.ReportProgress(i+1, "");

              //Send the data and check the response
              DwldLib.SendCheckResponse(HDLLData[i]);
          }
          catch(Exception exc)
          {
            // On failure progress goes back to 0, and no further frames are sent.
            bw_Sfwu.ReportProgress(0, "");
            // A temporary topmost owner form keeps the message box in front of the other windows.
            using (Form topmostForm = new Form())
            {
              topmostForm.TopMost = true;
              MessageBox.Show(topmostForm, "Firmware Upgrade Failed: \n" + exc.Message.ToString(), "Secure Firmware Upgrade Failed");
            }
            result.setInformation(" Exception = {0}" + exc.ToString());
            result.setType(LogEventType.COMMAND_STATUS_ERROR);
            return result;
          }


              
        }

        return result;
    }


    /// <summary>
    /// Hex-decodes the signature in place, checks that it starts with the package's first frame,
    /// then copies the signature bytes into the package and sends it.
    /// </summary>
    public void ProdSFWU(byte[] sfwu, byte[] sig, System.ComponentModel.BackgroundWorker _bw_sfwu)
    {
    ushort block_len = 36;
    ushort blob_len = 192;
    int i;

    //convert signature from ASCII string to binaries
    for (i = 0; i < (sig.Length/2); i++)
    {
      // Decoding in place is safe because byte i is always written after bytes 2i and 2i+1 are
      // read; only the first half of sig then holds binary data.
      sig[i] = (byte)((HexDigitValue(sig[i*2])<<4) | HexDigitValue(sig[i*2+1]));
    }

    Console.WriteLine("DBG " +sig[0]+"-"+sig[1]+"-"+sig[2]+"-"+ sig[3]);

      // The length compared here is the raw hex length, not the decoded length.
      if (sig.Length < (block_len + blob_len))
        throw new Exception("signature file shall contains the full first frame");


      //first block shall be the same
      for (i=0 ; i<block_len; i++)
        if (sig[i] != sfwu[i+2])
            throw new Exception("first frame does not match");


      //second block => signature
      for (i=block_len; i<block_len+blob_len; i ++)
          sfwu[i+2] = sig[i];


      //sendign the frame
      StatusMessage sm = SFWU(sfwu, _bw_sfwu);
      if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
        throw new Exception(sm.getInformation());
    }

    public StatusMessage DownloadLib_Init(ArmBoard armboard)
    {
      StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SUCCESS : DownloadLib Init Successful.", LogEventType.COMMAND_STATUS_SUCCESS);
        //----------------Firmware Download Related ---------------------//

        //Initialise the Firmware Downloader Library
        try
        {
          // The callbacks must exist before SetDelegates, and Ablib must be set because they call
          // into it.
          cbtx = new LibDlS.CbTxRx(CbTx);
          cbrx = new LibDlS.CbTxRx(CbRx);

          DwldLib = new DownloadLibNet.LibDlS("DownloadLib.dll");
          DwldLib.Open(TestOsVer.PLATFORM_WINDOWS);
          Ablib = armboard;
          IntPtr handle = Ablib.Handle;
          DwldLib.SetDelegates(cbtx, cbrx, handle);
        }
        catch
        {
          result.setInformation("DownloadLib Init Failed");
          result.setType(LogEventType.COMMAND_STATUS_ERROR);
          return result;
        }

      return result;
    }




    public StatusMessage SecureFirmwareUpgrade(bool SigFilePresent, string sfwu_file, string sig_file, System.ComponentModel.BackgroundWorker bw_Sfwu)
    {
       StatusMessage result = new StatusMessage(new BraviNor.Status_t(), "SecureFWUpgrade", LogEventType.COMMAND_STATUS_SUCCESS);

       StatusMessage sm, sm2;
       TraceMessage trace_ablibinit, trace_downloadlibinit, trace_secure_fwupgrade;

       string firmfile = sfwu_file;

       // The value is passed as the SPI speed to the SPI overload, with CPOL 0 and CPHA 0.
       uint i2c_speed = 6400000;
       Ablib = new ArmBoard();

       sm = Ablib.ArmBoard_Interface(0x00, 0x00, i2c_speed);
       trace_ablibinit = new TraceMessage(KeyMessage.ABLIB_INTERFACE_INIT);
       result.addMessage(trace_ablibinit);

       if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
         {
            sm.setType(LogEventType.COMMAND_STATUS_ERROR);
           sm.setInformation(result.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.ABLIB_INTERFACE_INIT).string_error);
            return sm;
         }

            sm = DownloadLib_Init(Ablib);

            trace_downloadlibinit = new TraceMessage(KeyMessage.DOWNLOADLIB_INIT);
            result.addMessage(trace_downloadlibinit);

            if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
            {
                sm.setType(LogEventType.COMMAND_STATUS_ERROR);
                sm.setInformation(result.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.DOWNLOADLIB_INIT).string_error);
               return sm;
            }

        // OpenFile exceptions are not caught here, so a missing file stops the upgrade and the
        // board stays open.
        sm = SFWU(OpenFile(firmfile), bw_Sfwu);
        trace_secure_fwupgrade = new TraceMessage(KeyMessage.SECURE_FW_UPGRADE);
        result.addMessage(trace_secure_fwupgrade);

                // The board is closed whether or not the upgrade succeeded.
                sm2 = Ablib.CloseArmboard();
                if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
                {
                  sm.setType(LogEventType.COMMAND_STATUS_ERROR);
                  sm.setInformation(result.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.SECURE_FW_UPGRADE).string_error);
                  return sm;
                }


               return result;

    }


    private static byte[] OpenFile(string filename)
    {
      // Reads the whole file in a single Read call and assumes the file is shorter than 2 GB.
      FileStream stream = File.Open(filename,FileMode.Open);
      byte[] fileBytes = new byte[stream.Length];
      stream.Read(fileBytes,0,(int)stream.Length);
      stream.Close();
      return fileBytes;
    }
  }
}
