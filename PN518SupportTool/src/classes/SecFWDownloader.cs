/*
 * Drives a secondary firmware on a board reached through ARMBoard.LibAbS: it opens a board,
 * switches it into a downloader mode that shows up as a new drive, copies the firmware there as
 * testswct.bin, then starts, pings and stops the test software. The open board handle and the
 * bflag marker are static, so every instance shares one connection. DownloadFirmware and
 * RunFirmware open the board through InitLib, while PingPong and StopApplication use the handle
 * directly and need a connection opened earlier. Each public method reports through a
 * StatusMessage that starts as one outcome and is switched on the other.
 */
using System;
using ARMBoard;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using BraviNor;

namespace PN518SupportTool.classes
{
    public class SecFWDownloader
    {
        /********************Declarations**************/
        static ARMBoard.LibAbS abs = null;
        /// <summary>
        /// True once RunFirmware has opened the board; failures in RunFirmware, StopApplication and
        /// PingPong set it false so the next RunFirmware reopens through InitLib.
        /// </summary>
        static Boolean bflag = false;

        static void InitLib(string requestedCpuSerialNumber)
        {
            ARMBoard.DeviceInfo deviceInfo;
            String CpuSerialNumber;
            bool found = false;
            List<ARMBoard.LibAbS> foundBoards = new List<ARMBoard.LibAbS>();
            // An empty ID means take the first board that opens; any other ID must be 47
            // characters, the length BitConverter.ToString gives for 16 bytes (16 pairs of hex
            // digits plus 15 separators).
            if (requestedCpuSerialNumber.Length > 0 && requestedCpuSerialNumber.Length != 47)
            {
                throw new Exception("Invalid ARMBoard ID given!");
            }

            // Each pass makes a new LibAbS and opens it; the loop ends when one matches, or when
            // Open returns nonzero or throws, both of which set abs to null.
            do
            {
                abs = new ARMBoard.LibAbS("ARMBoard.dll");
                try
                {
                    byte result = abs.Open(null);
                    if (result == 0)  // ABS_STATUS_OK
                    {
                        if (requestedCpuSerialNumber.Length > 0)
                        {
                            abs.GetDeviceInfo(0, out deviceInfo);
                            // The device info bytes become upper-case hex pairs separated by
                            // spaces, and both sides are lower-cased, so the ID compares
                            // case-insensitively.
                            CpuSerialNumber = BitConverter.ToString(deviceInfo.InfoBuf).Replace('-', ' ');
                            int val = CpuSerialNumber.ToLower().CompareTo(requestedCpuSerialNumber.ToLower());
                            if (0 == val)
                            {
                                found = true;
                                break;
                            }
                            // Opened boards that don't match are kept only to be closed after the
                            // search; the matching one is never added and stays open in abs.
                            foundBoards.Add(abs);
                        }
                        else
                        {
                           found=true;
                            break;
                        }
                    }
                    else
                    {
                        abs = null;
                    }

                }
                catch (Exception ex)
                {
                    abs = null;
                }
            }
            while (abs != null);

            foreach (ARMBoard.LibAbS abd in foundBoards)
            {

                abd.Close();
            }

            foundBoards.Clear();

            // When no board matched, abs is null at this point and the caller gets an exception
            // naming the requested ID.
            if (!found)
            {
                throw new Exception("Unable to connect to ARMBoard with requested CPU serial number " + requestedCpuSerialNumber + "!");
            }
           
        }
        /*********************************************************************************************************************************/
        /// <summary>
        /// To Download the Firmware into the development kit
        /// </summary>
        /// <param name="filename">The firmware which has to be downloaded</param>
        /// <param name="state">Indicates to proceed or exit from the process</param>
        /// <returns>If any exception occurs we returns the information with cause</returns>
        public StatusMessage DownloadFirmware(string armBoardId, string filename, byte state)
        {
            byte status;
            int loopCnt = 0;
            // The status starts as a failure and only the last lines turn it into success, so
            // every early return reports failure.
            StatusMessage Fw_Download_Status = new StatusMessage(new Status_t(), "Secondary Firmware Update Failed", LogEventType.COMMAND_STATUS_ERROR, null);
            

            if (!File.Exists(filename))
            {
                MessageBox.Show("File name doesnt exist.");
                return Fw_Download_Status;
            }

            // State 0x08 skips opening the board and reuses the connection already held in abs.
            if (state != 0x08)
            {
                InitLib(armBoardId);
            }
          
            

            // Drive list taken before the mode switch, so the new drive can be told apart
            // afterwards.
            DriveInfo[] beforeDeviceListZero = DriveInfo.GetDrives();

            // Mode 0x03, marked as the downloader mode, is expected to bring the board up as a
            // mass storage drive, which the loop below waits for.
            status = abs.SetDeviceMode(0x03/*DEVICE_MODE_DOWNLOADER*/);
            if (status != 0)
            {
                MessageBox.Show("Unable to send SetDeviceMode command (Error code: " + status + ")");
                
                return Fw_Download_Status;
            }

            DriveInfo[] beforeDeviceListOne;

            // Polls every 200 ms until the number of drives changes and gives up after 100 polls,
            // about 20 seconds. loopCnt is not reset, so the second wait below only gets the polls
            // this one left, e.g. 30 used here leave 70.
            do
            {
                Console.Write(".");
                Thread.Sleep(200);
                beforeDeviceListOne = DriveInfo.GetDrives();
                if (loopCnt++ == 100)
                {
                    MessageBox.Show("Unable to download firmware, mass storage device not coming up on time.");
                    return Fw_Download_Status;
                }
            } while (beforeDeviceListZero.Length == beforeDeviceListOne.Length);


            DriveInfo deviceDrive = null;


            // Picks the first drive whose name wasn't in the earlier list; only names are
            // compared, and only a change in drive count ended the wait.
            foreach (DriveInfo driveZero in beforeDeviceListOne)
            {
                Boolean found = false;
                foreach (DriveInfo driveOne in beforeDeviceListZero)
                {
                    if (driveOne.Name == driveZero.Name)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    deviceDrive = driveZero;
                    break;
                }
            }

            if (deviceDrive == null)
            {
                MessageBox.Show("Unable to determine download drive!.");
                return Fw_Download_Status;
            }


            

            FileInfo[] dirListing = deviceDrive.RootDirectory.GetFiles("testswct.bin");

            if (dirListing == null)
            {
                MessageBox.Show("Unable to determine drive content!");
                return Fw_Download_Status;
            }

            // File.Delete raises no error when testswct.bin is absent, so a drive without that
            // file still goes on to the copy.
            File.Delete(deviceDrive.Name + "testswct.bin");

          



            // Fresh snapshot after the delete, so the next wait reacts to the drive count changing
            // after the copy, which the message below treats as the drive going away.
            beforeDeviceListZero = DriveInfo.GetDrives();

            // File.Copy without overwrite throws if the target exists, which the delete above
            // prevents.
            File.Copy(filename, deviceDrive.Name + "testswct.bin");

            do
            {
                beforeDeviceListOne = DriveInfo.GetDrives();
                Console.Write(".");
                Thread.Sleep(200);
                if (loopCnt++ == 100)
                {
                    MessageBox.Show("Unable to download firmware, mass storage not disappeared on time.");
                    return Fw_Download_Status;
                }
            } while (beforeDeviceListZero.Length == beforeDeviceListOne.Length);

            Thread.Sleep(200);
            Fw_Download_Status.setType(LogEventType.COMMAND_STATUS_SUCCESS);
            Fw_Download_Status.setInformation("SUCCESS Application Download");
            return Fw_Download_Status;
        }

