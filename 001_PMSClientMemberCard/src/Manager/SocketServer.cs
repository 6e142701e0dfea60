/*
 * Singleton TCP listener on port 8883 of all IPv4 interfaces, running on its own thread. Each
 * accepted connection carries one request. The request is read until the client goes quiet for 100
 * ms, decoded as UTF-8 and parsed as XML, and the root's type attribute selects reading or writing
 * a card through MemberCardManager. The response's ToString text is sent back as UTF-8 and the
 * connection is closed. Status lines are timestamped into MessageManager for the main window and
 * also logged. Stop aborts the thread and closes the listening socket.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using log4net;
using System.Xml;
using PMS.Client.MemberCard.Model;

namespace PMS.Client.MemberCard.Manager
{
    public class SocketServer
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SocketServer));

        private static SocketServer server;

        private Thread thread;

        private Socket socket;

        private MessageManager messageManager;

        private MemberCardSetting setting;

        private SocketServer()
        {
            this.messageManager = MessageManager.GetInstance();
            this.setting = ClientSettingManager.GetInstance().LoadSetting().MemberCardSetting;
        }

        public static SocketServer GetInstance()
        {
            if (server == null)
            {
                server = new SocketServer();
            }
            return server;
        }

        public void Start()
        {
            // Every call creates a new listening thread; MainForm calls this once at startup.
            thread = new Thread(this.BeginListen);
            thread.Start();
        }

        public void Stop()
        {
            if (thread != null && thread.IsAlive)
            {
                thread.Abort();
            }
            // Closing the listening socket releases the port binding.
            if (socket != null)
            {
                socket.Close();
            }
        }

        private void BeginListen()
        {
            const string IP = "0.0.0.0";
            const int PORT = 8883;
            IPAddress ip = IPAddress.Parse(IP);
            IPEndPoint endPoint = new IPEndPoint(ip, PORT);
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Bind(endPoint);
            }
            catch (SocketException exc)
            {
                // A bind failure, for example when the port is already taken, is reported and ends
                // the thread with no retry.
                this.AddMessage("异常: " + exc.Message);

                logger.Error("", exc);
                return;
            }

            this.AddMessage("会员卡接口监听服务器已经启动");

            while (true)
            {
                Socket newSocket = null;
                try
                {
                    socket.Listen(5);
                    // Connections are served one at a time on this thread; others wait in the
                    // backlog of 5 until the current response has been sent.
                    newSocket = socket.Accept();

                    //接收数据
                    byte[] buffer = new byte[1000];
                    MemoryStream request = new MemoryStream();
                    // The first Receive blocks for data. Later reads happen only if Poll sees
                    // readable data within 100000 µs. For example, a 2500-byte burst reads 1000,
                    // 1000 and 500 bytes, then Poll times out and length becomes 0. A peer close
                    // also ends the loop through a Receive of 0.
                    int length = newSocket.Receive(buffer);
                    while (length > 0)
                    {
                        request.Write(buffer, 0, length);
                        //100毫秒内没有更多数据时请求结束
                        length = newSocket.Poll(100000, SelectMode.SelectRead) ? newSocket.Receive(buffer) : 0;
                    }
                    // There is no length prefix, so the request boundary is the pause. A client
                    // that stalls more than 100 ms mid-message has its partial text parsed.
                    MemberCardResponse response = this.ProcessRequest(Encoding.UTF8.GetString(request.ToArray()));

                    //发送响应
                    if (response != null)
                    {
                        newSocket.Send(Encoding.UTF8.GetBytes(response.ToString()));
                    }

                    newSocket.Close();
                }
                catch (Exception exc)
                {
                    // Any exception during one connection is reported and logged, then the loop
                    // continues with the next connection.
                    if (newSocket != null)
                    {
                        newSocket.Close();
                    }
                    this.AddMessage("异常: " + exc.Message);

                    logger.Error("", exc);
                }
            }
        }

        private MemberCardResponse ProcessRequest(String message)
        {
            logger.Info("处理请求: " + message);

            MemberCardResponse response = new MemberCardResponse();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(message);
            }
            catch (XmlException exc)
            {
                AddMessage("无效的XML文档 " + message);

                logger.Error("", exc);

                return null;
            }

            XmlElement root = doc.DocumentElement;
            // A root without a type attribute throws here, which reaches the listener's catch and
            // closes the connection without a reply.
            String type = root.Attributes["type"].InnerText;

            // The first child is the request ID, echoed back. For writes, children 1 to 4 are card
            // number, expire date, guest name and score.
            response.RequestID = root.ChildNodes[0].InnerText;

            String resultMessage = "";

            // Any other type returns a response carrying only the RequestID and queues a line with
            // empty text.
            if (type == "ReadMemberCard")
            {
                string cardNo;
                string expireDate;
                string guestName;
                double score;

                bool readResult = this.ReadMemberCard(out cardNo, out expireDate, out guestName, out score);

                if (readResult)
                {
                    response.ResultCode = "200";
                    response.ResultMessage = "读卡成功";
                    response.CardNo = cardNo;
                    response.ExpireDate = expireDate;
                    response.GuestName = guestName;
                    response.Score = score;
                    resultMessage = "读卡成功,卡号为:" + cardNo;
                }
                else
                {
                    response.ResultCode = "500";
                    response.ResultMessage = "读卡失败";
                    resultMessage = "读卡失败";
                }
            }
            else if (type == "WriteMemberCard")
            {
                // Taken here as well so the failure message can still show the card number.
                string cardNo = root.ChildNodes[1].InnerText;
                bool writeResult = this.WriteMemberCard(root);
                if (writeResult)
                {
                    response.ResultCode = "200";
                    response.ResultMessage = "写卡成功";
                    response.CardNo = cardNo;
                    resultMessage = "写卡成功,卡号为:" + cardNo;
                }
                else
                {
                    response.ResultCode = "500";
                    response.ResultMessage = "写卡失败";
                    resultMessage = "写卡失败,卡号为:" + cardNo;
                }
            }

            this.AddMessage(resultMessage);
            logger.Info("处理结果: " + response.ToString());

            return response;
        }

        private bool ReadMemberCard(out String cardNo, out String expireDate, out String guestName, out double score)
        {
            bool result = MemberCardManager.GetInstance().Read(out cardNo, out expireDate, out guestName, out score);
            return result;
        }

        private bool WriteMemberCard(XmlElement root)
        {
            string cardNo = root.ChildNodes[1].InnerText;
            string expireDate = root.ChildNodes[2].InnerText;
            string guestName = root.ChildNodes[3].InnerText;
            // double.Parse uses the current culture, and a non-numeric score throws
            // FormatException. That propagates past ProcessRequest to the listener's catch, so no
            // response is sent.
            double score = double.Parse(root.ChildNodes[4].InnerText);

            bool result = MemberCardManager.GetInstance().Write(cardNo, expireDate, guestName, score);

            return result;
        }

        private void AddMessage(String message)
        {
            // Prefixes "yyyy-MM-dd HH:mm:ss-->" and appends a newline, so each message becomes one
            // line in the window.
            message = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "-->" + message + Environment.NewLine;
            this.messageManager.AddMessage(message);
        }
    }
}
