using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PMS.Client.MemberCard;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;
using Xunit;

namespace Tests
{
    public class MemberCardServiceTests
    {
        /// <summary>
        /// Starts the main window with the member card enabled, which loads MemberCard\HCE and starts
        /// the service on port 8883, runs the steps and exits it with the password.
        /// </summary>
        private static void WithServiceRunning(Action<MainForm> steps)
        {
            Dialogs.OnOwnThread(() =>
            {
                // Drains what an earlier test left in the shared MessageManager queue before the
                // new window starts.
                MessageManager messageManager = MessageManager.GetInstance();
                while (messageManager.HasMoreMessage())
                {
                    messageManager.GetMessage();
                }
                Setting setting = new Setting();
                setting.MemberCardSetting.IsDisabled = false;
                MainForm mainForm = MainFormTests.Start(setting);
                try
                {
                    steps(mainForm);
                }
                finally
                {
                    // A test may already have exited the window, as ExitStopsTheService does.
                    // Otherwise, exiting here stops the service even when the steps failed.
                    if (!mainForm.IsDisposed)
                    {
                        MainFormTests.Exit(mainForm, "admin");
                    }
                }
            });
        }

        /// <summary>
        /// Sends one request to 127.0.0.1:8883 and returns the response, once the service listens.
        /// </summary>
        internal static string Send(string request)
        {
            // Up to 50 refused connections are retried 100 ms apart, about 5 s in all. On the 51st
            // failure the when filter is false and the SocketException reaches the test.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", 8883))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(request);
                        client.GetStream().Write(bytes, 0, bytes.Length);
                        // ReadToEnd returns only once the service closes its side, so the reply is
                        // complete only after that close; an empty string means the service closed
                        // without replying.
                        return new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd();
                    }
                }
                catch (SocketException) when (i < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static string Read(string requestID)
        {
            // requestID is inserted as it is, with no XML escaping.
            return "<Request type=\"ReadMemberCard\"><RequestID>" + requestID + "</RequestID></Request>";
        }

        private static void AssertWindowShows(MainForm mainForm, string text)
        {
            Control infoTxt = mainForm.Controls.Find("infoTxt", true)[0];
            for (int i = 0; i < 50 && !infoTxt.Text.Contains(text); i++)
            {
                // The test runs on the window's own thread, so DoEvents lets queued updates reach
                // infoTxt between checks. There are up to 50 checks, 100 ms apart.
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.Contains(text, infoTxt.Text);
        }

        [Fact]
        public void WindowShowsThatTheServiceStarted()
        {
            WithServiceRunning(mainForm =>
            {
                AssertWindowShows(mainForm, "会员卡接口监听服务器已经启动");
            });
        }

        [Fact]
        public void CardNeverWrittenFailsThenIsWrittenAndReadBack()
        {
            WithServiceRunning(mainForm =>
            {
                // Reading before any card has been written yields ResultCode 500.
                Assert.Contains("<ResultCode>500</ResultCode><ResultMessage>读卡失败</ResultMessage>", Send(Read("1")));

                string written = Send("<Request type=\"WriteMemberCard\"><RequestID>2</RequestID><CardNo>8001</CardNo>"
                    + "<ExpireDate>2027-12-31</ExpireDate><GuestName>张三 &amp; &lt;VIP&gt;</GuestName><Score>12.5</Score></Request>\n");
                Assert.StartsWith("<MemberCardResponse><RequestID>2</RequestID><ResultCode>200</ResultCode><ResultMessage>写卡成功</ResultMessage><CardNo>8001</CardNo>", written);
                AssertWindowShows(mainForm, "写卡成功,卡号为:8001");

                // The read returns every written field as it was sent, entities still escaped, so
                // the values round-trip.
                Assert.Equal("<MemberCardResponse><RequestID>3</RequestID><ResultCode>200</ResultCode><ResultMessage>读卡成功</ResultMessage><CardNo>8001</CardNo>"
                    + "<ExpireDate>2027-12-31</ExpireDate><GuestName>张三 &amp; &lt;VIP&gt;</GuestName><Score>12.5</Score></MemberCardResponse>", Send(Read("3")));
                AssertWindowShows(mainForm, "读卡成功,卡号为:8001");
            });
        }

        [Fact]
        public void RequestSentInTwoPartsIsServed()
        {
            WithServiceRunning(mainForm =>
            {
                // This first Send waits for the service to listen, because the raw client below
                // does not retry.
                Send(Read("6"));
                using (TcpClient client = new TcpClient("127.0.0.1", 8883))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(Read("7"));
                    // Sends the first 20 bytes, then the rest 20 ms later. A reply with RequestID
                    // 7 shows the service joined both writes into one request.
                    client.GetStream().Write(bytes, 0, 20);
                    Thread.Sleep(20);
                    client.GetStream().Write(bytes, 20, bytes.Length - 20);
                    Assert.StartsWith("<MemberCardResponse><RequestID>7</RequestID>", new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd());
                }
            });
        }

        [Fact]
        public void PortInUseIsShownAndTheWindowStays()
        {
            // Holding 8883 before the window starts makes the service's own listen fail. That must
            // show as an 异常 line rather than end the window, so WithServiceRunning can still exit
            // it.
            TcpListener listener = new TcpListener(System.Net.IPAddress.Any, 8883);
            listener.Start();
            try
            {
                WithServiceRunning(mainForm =>
                {
                    AssertWindowShows(mainForm, "异常: ");
                });
            }
            finally
            {
                // Frees the port for later tests, also when the assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void RequestThatIsNotXmlIsShownAndTheNextIsServed()
        {
            WithServiceRunning(mainForm =>
            {
                // Text that is not XML gets no reply at all, only a line in the window.
                Assert.Equal("", Send("not xml"));
                AssertWindowShows(mainForm, "无效的XML文档 not xml");
                // The service keeps accepting requests after the bad one.
                Assert.StartsWith("<MemberCardResponse><RequestID>4</RequestID>", Send(Read("4")));
            });
        }

        [Fact]
        public void ExitStopsTheService()
        {
            WithServiceRunning(mainForm =>
            {
                // Makes sure the service was listening before the exit.
                Send(Read("5"));
                Assert.Equal(new[] { "请输入管理员密码" }, MainFormTests.Exit(mainForm, "admin"));
                // Nothing listens once the window has exited. WithServiceRunning then skips its
                // own Exit because the form is disposed.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 8883));
            });
        }
    }
}
