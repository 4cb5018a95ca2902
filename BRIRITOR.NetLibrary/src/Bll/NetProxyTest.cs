/*
 * Checks whether a proxy server can open an HTTP tunnel by connecting to it over TCP and sending a
 * CONNECT request. It then reports a text and a success flag through a caller-supplied callback.
 * TestProxy first fills host and port from the Internet Explorer registry settings when the proxy
 * type asks for that, then starts an asynchronous connect. ProxyConnectedTest runs when the
 * connect finishes: it writes the request, reads the status code and invokes the callback. The
 * TcpClient and the callback are kept in fields between the two calls, so they must stay unchanged
 * until the callback has run.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace BRIRITOR.NetLibrary.Bll
{
    /// <summary>代理服务器测试类
    /// </summary>
    internal class NetProxyTest
    {
        /// <summary>
        /// Created for each test in TestProxy and read again in ProxyConnectedTest to finish the
        /// connect and get the stream.
        /// </summary>
        private TcpClient myClient;
        /// <summary>
        /// Callback kept for ProxyConnectedTest; the empty-host path in TestProxy calls the
        /// parameter directly instead.
        /// </summary>
        private ProxyTestEventHandle AfterTestEnd;
        /// <summary>测试代理服务器
        /// </summary>
        /// <param name="myProxy">代理设置</param>
        /// <param name="afterTestEnd">处理</param>
        public void TestProxy(MNetProxy myProxy, ProxyTestEventHandle afterTestEnd)
        {
            if (myProxy == null)
            {
                throw new CommException(ExceptionTypes.ArgumentNull, "myProxy");
            }
            this.AfterTestEnd = afterTestEnd;
            // Must run before the host check, because for the IE proxy type this is what fills
            // HostName and HostPort.
            SetTextProxyFromIE(myProxy);
            // An empty host name, including an IE proxy type with no usable registry value, is
            // reported as success with the H001 text and no connection is made.
            if (string.IsNullOrEmpty(myProxy.HostName))
            {
                afterTestEnd(Properties.Resources.H001, true);
                return;
            }
            myClient = new TcpClient();
            // Returns at once; the proxy object travels as the async state so the callback can
            // build the request from it.
            myClient.BeginConnect(myProxy.HostName, myProxy.HostPort, ProxyConnectedTest, myProxy);
        }
        /// <summary>写测试数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="myProxy"></param>
        private void WriteTestContent(NetworkStream stream, MNetProxy myProxy)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            string testContent = "CONNECT www.proxycheck.example:443 HTTP/1.1";
            writer.WriteLine();
            writer.WriteLine(testContent);
            writer.WriteLine("Accept: text/plain,text/html,text/*");
            writer.WriteLine("User-Agent: Samplesoft NetLibrary Proxy Test");
            if (myProxy.ProxyValidate)
            {
                // Basic credentials are the ASCII bytes of "user:password" in Base64, e.g. user a
                // and password b give "a:b", which encodes to YTpi.
                string validateString = string.Format("{0}:{1}", myProxy.UserId, myProxy.Password);
                string validateBase64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(validateString));
                testContent = string.Format("Proxy-Authorization: Basic {0}", validateBase64);
                writer.WriteLine(testContent);
            }
            writer.WriteLine("Host: www.proxycheck.example:443");
            // The empty line ends the header block; Flush pushes the buffered text to the socket
            // before the response is read.
            writer.WriteLine();
            writer.Flush();
        }

        /// <summary>读服务器返回状态
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private string ReadResponseInfo(System.Net.Sockets.NetworkStream stream)
        {
            string resonpseInfo = string.Empty;
            System.IO.StreamReader reader = new System.IO.StreamReader(stream);
            string readLine = reader.ReadLine();
            // Stops at end of stream or at the first empty line, which ends the response headers,
            // so only status and header lines are examined.
            while (readLine != null && readLine.Length > 0)
            {
                // The first line containing HTTP/ in any case that has at least two
                // space-separated parts yields its second part: "HTTP/1.1 200 Connection
                // established" gives 200. With no such line before the blank line the result stays
                // empty.
                if (readLine.ToUpper().IndexOf("HTTP/") > -1)
                {
                    string[] strResponseParts = readLine.Split(' ');
                    if (strResponseParts.Length > 1)
                    {
                        resonpseInfo = strResponseParts[1];
                        break;
                    }
                }
                readLine = reader.ReadLine();
            }
            return resonpseInfo;
        }

        /// <summary>Ie代理服务器测试
        /// </summary>
        /// <param name="myProxy"></param>
        private void SetTextProxyFromIE(MNetProxy myProxy)
        {
            // Only the IE proxy type is rewritten; other types keep the host and port the caller
            // set.
            if (myProxy.ProxyType != ProxyTypes.IEProxy) { return; }
            string proxyString = GetIEProxy();
            if (string.IsNullOrEmpty(proxyString)) { return; }
            string[] proxyParts = proxyString.Split(':');
            // Only a plain host:port value is used; a value with any other number of colons leaves
            // myProxy as it was.
            if (proxyParts.Length != 2) { return; }
            myProxy.HostName = proxyParts[0];
            int port = 0;
            // A port that does not parse leaves port at 0.
            int.TryParse(proxyParts[1], out port);
            myProxy.HostPort = port;
            // Credentials are switched off, so no Proxy-Authorization header is sent for a
            // registry proxy.
            myProxy.ProxyValidate = false;
        }
        /// <summary>获取IE的代理设置信息
        /// </summary>
        private string GetIEProxy()
        {
            Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings", true);
            // ProxyEnable must be stored as the integer 1; any other value, or a missing one,
            // yields an empty string.
            if (!1.Equals(settings.GetValue("ProxyEnable"))) { return string.Empty; }
            // Gives null when ProxyServer is missing or not a string, which SetTextProxyFromIE
            // treats like empty.
            return settings.GetValue("ProxyServer") as string;
        }
        /// <summary>连接远程代理
        /// </summary>
        /// <param name="ar"></param>
        private void ProxyConnectedTest(IAsyncResult ar)
        {
            string infoText = string.Empty;
            bool isSuccess = false;
            try
            {
                // EndConnect throws if the connect failed; the catch turns that into the H010 text
                // with the exception message and a false flag.
                myClient.EndConnect(ar);
                MNetProxy myProxy = ar.AsyncState as MNetProxy;
                // Leaves without invoking the callback at all when the state is not an MNetProxy.
                if (myProxy == null) { return; }
                System.Net.Sockets.NetworkStream stream = myClient.GetStream();
                WriteTestContent(stream, myProxy);
                string responseCode = ReadResponseInfo(stream);
                // Only the exact code 200 counts as success; any other code, or an empty one, is
                // formatted into the H010 text.
                if (responseCode != "200")
                {
                    infoText = string.Format(Properties.Resources.H010, responseCode);
                }
                else
                {
                    isSuccess = true;
                    infoText = Properties.Resources.H001;
                }
            }
            catch (Exception ex)
            {
                infoText = string.Format(Properties.Resources.H010, ex.Message);
            }
            if (AfterTestEnd != null)
            {
                AfterTestEnd(infoText, isSuccess);
            }
        }
    }
}
