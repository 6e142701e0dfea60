// Stand-in for the serial member-card reader that the PMH43AUSB control drives (a device that
// can't be had here). It reads the control's command frames on standard input and writes reply
// frames on standard output, so socat can put it behind a pseudo-terminal. It simulates one S50
// card: 16 sectors of 4 blocks, factory keys FF FF FF FF FF FF, access bits FF 07 80 69, and the
// serial number given as 8 hex digits on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ReaderDevice
{
    class Program
    {
        private static byte[] serialNumber;

        private static byte[][] blocks = new byte[64][];

        /// <summary>
        /// The keys the reader was last given, by key type and sector.
        /// </summary>
        private static Dictionary<int, byte[]> loadedKeys = new Dictionary<int, byte[]>();

        private static int authenticatedSector = -1;

        static void Main(string[] args)
        {
            serialNumber = Enumerable.Range(0, 4).Select(i => Convert.ToByte(args[0].Substring(2 * i, 2), 16)).ToArray();
            byte[] trailer = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x07, 0x80, 0x69, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            for (int i = 0; i < blocks.Length; i++)
            {
                blocks[i] = i % 4 == 3 ? (byte[])trailer.Clone() : new byte[16];
            }
            serialNumber.CopyTo(blocks[0], 0);

            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            int count;
            while ((count = input.ReadByte()) > 0)
            {
                byte[] frame = new byte[count];
                for (int read = 0; read < count; )
                {
                    int n = input.Read(frame, read, count - read);
                    if (n <= 0)
                    {
                        return;
                    }
                    read += n;
                }
                byte[] reply = Answer(frame);
                output.WriteByte((byte)reply.Length);
                output.Write(reply, 0, reply.Length);
                output.Flush();
            }
        }

        /// <summary>
        /// The reply to one frame, without its count byte; status 0 is success.
        /// </summary>
        private static byte[] Answer(byte[] frame)
        {
            byte[] ok = { 0 };
            byte[] fail = { 1 };
            switch (frame[0])
            {
                case 0x0B:
                    return ok;
                case 0x02:
                    authenticatedSector = -1;
                    return new byte[] { 0, 0x04, 0 };
                case 0x03:
                    return new byte[] { 0 }.Concat(serialNumber).ToArray();
                case 0x04:
                    return new byte[] { 0, 0x08, 0 };
                case 0x06:
                    loadedKeys[frame[1] * 256 + frame[2]] = frame.Skip(3).Take(6).ToArray();
                    return ok;
                case 0x05:
                    byte[] trailer = blocks[frame[3] / 4 * 4 + 3];
                    byte[] cardKey = (frame[1] == 0x60 ? trailer.Take(6) : trailer.Skip(10)).ToArray();
                    byte[] key;
                    if (loadedKeys.TryGetValue(frame[1] * 256 + frame[2], out key) && key.SequenceEqual(cardKey))
                    {
                        authenticatedSector = frame[3] / 4;
                        return ok;
                    }
                    authenticatedSector = -1;
                    return fail;
                case 0x08:
                    if (frame[1] / 4 != authenticatedSector)
                    {
                        return fail;
                    }
                    return ok.Concat(blocks[frame[1]]).ToArray();
                case 0x09:
                    if (frame[1] / 4 != authenticatedSector)
                    {
                        return fail;
                    }
                    Array.Copy(frame, 2, blocks[frame[1]], 0, 16);
                    return ok;
                default:
                    return fail;
            }
        }
    }
}
