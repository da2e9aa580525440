using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ARMBoard;
using DownloadLibNet;
using Xunit;

namespace PN518SupportTool.Tests
{
    /// <summary>
    /// DownloadLibNet's LibDlS on the download-library stand-in (stubs/DownloadLib), joined to the board the way
    /// FirmwareDowloader joins them: its delegates call the board's DutTx / DutRx methods.
    /// </summary>
    public class DownloadLibTests : IDisposable
    {
        readonly LibAbS board;
        readonly LibDlS dl = new LibDlS("DownloadLib.dll");
        readonly LibDlS.CbTxRx cbtx, cbrx;
        readonly List<byte[]> sent = new List<byte[]>(), answers = new List<byte[]>();

        public DownloadLibTests()
        {
            // ArmBoard_Interface over SPI as SecureFirmwareUpgrade opens it, then EnterDownloadMode.
            classes.ArmBoard armboard = new classes.ArmBoard();
            armboard.ArmBoard_Interface(0x00, 0x00, 6400000);
            armboard.EnterDownloadMode();
            board = armboard.ArmBoardLib;

            // DownloadLib_Init
            cbtx = (IntPtr libH, ref IntPtr txBuf, IntPtr txBufLen) => CallBoard(board.GetTxM(), libH, ref txBuf, txBufLen, sent);
            cbrx = (IntPtr libH, ref IntPtr rxBuf, IntPtr rxBufLen) => CallBoard(board.GetRxM(), libH, ref rxBuf, rxBufLen, answers);
            dl.Open(TestOsVer.MRA1);
            dl.SetDelegates(cbtx, cbrx, board.GetHLib());
        }

        public void Dispose()
        {
            dl.Close();
            board.Close();
        }

        /// <summary>As CbTx / CbRx call the board, keeping a copy of the bytes that passed.</summary>
        static byte CallBoard(MethodInfo m, IntPtr libH, ref IntPtr buf, IntPtr len, List<byte[]> seen)
        {
            IntPtr[] ptrArray = { buf };
            byte result = (byte)m.Invoke(null, new object[] { libH, ptrArray, len });
            buf = ptrArray[0];
            byte[] bytes = new byte[(ushort)Marshal.ReadInt16(len)];
            Marshal.Copy(buf, bytes, 0, bytes.Length);
            seen.Add(bytes);
            return result;
        }

        [Fact]
        public void SendCheckResponse_SendsTheFirmwareFramesThroughTheDelegates()
        {
            // A firmware file: frames of a 2-byte big-endian length, then data, cut as SFWU cuts them.
            byte[] first = { 0x01, 0x02, 0x03 };
            byte[] second = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            byte[] file = new byte[] { 0x00, 0x03 }.Concat(first).Concat(new byte[] { 0x01, 0x2C }).Concat(second).ToArray();

            dl.SendCheckResponse(first);
            dl.SendCheckResponse(second);

            Assert.Equal(file, sent.SelectMany(f => f).ToArray());
            Assert.Equal(2, answers.Count);
            Assert.All(answers, a => Assert.Equal(new byte[] { 0x00, 0x01, 0x00 }, a));
        }

        [Fact]
        public void SendCheckResponse_ErrorAnswerFailsWithItsText()
        {
            // The device refuses a download frame of 1024 bytes or more.
            Exception e = Assert.Throws<Exception>(() => dl.SendCheckResponse(new byte[1100]));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x01 }, answers.Single());
            Assert.Contains("status 0x01 (frame length error)", e.Message);
        }
    }
}
