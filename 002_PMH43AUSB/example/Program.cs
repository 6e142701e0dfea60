/*
 * Console run of the reader control against the serial port named in the first argument. If the
 * port opens, it initializes the reader, reads the serial number, checks factoryKey, writes and
 * reads a string, switches to newKey and checks it, then sets factoryKey again, printing each
 * result.
 */
using System;

namespace PMH43AUSB.Example
{
    /// <summary>
    /// 读写器控件示例: Example.exe 串口名
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            PMH43AUSB reader = new PMH43AUSB();
            byte[] factoryKey = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            byte[] newKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };

            bool isOpen = reader.ComportIsOpen(args[0], 9600);
            Console.WriteLine("ComportIsOpen: " + isOpen);
            // Every later call needs the open port, so the run stops here if opening failed.
            if (!isOpen)
            {
                return;
            }
            Console.WriteLine("InitiateReader: " + reader.InitiateReader());
            Console.WriteLine("GetSerialNumber: " + reader.GetSerialNumber());
            Console.WriteLine("CheckPassWord: " + reader.CheckPassWord(factoryKey, 1));
            Console.WriteLine("WriteData: " + reader.WriteData("PMS member 0001", 1, 0));
            Console.WriteLine("ReadData: " + reader.ReadData(1, 0));
            Console.WriteLine("PassWordModify: " + reader.PassWordModify(newKey, 1));
            Console.WriteLine("CheckPassWord(new key): " + reader.CheckPassWord(newKey, 1));
            // Setting factoryKey back means a rerun's first CheckPassWord with factoryKey expects
            // the same key again.
            Console.WriteLine("PassWordModify(factory key): " + reader.PassWordModify(factoryKey, 1));
            // Closes the port after the sequence finishes.
            reader.ComportClose();
        }
    }
}
