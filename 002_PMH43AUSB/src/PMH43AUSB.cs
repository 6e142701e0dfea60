/*
 * Drives a serial-port card reader from a WinForms user control by writing short byte frames and
 * parsing length-prefixed replies. Public methods open and close the port, initialise the reader,
 * and chain the private steps (search or request, anticollision, select, then authentication with
 * key B and key A) before reading, writing or rekeying one block; the first failing step ends the
 * chain with false, an empty string or "false". In every command frame the first byte counts the
 * bytes after it, and every reply is collected by GetResponseFromComportBuffer, which returns the
 * single byte 1 on timeout. State carries across calls: _SearchCard sets CardType and _Request
 * compares against it, _AntiCollision fills SerialNumber, and _ReadBlockData fills BlockData. So
 * ReadData and WriteData can only succeed after a card search has set CardType, for instance
 * through GetSerialNumber or CheckPassWord.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;

namespace PMH43AUSB
{
    public partial class PMH43AUSB : UserControl
    {
        /// <summary>
        /// Public so a host can inspect the port; all reader traffic in this control goes through
        /// this one instance, opened by ComportIsOpen.
        /// </summary>
        public SerialPort comport = new SerialPort();

        /// <summary>
        /// Receives the 16 data bytes of the last successful _ReadBlockData, which ReadData then
        /// turns into text; on a failed read only its first two bytes are overwritten.
        /// </summary>
        private byte[] BlockData = new byte[16];
        /// <summary>
        /// Number of 1 ms polls GetResponseFromComportBuffer makes before giving up, once while
        /// waiting for the first byte and once more across the rest of the reply.
        /// </summary>
        private int waitingtime = 100;

        /// <summary>
        /// Set by _SearchCard to "S50", "S70" or ""; stays null until the first search, so _Request
        /// cannot match it before then.
        /// </summary>
        private string CardType;
        /// <summary>
        /// Card type reported by the most recent _Request, kept only to compare against CardType.
        /// </summary>
        private string RequestCardType;
        /// <summary>
        /// Card serial in decimal text, written by _AntiCollision and returned by GetSerialNumber.
        /// </summary>
        private string SerialNumber;

        public PMH43AUSB()
        {
            InitializeComponent();
        }

        #region  AC FULL SET INIT

        /// <summary>
        /// 读写器初始化
        /// </summary>
        /// <returns></returns>
        private bool _Start()
        {
            byte[] Order;
            // Three-byte frame: a count of 2, then two command bytes. Success is the reply "0100",
            // meaning a length byte of 1 followed by a status byte of 0.
            Order = HexStringToByteArray("020B0F");
            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);

            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;
        }

        private bool _Request()
        {
            byte[] Order;
            Order = HexStringToByteArray("020252");
            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);

            // A timeout reply is the single byte 1, so its first byte also reads as length 1 and
            // is rejected by the check below, just like a one-byte status reply.
            byte[] tempbyte= GetResponseFromComportBuffer();
            int Length = tempbyte[0];
            if (Length == 1)
                return false;
            else
            {
                string str;
                byte[] mybyte = new byte[3];
                // Accepts the reply only when its announced length equals the bytes actually
                // received; a reply of 03 00 04 00, for example, yields "000400" and so "S50".
                if (Length == tempbyte.Length - 1)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        mybyte[i] = tempbyte[1 + i];
                    }

                    str = ByteArrayToHexString(mybyte);
                    switch (str)
                    {
                        case "000400":
                            RequestCardType = "S50";
                            break;
                        case "000200":
                            RequestCardType = "S70";
                            break;
                        default:
                            RequestCardType = "";
                            break;
                    }

                    if (RequestCardType == "")
                        return false;

                    // Succeeds only when the card now answering matches the type recorded by the
                    // last _SearchCard, which ReadData and WriteData rely on in place of a fresh
                    // search.
                    if (RequestCardType == CardType)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }


        /// <summary>
        /// 寻卡
        /// </summary>
        /// <returns></returns>
        private bool _SearchCard()
        {
            byte[] Order;
            // Same framing and reply parsing as _Request, but only the second command byte
            // differs, and the result is stored in CardType instead of being compared.
            Order = HexStringToByteArray("020226");
            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);

            byte[] tempbyte = GetResponseFromComportBuffer();
            int Length = tempbyte[0];
            if (Length == 1)
                return false;
            else
            {
                string str;
                byte[] mybyte = new byte[3];
                if (Length == tempbyte.Length - 1)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        mybyte[i] = tempbyte[1 + i];
                    }

                    str = ByteArrayToHexString(mybyte);
                    switch (str)
                    {
                        case "000400":
                            CardType = "S50";
                            break;
                        case "000200":
                            CardType = "S70";
                            break;
                        default:
                            CardType = "";
                            break;
                    }

                    // An answer that is neither of the two known patterns counts as no card found.
                    if (CardType == "")
                        return false;
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 返回卡的序列号
        /// </summary>
        /// <returns></returns>
        private bool _AntiCollision()
        {
            byte[] Order;
            // Two-byte frame with a count of 1. The reply carries the serial in bytes 2 to 5,
            // after the length byte and one leading byte.
            Order = HexStringToByteArray("0103");
            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);

            byte[] mybyte = new byte[4];
            byte[] tempbyte = GetResponseFromComportBuffer();
            int Length;
            Length = tempbyte[0];
            if (Length == 1)
                return false;
            else
            {
                if (Length == tempbyte.Length - 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        mybyte[i] = tempbyte[2 + i];
                    }
                    // The four serial bytes are read as one big-endian hex number and stored in
                    // decimal; bytes 12 34 56 78, for example, give "12345678" and then
                    // "305419896".
                    SerialNumber = long.Parse(ByteArrayToHexString(mybyte), System.Globalization.NumberStyles.HexNumber).ToString();
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 选卡
        /// </summary>
        /// <returns></returns>
        private bool _Select()
        {
            byte[] Order;
            Order = HexStringToByteArray("0104");
            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);
            byte[] tempbyte = GetResponseFromComportBuffer();
            // Success is judged only by reply size: four bytes in total, that is a length byte of
            // 3 plus three more bytes, whatever their values.
            if (tempbyte.Length == 4)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 导入卡密码
        /// </summary>
        /// <param name="PassWord"></param>
        /// <param name="KeyType"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool _PassWordInput(byte[] PassWord, char KeyType, int Sector)
        {
            byte[] Order;
            // Ten-byte frame: count 9, command byte, key selector, sector, then six key bytes.
            // Only the first six bytes of PassWord are sent.
            Order = new byte[10];

            Order[0] = Convert.ToByte("09", 16);
            Order[1] = Convert.ToByte("06", 16);


            // 'B' selects 0x61; 'A' and any other character fall back to 0x60.
            switch (KeyType)
            {
                case 'A':
                    Order[2] = Convert.ToByte("60", 16);
                    break;
                case 'B':
                    Order[2] = Convert.ToByte("61", 16);
                    break;
                default:
                    Order[2] = Convert.ToByte("60", 16);
                    break;
            }

            Order[3] = Convert.ToByte(Sector);
            for (int i = 0; i < 6; i++)
            {
                Order[4 + i] = PassWord[i];
            }

            comport.DiscardInBuffer();
            comport.Write(Order, 0, Order.Length);

            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;
        }

        /// <summary>
        /// 密码认证
        /// </summary>
        /// <param name="KeyType"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool _Authentication(char KeyType, int Sector)
        {
            byte[] Order;
            // Five-byte frame: count 4, command byte, key selector, sector and the first block of
            // that sector. No key bytes are sent, so the key checked must already be held by the
            // reader, as loaded through _PassWordInput.
            Order = new byte[5];

            Order[0] = Convert.ToByte("04", 16);
            Order[1] = Convert.ToByte("05", 16);


            switch (KeyType)
            {
                case 'A':
                    Order[2] = Convert.ToByte("60", 16);
                    break;
                case 'B':
                    Order[2] = Convert.ToByte("61", 16);
                    break;
                default:
                    Order[2] = Convert.ToByte("60", 16);
                    break;
            }

            Order[3] = Convert.ToByte(Sector);
            // First block of the sector, four blocks per sector; sector 3 gives block 12.
            int Block = 4 * Sector;
            Order[4] = Convert.ToByte(Block);
            comport.DiscardInBuffer();
            comport.Write(Order, 0, 5);

            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;

        }

        /// <summary>
        /// 卡密码修改
        /// </summary>
        /// <param name="NewPassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool _PWModify(byte[] NewPassWord, int Sector)
        {
            //密码块为每个扇区的第四块
            int Block = 4 * Sector + 3;
            byte[] Order;
            // Nineteen-byte write frame: count 18, write command 9, target block, six bytes of key
            // A, four fixed bytes at positions 9 to 12, then six bytes of key B. That is the
            // block's full 16 bytes.
            Order = new byte[19];
            Order[0] = 18;
            Order[1] = 9;

            Order[2] = Convert.ToByte(Block);
            Order[9] = 255;
            Order[10] = 07;
            Order[11] = 128;
            Order[12] = 105;


            byte[] PassWord;
            PassWord = new byte[12];
            int length;
            // No length check is made here; PassWordModify refuses passwords longer than 12 bytes
            // before calling.
            length = NewPassWord.Length;

            //新密码位数不足12位时，新密码缺少的高位全部补足FF
            for (int i = 0; i < length; i++)
            {
                PassWord[i] = NewPassWord[i];
            }

            // Pads with 0xFF up to 12 bytes. A 6-byte password, for example, becomes key A as
            // given and key B of six 0xFF bytes.
            if (NewPassWord.Length < 12)
            {
                for (int i = 0; i < length; i++)
                {
                    PassWord[i] = NewPassWord[i];
                }
                for (int i = 0; i < 12 - length; i++)
                {
                    PassWord[length + i] = 255;
                }
            }

            // Bytes 0 to 5 of the padded key fill positions 3 to 8, and bytes 6 to 11 fill
            // positions 13 to 18, around the four fixed bytes.
            for (int i = 0; i < 6; i++)
            {
                Order[3 + i] = PassWord[i];
                Order[13 + i] = PassWord[6 + i];
            }

            comport.DiscardInBuffer();
            comport.Write(Order, 0, 19);

            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;
        }

        //传入的新密码为字符串格式
        /// <summary>
        /// 卡密码修改
        /// </summary>
        /// <param name="NewPassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool _PWModify_a(string NewPassWord, int Sector)
        {
            int Length;
            // Here each character becomes one byte of its character code, so "123456" sends 0x31
            // to 0x36, not the digit values.
            Length = NewPassWord.Length;

            //密码块为每个扇区的第四块
            int Block = 4 * Sector + 3;
            byte[] Order;
            Order = new byte[19];
            Order[0] = Convert.ToByte("12", 16);
            Order[1] = Convert.ToByte("09", 16);

            // Same trailer block and 19-byte layout as _PWModify; only the source of the key bytes
            // differs.
            Order[2] = Convert.ToByte(Block);
            Order[9] = Convert.ToByte("FF", 16);
            Order[10] = Convert.ToByte("07", 16);
            Order[11] = Convert.ToByte("80", 16);
            Order[12] = Convert.ToByte("69", 16);


            byte[] PassWord;
            PassWord = new byte[12];

            //新密码位数不足12位时，新密码缺少的高位全部补足FF
            if (NewPassWord.Length <= 12)
            {
                for (int i = 0; i < Length; i++)
                {
                    // Convert.ToByte(char) takes the character code and throws OverflowException
                    // for codes above 255.
                    PassWord[i] = Convert.ToByte(NewPassWord[i]);
                }
                for (int i = 0; i < 12 - Length; i++)
                {
                    PassWord[Length+i] = Convert.ToByte("FF", 16);
                }
            }

            for (int i = 0; i < 6; i++)
            {
                Order[3 + i] = PassWord[i];
                Order[13 + i] = PassWord[6 + i];
            }

            comport.DiscardInBuffer();
            comport.Write(Order, 0, 19);

            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;
        }

        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="Sector"></param>
        /// <param name="Block"></param>
        /// <returns></returns>
        private bool _WriteBlockData(string Data, int Sector, int Block)
        {
            // Turns the block within the sector into an absolute block number; sector 2, block 1
            // gives block 9.
            Block = 4 * Sector + Block;
            int Length;
            Length = Data.Length;
            byte[] Order;
            Order = new byte[19];
            // Uses the same count and write command as _PWModify, with 16 data bytes after the
            // block number.
            Order[0] = Convert.ToByte("12", 16);
            Order[1] = Convert.ToByte("09", 16);

            Order[2] = Convert.ToByte(Block);
            // Text shorter than 16 characters is padded with 0xFF, which ReadData later treats as
            // the end of the text. Writing "ABC", for example, sends 41 42 43 and then thirteen
            // 0xFF bytes.
            if (Length == 16)
            {
                for (int i = 0; i < 16; i++)
                {
                    Order[3 + i] = Convert.ToByte(Data[i]);
                }
            }
            else
            {
                for (int i = 0; i < Length; i++)
                {
                    Order[3 + i] = Convert.ToByte(Data[i]);
                }
                for (int i = 0; i < 16 - Length; i++)
                {
                    Order[3 + Length + i] = Convert.ToByte("FF", 16);
                }
            }

            comport.DiscardInBuffer();
            comport.Write(Order, 0, 19);
            string str;
            str = ByteArrayToHexString(GetResponseFromComportBuffer());
            if (str == "0100")
                return true;
            else
                return false;
        }

        /// <summary>
        /// 读扇区的块
        /// </summary>
        /// <param name="Sector"></param>
        /// <param name="Block"></param>
        /// <returns></returns>
        private bool _ReadBlockData(int Sector, int Block)
        {
            byte[] Order;
            Order = new byte[3];
            // Same absolute numbering as _WriteBlockData, sent in a three-byte frame: count 2,
            // read command 8, block.
            Block = 4 * Sector + Block;

            Order[0] = 2;
            Order[1] = 8;
            Order[2] = Convert.ToByte(Block);
            comport.DiscardInBuffer();
            comport.Write(Order, 0, 3);

            byte[] tempbyte = GetResponseFromComportBuffer();
            // A reply of at least 18 bytes holds the length byte, one more byte, then the 16 data
            // bytes copied from offset 2 into BlockData.
            if (tempbyte.Length >= 18)
            {
                for (int i = 0; i < 16; i++)
                {
                    BlockData[i] = tempbyte[i + 2];
                }
                return true;
            }
            else
            {
                // On failure the rest of BlockData keeps the previous read's bytes.
                BlockData[0] = Convert.ToByte("01", 16);
                BlockData[1] = Convert.ToByte("01", 16);
                return false;
            }
        }

        /// <summary>
        /// 直接压入密码到读写器缓冲区来认证密码
        /// </summary>
        /// <param name="PassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool _PushPassWordIntoReaderBuffer(byte[] PassWord, int Sector)
        {
            byte[] tempPassword = new byte[12];
            byte[] PasswordA = new byte[6];
            byte[] PasswordB = new byte[6];

            int PasswordLength;
            PasswordLength = PassWord.Length;
            // Copies the caller's key into a 12-byte buffer; CheckPassWord has already refused
            // anything longer than 12 bytes.
            for (int i = 0; i < PasswordLength; i++)
            {
                tempPassword[i] = PassWord[i];
            }

            // Shorter keys are padded with 0xFF, so an empty key loads 0xFF bytes for both A and
            // B.
            if (PasswordLength < 12)
            {
                for (int i = 0; i < PasswordLength; i++)
                {
                    tempPassword[i] = PassWord[i];
                }
                for (int i = 0; i < 12 - PasswordLength; i++)
                {
                    tempPassword[PasswordLength + i] = 255;
                }
            }
            for (int i = 0; i < 6; i++)
            {
                PasswordA[i] = tempPassword[i];
                PasswordB[i] = tempPassword[6 + i];
            }

            Boolean PasswordAInputFlag, PasswordBInputFlag;

            // A card must be searched, anticollided and selected before the keys are loaded. This
            // search also sets CardType for later _Request calls.
            if (_SearchCard())
            {
                if (_AntiCollision())
                {
                    if (_Select())
                    {
                        // Both loads are sent even if the first fails, and the result is true only
                        // when both succeed.
                        PasswordAInputFlag = _PassWordInput(PasswordA, 'A', Sector);
                        PasswordBInputFlag = _PassWordInput(PasswordB, 'B', Sector);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (PasswordAInputFlag)
            {
                if (PasswordBInputFlag)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// 15693A全功能读写器发送指令后返回值并不像其他产品一样是一个长度确定的数组，
        /// 造成读取过程中由于变量赋值数据过长而溢出，引发GET方法或SET方法不能得到预期的值
        /// 所以用此方法特殊处理，使之成为一个字节一个字节的变量，从而使代码完善。
        /// 后来发现由于通讯可能存在延时的问题，会导致读取不完全，添加一个计时器，当超过预定义时间不存在数据时返回一个错误码
        /// </summary>
        /// <returns></returns>
        private byte[] GetResponseFromComportBuffer()
        {
            byte[] onebyte = new byte[1];
            int length = 0;                                //返回的数据的字节数
            int timer = 0;                                 //计数器
            int NumberOfFirstByte = 0;
            byte[] ResponseArray;
            // Polls once per Thread.Sleep(1), so the wait is at least waitingtime milliseconds.
            // With no data by then, the single byte 1 is returned, which callers read as a
            // failure.
            while (comport.BytesToRead == 0)             //等待读写头返回数据
            {
                System.Threading.Thread.Sleep(1);
                timer++;
                if (timer > waitingtime)
                {
                    ResponseArray = new byte[1];
                    ResponseArray[0] = Convert.ToByte("1");
                    return ResponseArray;
                }
            }
            timer = 0;                                  //重置计时器
            // The first byte gives how many bytes follow, so the buffer is length + 1. A reply of
            // 01 00, for example, gives a two-byte array that ByteArrayToHexString renders as
            // "0100".
            comport.Read(onebyte, 0, 1);                   //读取第一个字节数判断数据长度，per  number of bytes should be transmitted
            length = Convert.ToInt32(onebyte[0]);
            ResponseArray = new byte[(length + 1)];             //用判断之后的长度来定义数据数组的长度，以免溢出
            int TotalLength = length;
            ResponseArray[NumberOfFirstByte] = onebyte[0];
            NumberOfFirstByte = NumberOfFirstByte + 1;

            while (length > 0)
            {
                int NumberOfByteToRead;                                     //每次读取返回数据的字节数
                NumberOfByteToRead = comport.BytesToRead;           //将每次读取到的数据字节数赋给变量
                if (NumberOfByteToRead > 0)                                 //判断是否有数据读出，当等于0时说明只有一个字节的数据
                {
                    byte[] receivedBytes = new byte[NumberOfByteToRead];    //定义一个与每次读取的数据字节数相同的数组
                    comport.Read(receivedBytes, 0, NumberOfByteToRead);        //读取返回的数据
                    for (int i = 0; i < NumberOfByteToRead; i++)
                    {
                        // Extra bytes beyond the announced length are discarded, and length may go
                        // negative, which ends the loop.
                        if (NumberOfFirstByte + i > TotalLength)
                            break;
                        ResponseArray[NumberOfFirstByte + i] = receivedBytes[i];  //将每次读取的数据存入返回数组
                    }
                    NumberOfFirstByte = NumberOfFirstByte + NumberOfByteToRead;
                    length -= NumberOfByteToRead;                               //包数据中未读取的字节数
                }
                // The poll counter is not reset between chunks, so the whole reply body must
                // arrive within about waitingtime polls or the timeout value is returned and any
                // bytes received are dropped.
                System.Threading.Thread.Sleep(1);
                timer++;
                if (timer > waitingtime)
                {
                    byte[] TimeOut = new byte[1];
                    TimeOut[0] = Convert.ToByte("1");
                    return TimeOut;
                }
            }
            return ResponseArray;
        }


        /// <summary>
        /// 读取读写头返回的数据，并以十六进制字符串的形式返回
        /// </summary>
        /// <returns></returns>
        private string GetResponseStringFromComportBuffer()
        {
            int length = 0;                                //返回的数据的字节数
            string ResponseArray = "";                 //返回的数据数组
            byte[] onebyte = new byte[1];
            // This wait has no time limit and keeps looping until a byte arrives.
            while (comport.BytesToRead == 0) { }             //等待读写头返回数据

            comport.Read(onebyte, 0, 1);                   //读取第一个字节数判断数据长度，per  number of bytes should be transmitted
            ResponseArray += ByteArrayToHexString(onebyte);
            // The count is taken by int.Parse of the byte's two-digit hex text, and each later
            // chunk is appended to the result as hex text.
            length = int.Parse(ByteArrayToHexString(onebyte));
            while (length != 0)
            {
                int NumberOfByteToRead;                                     //每次读取返回数据的字节数
                int ReTransmTimes = 0;
                NumberOfByteToRead = comport.BytesToRead;            //将每次读取到的数据字节数赋给变量

                if (NumberOfByteToRead > 0)                                 //判断是否有数据读出，当等于0时说明只有一个字节的数据
                {
                    byte[] receivedBytes = new byte[NumberOfByteToRead];    //定义一个与每次读取的数据字节数相同的数组
                    comport.Read(receivedBytes, 0, NumberOfByteToRead);        //读取返回的数据
                    ResponseArray += ByteArrayToHexString(receivedBytes);  //将每次读取的数据以字节数组的形式转化为字符串，并累加
                    length -= NumberOfByteToRead;                               //包数据中未读取的字节数
                }
                else if (NumberOfByteToRead <= 0)
                {
                    System.Threading.Thread.Sleep(1);
                    ReTransmTimes++;
                }
            }
            return (ResponseArray);
        }

        public bool ComportIsOpen(String PortName, int BaudRate)       //打开串口
        {
            // An already open port is reported as false without being touched.
            if (comport.IsOpen == true)
                return false;
            try
            {
                comport.PortName = PortName;
                comport.BaudRate = BaudRate;
                comport.DataBits = 8;
                comport.Parity = Parity.None;
                comport.StopBits = StopBits.One;
                // Fixed settings: 8 data bits, no parity, one stop bit, no handshake, 500 ms read
                // and write timeouts. Only the port name and baud rate come from the caller.
                comport.ReadTimeout = 500;
                comport.WriteTimeout = 500;
                comport.Handshake = Handshake.None;
                comport.Open();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void ComportClose()             //关闭串口
        {
            comport.Close();
        }

        public bool InitiateReader()           //读写器初始化
        {
            // Result of the reader start command: true only on the reply "0100".
            if (_Start()) return true;
            else  return false;
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <returns></returns>
        private string GetCardType()
        {
            // Returns "S50", "S70" or "" when no known card answers; as a side effect it refreshes
            // CardType.
            if (_SearchCard())
                return CardType;
            else
                return "";
        }

        /// <summary>
        /// 获取卡的序列号
        /// </summary>
        /// <returns></returns>
        public string GetSerialNumber()
        {
            // Runs a fresh search before anticollision, so the serial returned belongs to the card
            // answering now, or "" if either step fails.
            if (_SearchCard())
            {
                if (_AntiCollision())
                {
                    return SerialNumber;
                }
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// 密码校验
        /// </summary>
        /// <param name="PassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        public bool CheckPassWord(byte[] PassWord, int Sector)
        {
            // Keys longer than 12 bytes and sectors outside 0 to 15 are refused before any
            // traffic.
            if (PassWord.Length > 12)
                return false;
            if (Sector < 0 || Sector > 15)
                return false;

            // Loads keys A and B into the reader first, then runs the full search, anticollision,
            // select sequence again before checking key B and then key A.
            if (_PushPassWordIntoReaderBuffer(PassWord, Sector))
            {
                if (_SearchCard())
                {
                    if (_AntiCollision())
                    {
                        if (_Select())
                        {
                            if(_Authentication('B',Sector))
                            {
                                if (_Authentication('A', Sector))
                                {
                                    return true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        /// <param name="PassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        public bool PassWordModify(byte[] PassWord, int Sector)
        {
            // Authenticates with whatever keys the reader holds for this sector, so the current
            // keys must have been loaded first, for example by CheckPassWord, before the new
            // 12-byte key pair is written.
            if (PassWord.Length > 12)
                return false;
            if (Sector < 0 || Sector > 15)
                return false;

            if (_SearchCard())
            {
                if (_AntiCollision())
                {
                    if (_Select())
                    {
                        if (_Authentication('B', Sector))
                        {
                            if (_Authentication('A', Sector))
                            {
                                if (_PWModify(PassWord, Sector))
                                {
                                    return true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        /// <param name="PassWord"></param>
        /// <param name="Sector"></param>
        /// <returns></returns>
        private bool PassWordModify_a(string PassWord, int Sector)
        {
            if (PassWord.Length > 12)
                return false;
            if (Sector < 0 || Sector > 15)
                return false;

            // Same checks and sequence as PassWordModify, but passes the key as text to
            // _PWModify_a.
            if (_SearchCard())
            {
                if (_AntiCollision())
                {
                    if (_Select())
                    {
                        if (_Authentication('B', Sector))
                        {
                            if (_Authentication('A', Sector))
                            {
                                if (_PWModify_a(PassWord, Sector))
                                {
                                    return true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 读数据
        /// </summary>
        /// <param name="Sector"></param>
        /// <param name="Block"></param>
        /// <returns></returns>
        public string ReadData(int Sector, int Block)
        {
            string str = "";
            string ReturnStr;

            // Sector 0 block 0 is refused, and only blocks 0 to 2 of each sector are accepted,
            // which keeps the key block (block 3) out of reach.
            if (Sector == 0 && Block == 0)
                return "false";

            if (Sector < 0 || Sector > 15 || Block < 0 || Block > 2)
                return "false";

            // Uses _Request instead of a search, so it succeeds only if an earlier _SearchCard
            // recorded the same card type.
            if (_Request())
            {
                if (_AntiCollision())
                {
                    if (_Select())
                    {
                        if (_Authentication('B', Sector))
                        {
                            if (_Authentication('A', Sector))
                            {
                                if (_ReadBlockData(Sector, Block))
                                {
                                    for (int i = 0; i < 16; i++)
                                    {
                                        // Each data byte becomes the character with that code, so
                                        // 0x41 gives 'A'.
                                        str = str + Convert.ToChar(BlockData[i]);
                                    }

                                    int textLength = str.Length;
                                    for (int i = 0; i < textLength; i++)
                                    {
                                        // Text stops at the first 0xFF byte, matching the padding
                                        // written by _WriteBlockData; sixteen bytes of "ABC"
                                        // followed by 0xFF return "ABC".
                                        if (str[i] == Convert.ToByte("FF", 16))
                                        {
                                            textLength = i;
                                            break;
                                        }
                                    }
                                    ReturnStr = str.Substring(0, textLength);

                                    return ReturnStr;
                                }
                                else
                                    return "false";
                            }
                            else
                                return "false";
                        }
                        else
                            return "false";
                    }
                    else
                        return "false";
                }
                else
                    return "false";
            }
            else
                return "false";

        }

        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="Sector"></param>
        /// <param name="Block"></param>
        /// <returns></returns>
        public bool WriteData(string Data, int Sector, int Block)
        {
            // Text longer than one 16-byte block is refused.
            if (Data.Length > 16)
                return false;
            // Each character is written as one byte, so text with a code above 255 is refused too.
            if (Data.Any(c => c > 255))
                return false;

            // Same block limits and the same _Request-based chain as ReadData.
            if (Sector == 0 && Block == 0)
                return false;

            if (Sector < 0 || Sector > 15 || Block < 0 || Block > 2)
                return false;

            if (_Request())
            {
                if (_AntiCollision())
                {
                    if (_Select())
                    {
                        if (_Authentication('B', Sector))
                        {
                            if (_Authentication('A', Sector))
                            {
                                if (_WriteBlockData(Data, Sector, Block))
                                {
                                    return true;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        private byte[] HexStringToByteArray(string s)
        {
            // Spaces are removed, then every two characters are parsed as one hex byte; "020B0F"
            // gives 02 0B 0F.
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        private string ByteArrayToHexString(byte[] data)
        {
            // Each byte becomes two upper-case hex digits with no separator, so 01 00 gives
            // "0100", the form the success checks compare against.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            return sb.ToString().ToUpper();
        }
    }
}