        /********************************************************************************************************************************************/
        /// <summary>
        /// To send Command to Secondary and get the response from Secondarty.
        /// </summary>
        /// <param name="inputData">The Input which has to send to Secondarty.</param>
        /// <returns>Returns the response from Secondarty </returns>
        public StatusMessage PingPong(string armBoardId, string[] inputData)
        {
            StatusMessage Help_Status = new StatusMessage(new Status_t(), "Executing the test application", LogEventType.COMMAND_STATUS_ERROR, null);

            // Each string is one byte in hex, e.g. "1A" gives 26; a value over FF or a non-hex
            // string stops the call with a message and a failure status.
            byte[] inBytes = new byte[inputData.Length];
            int inputCount = 0;
            foreach (string inputByte in inputData)
            {
                try
                {
                    inBytes[inputCount++] = Convert.ToByte(inputByte, 16);
                }
                catch (Exception ex)
                {
                    bflag = false;
                    MessageBox.Show("Error: input " + inputByte + " can't be parsed as hex value!");
                    return Help_Status;
                }
            }

            // The reply buffer is empty with size 0, and this method uses only the status code
            // returned by DataExchangeTestSw.
            var outBuf = new byte[0];
            ushort status;
            var bufSize = (ushort)outBuf.Length;

            status = abs.DataExchangeTestSw(inBytes, outBuf, ref bufSize);

            // Any nonzero code counts as failure and clears bflag, so the next RunFirmware reopens
            // the board.
            if (status != 0)
            {
                MessageBox.Show("Unable exchange data with Secondary firmware. Error Code: " + status);
                bflag = false;
                return Help_Status;
            }
            Help_Status.setType(LogEventType.COMMAND_STATUS_SUCCESS);
            Help_Status.setInformation("SUCCESS Executing the App");
            return Help_Status;
        }
        /***************************************************************************************************************************/
        /// <summary>
        /// To Start(Run) the Firmware 
        /// </summary>
        /// <returns>If any exception Occurs We returns the information about cause with status</returns>
        public StatusMessage RunFirmware(string armBoardId)
        {
            StatusMessage Help_Status = new StatusMessage(new Status_t(), "SUCCESS : Starting the Application", LogEventType.COMMAND_STATUS_SUCCESS, null);
            
            
            // The board is opened only on the first run or after a failure cleared bflag; if
            // InitLib throws, bflag stays false.
            if (!bflag)
            {
                InitLib(armBoardId);
                bflag = true;
            }
            byte status;
            byte error;

            // Both the call status and the reported error byte must be 0 for success.
            status = abs.StartTestSw(0, out error);
            if (status != 0 || error != 0)
            {
                bflag = false;
               
                Help_Status.setInformation("Unable to Start the Application");

                Help_Status.setType(LogEventType.COMMAND_STATUS_ERROR);
               
                return Help_Status;
            }

            return Help_Status;
        }
        /*****************************************************************************************************************************/
        /// <summary>
        /// To request the stack to stop.
        /// </summary>
        /// <returns>If any exception occurs we returns the Information about cause </returns>
        public StatusMessage StopApplication(string armBoardId)
        {
            StatusMessage Help_Status = new StatusMessage(new Status_t(), "SUCCESS : Application Stopped", LogEventType.COMMAND_STATUS_SUCCESS, null);
           
            byte status;
            byte error;

            // No opening is done here, so abs must already hold an open board from an earlier
            // call.
            status = abs.StopTestSw(out error);

            // A failure clears bflag, forcing a fresh InitLib on the next RunFirmware.
            if (status != 0 || error != 0)
            {
                bflag = false;
               
                Help_Status.setInformation("Unable to Stop the Application");

                Help_Status.setType(LogEventType.COMMAND_STATUS_ERROR);

                return Help_Status;
            }

            return Help_Status;
        }
        /******************************************************************************************************************************************/
        /// <summary>
        /// To Close the Connection
        /// </summary>
        /// <returns> If any exception occurs we returns the Information about cause</returns>
        public StatusMessage CloseConnection(string armBoardId )
        {
            StatusMessage Help_Status = new StatusMessage(new Status_t(), "SUCCESS : Connection Closed", LogEventType.COMMAND_STATUS_SUCCESS, null);
           
            byte status = 0;

            // When a board is held it is closed and success is returned without checking the
            // status; abs and bflag are left as they are, so a later RunFirmware won't reopen it
            // unless bflag is cleared through setbflag_SecFWDownloader.
            if (abs != null)
            {
                status = abs.Close();
                return Help_Status;
            }

            if (status != 0 )
            {
                bflag = false;

                
                Help_Status.setInformation("Unable to Close Connection");

                Help_Status.setType(LogEventType.COMMAND_STATUS_ERROR);
               
                return Help_Status;
            }

            return Help_Status;
        }

        /***************************************************************************************************************************/

         public void setbflag_SecFWDownloader(Boolean val)
        {
            // Lets callers force or skip the InitLib step in the next RunFirmware.
            bflag = val;
        }
    }
}
