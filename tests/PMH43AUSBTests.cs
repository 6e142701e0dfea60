/*
 * Drives the PMH43AUSB reader control over a serial port backed by a socat pseudo-terminal whose
 * other end runs ReaderDevice.exe. xUnit makes a new instance for every test, so each test gets
 * its own device process and link path. The constructor waits for the link, opens it at 9600 baud,
 * repeats InitiateReader until it succeeds, then discards late answers. Dispose closes the port
 * and kills socat. The tests cover opening the port, key checks and changes per sector, and data
 * writes and reads by sector and block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test drives the control on a new stub reader device (card serial 12345678) behind a
    /// pseudo-terminal made by socat; the README's test command preloads stubs/ptyioctl.so.
    /// </summary>
    public class PMH43AUSBTests : IDisposable
    {
        /// <summary>
        /// The key that CheckPassWord accepts on sectors the tests have not changed.
        /// </summary>
        private static readonly byte[] factoryKey = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        /// <summary>
        /// A new link name per instance, so one test's device cannot be reached through another
        /// test's path.
        /// </summary>
        private string portName = "/tmp/ttyPMH43A-" + Guid.NewGuid().ToString("N");

        private Process device;

        private PMH43AUSB.PMH43AUSB reader = new PMH43AUSB.PMH43AUSB();

        public PMH43AUSBTests()
        {
            this.device = Process.Start("socat", "PTY,link=" + this.portName + ",rawer EXEC:\"mono ReaderDevice.exe 12345678\"");
            // socat creates the link asynchronously, so this waits up to 5 s for it.
            for (int i = 0; i < 50 && !File.Exists(this.portName); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(this.reader.ComportIsOpen(this.portName, 9600));
            // Frames sent before mono has started the device are answered late: drop those answers.
            for (int i = 0; i < 100 && !this.reader.InitiateReader(); i++)
            {
            }
            // Gives late answers time to arrive before they are thrown away, so no test reads them
            // as its own reply.
            Thread.Sleep(300);
            this.reader.comport.DiscardInBuffer();
        }

        public void Dispose()
        {
            // Closes the port before socat is killed.
            this.reader.ComportClose();
            this.reader.Dispose();
            this.device.Kill();
        }

        [Fact]
        public void ComportOpensOnceAndCloses()
        {
            // A second open of the same port fails while the first stays open, and a path with no
            // device fails too.
            Assert.False(this.reader.ComportIsOpen(this.portName, 9600));
            this.reader.ComportClose();
            Assert.False(this.reader.comport.IsOpen);
            Assert.False(new PMH43AUSB.PMH43AUSB().ComportIsOpen("/tmp/no-such-port", 9600));
        }

        [Fact]
        public void InitiateReader()
        {
            Assert.True(this.reader.InitiateReader());
        }

        [Fact]
        public void GetSerialNumberIsDecimal()
        {
            // 305419896 is 0x12345678 written in decimal.
            Assert.Equal("305419896", this.reader.GetSerialNumber());
        }

        [Fact]
        public void ReplyLeftInThePortIsNotTakenForTheNextOne()
        {
            // As a reply that came after the control stopped waiting for it.
            this.reader.comport.Write(new byte[] { 0x02, 0x0B, 0x0F }, 0, 3);
            // Lets the stray bytes reach the input buffer before the next request is sent.
            Thread.Sleep(300);
            Assert.Equal("305419896", this.reader.GetSerialNumber());
        }

        [Fact]
        public void CheckPassWordNeedsTheCardsKeys()
        {
            Assert.True(this.reader.CheckPassWord(factoryKey, 1));
            Assert.False(this.reader.CheckPassWord(new byte[] { 1, 2, 3, 4, 5, 6 }, 1));
            // Sector 16 is refused even with the key that opens sector 1.
            Assert.False(this.reader.CheckPassWord(factoryKey, 16));
        }

        [Fact]
        public void PassWordModifyWritesTheNewKeys()
        {
            byte[] newKey = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            Assert.True(this.reader.CheckPassWord(factoryKey, 2));
            // The 12-byte key replaces the keys of sector 2 only; sector 3 still opens with
            // factoryKey.
            Assert.True(this.reader.PassWordModify(newKey, 2));
            Assert.False(this.reader.CheckPassWord(factoryKey, 2));
            Assert.True(this.reader.CheckPassWord(newKey, 2));
            Assert.True(this.reader.CheckPassWord(factoryKey, 3));
        }

        [Fact]
        public void WriteDataIsReadBack()
        {
            Assert.True(this.reader.CheckPassWord(factoryKey, 1));
            // The text with Chinese characters is refused, while the 15 plain ASCII characters are
            // accepted into sector 1, block 2.
            Assert.False(this.reader.WriteData("会员 0001", 1, 2));
            Assert.True(this.reader.WriteData("PMS member 0001", 1, 2));
            Assert.Equal("PMS member 0001", this.reader.ReadData(1, 2));
        }

        [Fact]
        public void DataOutOfReachIsRefused()
        {
            // 17 characters are refused, as are sectors 0 and 16 and block 3, and ReadData reports
            // a refusal as the string "false".
            Assert.False(this.reader.WriteData("12345678901234567", 1, 0));
            Assert.False(this.reader.WriteData("x", 0, 0));
            Assert.Equal("false", this.reader.ReadData(0, 0));
            Assert.False(this.reader.WriteData("x", 16, 0));
            Assert.Equal("false", this.reader.ReadData(1, 3));
        }
    }
}
