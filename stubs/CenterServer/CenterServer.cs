// REPLACEMENT CENTER SERVER (stand-in, see README, "stubs/").
// The center's file-storage and report server is not to be had. This small HTTP server on 127.0.0.1 answers the calls
// the client (parts 004/006, BRIRITOR.NetLibrary.Center2) makes, written from the client's side of the protocol
// (shared notes, center-protocol.md). Nothing is canned: every reply is made from what it holds on disk.
//   POST <any path>/send | /receive | /count | /delete   report calls (<CenterResponse> replies)
//   POST <any path>/custom                               file and storage calls, chosen by actionType:
//        FileUpload, FileUploadAffirm, StorageQuery, StorageDownload, StorageDelete, StorageSpace
//   POST /block                                          one block of an upload (filetransferoperation headers)
//   GET  /file/<FileId>                                  a stored file, with Range support
//   POST /ClientUpgrade                                  the client updater's upgrade check, and
//   GET  /ClientUpgrade/<SoftwareId>/...                 the files it downloads: the upgrade server (UpgradeServer.cs),
//                                                        made from the published editions given with --editions (else 404)
// Every envelope's send ticket is checked against the accounts given on the command line.
// Start:  mono CenterServer.exe --port 8090 --data ./center-data --account NAME:PASSWORD [--account ...] [--quota BYTES]
//         [--editions DIR]   (--account may be left out when --editions is given)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CenterServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string data = "center-data";
            string editions = null;
            long quota = 1024L * 1024 * 1024;
            var accounts = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--quota": quota = long.Parse(args[i + 1]); break;
                    case "--editions": editions = args[i + 1]; break;
                    case "--account":
                        int p = args[i + 1].IndexOf(':');
                        accounts[args[i + 1].Substring(0, p)] = args[i + 1].Substring(p + 1);
                        break;
                }
            }
            if (port <= 0 || (accounts.Count == 0 && editions == null))
            {
                Console.Error.WriteLine("usage: CenterServer.exe --port PORT --data DIR --account NAME:PASSWORD [--account ...] [--quota BYTES] [--editions DIR]");
                Console.Error.WriteLine("       (--account may be left out when --editions is given)");
                return 2;
            }
            // Total and Surplus travel as Int32.
            quota = Math.Min(quota, int.MaxValue);
            var server = new Center(port, new CenterStore(data), accounts, quota, editions);
            server.Start();
            Console.WriteLine("center listening on http://127.0.0.1:{0}/ (data {1})", port, Path.GetFullPath(data));
            if (editions != null)
                Console.WriteLine("upgrade server on http://127.0.0.1:{0}/ClientUpgrade (editions {1})", port, Path.GetFullPath(editions));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>An error the client is to receive as a failed reply.</summary>
    public class CenterError : Exception
    {
        public CenterError(string message) : base(message) { }
    }

    public class Center
    {
        private const string Ok = "0";
        private const string Failed = "1";
        private const int BlockSize = 256 * 1024;
        private const int PageSize = 10;

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly int m_Port;
        private readonly CenterStore m_Store;
        private readonly Dictionary<string, string> m_Accounts;
        private readonly long m_Quota;
        private readonly UpgradeServer m_Upgrade;

        public Center(int port, CenterStore store, Dictionary<string, string> accounts, long quota, string editions)
        {
            m_Port = port;
            m_Store = store;
            m_Accounts = accounts;
            m_Quota = quota;
            m_Upgrade = editions == null ? null : new UpgradeServer(editions, BaseUrl);
            m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(() =>
            {
                while (m_Listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = m_Listener.GetContext(); } catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true }.Start();
        }

        private string BaseUrl { get { return "http://127.0.0.1:" + m_Port; } }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string last = path.Substring(path.LastIndexOf('/') + 1);
            try
            {
                if (path.StartsWith("/ClientUpgrade"))
                {
                    if (m_Upgrade != null)
                        m_Upgrade.Serve(context, path);
                    else
                        NotFound(context.Response);
                    return;
                }
                if (context.Request.HttpMethod == "GET" && path.StartsWith("/file/"))
                {
                    ServeFile(context, last);
                    return;
                }
                byte[] body = ReadAll(context.Request.InputStream);
                string reply;
                if (last == "block")
                    reply = ReceiveBlock(context.Request, body);
                else if (last == "custom")
                    reply = Custom(Encoding.UTF8.GetString(body));
                else if (last == "send" || last == "receive" || last == "count" || last == "delete")
                    reply = ReportCall(last, Encoding.UTF8.GetString(body));
                else
                {
                    NotFound(context.Response);
                    return;
                }
                Write(context.Response, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(reply));
            }
            catch (Exception ex) when (ex is IOException || ex is HttpListenerException)
            {
                // the client went away (a download's length probe closes after the headers)
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, path, ex);
                try { Write(context.Response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message)); } catch { }
            }
        }

        internal static byte[] ReadAll(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        internal static void NotFound(HttpListenerResponse response)
        {
            response.StatusCode = 404;
            response.Close();
        }

        internal static void Write(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        internal static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }

        private static string Md5(string text)
        {
            return Md5(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static string Text(XElement parent, string name)
        {
            XElement e = parent == null ? null : parent.Element(name);
            return e == null ? string.Empty : e.Value;
        }

        #region envelope and ticket

        /// <summary>Reads protocol/params, checks the send ticket and returns the account name and the messages.</summary>
        private string CheckEnvelope(string xml, out List<XElement> messages)
        {
            XElement param = XDocument.Parse(xml).Root.Element("params");
            XElement head = param.Element("head");
            string ticket = Text(head, "sendTicket");
            int p = ticket.IndexOf(':');
            string account = p < 0 ? string.Empty : ticket.Substring(0, p);
            string password;
            if (!m_Accounts.TryGetValue(account, out password))
                throw new CenterError("send ticket refused: unknown account");
            DateTime sendTime;
            if (!DateTime.TryParse(Text(head, "sendTime"), out sendTime))
                throw new CenterError("send ticket refused: no send time");
            string check = Md5(Md5(password) + Text(head, "appKey") + Text(head, "requestType") + sendTime.ToString("yyyyMMddHHmmss")).ToUpper();
            if (ticket.Substring(p + 1) != check)
                throw new CenterError("send ticket refused");
            messages = param.Element("Messages") == null ? new List<XElement>() : param.Element("Messages").Elements("message").ToList();
            return account;
        }

        #endregion

        #region report calls

        private static string CenterResponse(string code, string info, params object[] content)
        {
            var root = new XElement("CenterResponse",
                new XElement("RT_CODE", code), new XElement("RT_INFO", info), new XElement("RT_TIME", Now()));
            root.Add(content);
            return root.ToString();
        }

        private string ReportCall(string call, string xml)
        {
            List<XElement> messages;
            string account;
            try
            {
                account = CheckEnvelope(xml, out messages);
            }
            catch (CenterError ex)
            {
                return new XElement("Error", new XElement("RT_CODE", Failed), new XElement("RT_INFO", ex.Message)).ToString();
            }
            switch (call)
            {
                case "send":
                    foreach (XElement message in messages)
                        m_Store.SaveReport(account, ReadReport(message));
                    return CenterResponse(Ok, "OK", new XElement("DETAIL", messages.Count));
                case "receive":
                    {
                        var found = messages.SelectMany(m => m_Store.FindReports(m)).ToList();
                        return CenterResponse(Ok, "OK", found.Select(r => new XElement("CenterReceive",
                            new XElement("BUFFER", Convert.ToBase64String(Encoding.UTF8.GetBytes(ReportBuffer(r)))))).ToArray());
                    }
                case "count":
                    return CenterResponse(Ok, "OK", new XElement("TOTAL_COUNT", messages.Sum(m => m_Store.FindReports(m).Count)));
                default:
                    int deleted = messages.Sum(m => m_Store.DeleteReports(m));
                    return CenterResponse(Ok, "OK", new XElement("DETAIL", deleted));
            }
        }

        /// <summary>A sent message: its Base64 header document, and its body (text, or Base64 of compressed bytes).</summary>
        private static XElement ReadReport(XElement message)
        {
            XElement head = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Text(message, "outHeader")))).Root.Element("head");
            var report = new XElement("report");
            foreach (XElement field in head.Elements().Where(e => !e.HasElements))
                report.Add(new XElement(field.Name, field.Value));
            if (string.IsNullOrEmpty(Text(report, "messageId")))
                report.SetElementValue("messageId", Guid.NewGuid().ToString("N"));
            report.Add(new XElement("actionTypeOfBiz", Text(message, "actionType")));
            report.Add(new XElement("body", Text(message, "outBody")));
            report.Add(new XElement("receiveTime", Now()));
            return report;
        }

        /// <summary>The document a received report travels in: MESSAGE holds its header fields and its body.</summary>
        private static string ReportBuffer(XElement report)
        {
            Func<string, string> f = n => Text(report, n);
            return new XElement("REPORT", new XElement("MESSAGE",
                new XElement("MESSAGE_ID", f("messageId")),
                new XElement("MESSAGE_TYPE", f("messageType")),
                new XElement("MESSAGE_FORMAT", f("messageFormat")),
                new XElement("PRE_MESSAGE_ID", f("premessageId")),
                new XElement("SOURCE_ID", f("sourceId")),
                new XElement("SOURCE_APP", f("sourceApp")),
                new XElement("DESTINATION_ID", f("destinationId")),
                new XElement("DESTINATION_APP", f("destinationApp")),
                new XElement("PHYSICS_ID", f("physicsId")),
                new XElement("BIZ_CODE", f("bizCode")),
                new XElement("REPORT_TYPE", f("reportType")),
                new XElement("MODULE_ID", f("moduleId")),
                new XElement("ACTION_TYPE", f("actionType")),
                new XElement("BIZ_FIELD1", f("bizField1")),
                new XElement("BIZ_FIELD2", f("bizField2")),
                new XElement("BIZ_FIELD3", f("bizField3")),
                new XElement("BODY", f("body")))).ToString();
        }

        #endregion

        #region file and storage calls

        private static string TransferResponse(string code, string desc, params object[] content)
        {
            var response = new XElement("Response",
                new XElement("ResultCode", code), new XElement("ResultDesc", desc),
                new XElement("ResponseDate", Now()), new XElement("Detail", string.Empty));
            response.Add(content);
            return new XElement("TransferMessage", response).ToString();
        }

        private string Custom(string xml)
        {
            List<XElement> messages;
            string account;
            try
            {
                account = CheckEnvelope(xml, out messages);
            }
            catch (CenterError ex)
            {
                return new XElement("NetMessage", new XElement("Response", new XElement("ResultDesc", ex.Message))).ToString();
            }
            XElement message = messages.FirstOrDefault();
            string action = Text(message, "actionType");
            try
            {
                XElement biz = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Text(message, "actionExtend")))).Root.Element("Biz");
                switch (action)
                {
                    case "FileUpload": return FileUpload(account, biz);
                    case "FileUploadAffirm": return FileUploadAffirm(account, biz);
                    case "StorageQuery": return StorageQuery(account, biz);
                    case "StorageDownload": return StorageDownload(account, biz);
                    case "StorageDelete": return StorageDelete(account, biz);
                    case "StorageSpace": return StorageSpace(account);
                    default: throw new CenterError("action not served: " + action);
                }
            }
            catch (CenterError ex)
            {
                return TransferResponse(Failed, ex.Message);
            }
        }

        private long Surplus(string account)
        {
            return Math.Max(0, m_Quota - m_Store.UsedSpace(account));
        }

        private string StorageSpace(string account)
        {
            return TransferResponse(Ok, "OK", new XElement("Total", m_Quota), new XElement("Surplus", Surplus(account)));
        }

        private string FileUpload(string account, XElement biz)
        {
            var files = biz.Element("FileItems").Elements("FileInfo").ToList();
            long size = files.Sum(f => long.Parse(Text(f, "FileSize")));
            if (size > Surplus(account))
                throw new CenterError("storage space exhausted");
            string batchId = Guid.NewGuid().ToString("N");
            var batch = new XElement("batch", new XElement("BatchId", batchId), new XElement("Account", account));
            foreach (XElement field in biz.Elements().Where(e => !e.HasElements))
                batch.Add(new XElement(field.Name, field.Value));
            var reply = new List<object>
            {
                new XElement("BatchInfo", new XElement("BatchId", batchId)),
                new XElement("Url", BaseUrl + "/block"),
                new XElement("State", 1),
                new XElement("TransferMode", 1),
                new XElement("DownloadCode", string.Empty)
            };
            foreach (XElement file in files)
            {
                string fileId = Guid.NewGuid().ToString("N");
                long length = long.Parse(Text(file, "FileSize"));
                var stored = new XElement(file);
                stored.Add(new XElement("FileId", fileId));
                batch.Add(stored);
                var info = new XElement("FileInfo", new XElement("FileBizId", Text(file, "FileBizId")), new XElement("FileId", fileId), new XElement("State", 0));
                int order = 0;
                for (long start = 0; start < length; start += BlockSize, order++)
                {
                    info.Add(new XElement("Block", new XElement("BlockId", order), new XElement("StartIndex", start),
                        new XElement("EndIndex", Math.Min(start + BlockSize, length) - 1)));
                }
                reply.Add(info);
            }
            m_Store.SavePendingBatch(batch);
            return TransferResponse(Ok, "OK", reply.ToArray());
        }

        private string ReceiveBlock(HttpListenerRequest request, byte[] body)
        {
            try
            {
                if (request.Headers["filetransferoperation"] != "upload")
                    throw new CenterError("not a block upload");
                string md5 = request.Headers["filetransferoperation.file.block.md5"];
                if (!string.Equals(md5, Md5(body), StringComparison.OrdinalIgnoreCase))
                    throw new CenterError("block MD5 does not match");
                m_Store.SaveBlock(request.Headers["filetransferoperation.batchId"], request.Headers["filetransferoperation.file.Id"],
                    int.Parse(request.Headers["filetransferoperation.file.block.order"]), body);
                return TransferResponse(Ok, "OK");
            }
            catch (CenterError ex)
            {
                return TransferResponse(Failed, ex.Message);
            }
        }

        private string FileUploadAffirm(string account, XElement biz)
        {
            string batchId = Text(biz, "BatchId");
            XElement batch = m_Store.CompleteBatch(account, batchId);
            return TransferResponse(Ok, "OK", new XElement("DownloadCode", Text(batch, "BatchId")));
        }

        private string StorageQuery(string account, XElement biz)
        {
            IEnumerable<XElement> found = m_Store.StoredBatches(account);
            foreach (string field in new[] { "SourceApp", "SourceId", "PhysicsId", "BizCode", "BizField1", "BizField3" })
            {
                string value = Text(biz, field);
                if (value.Length > 0) found = found.Where(b => Text(b, field) == value);
            }
            // BizField2 "1" asks for the list without automatic backups, which carry "2".
            if (Text(biz, "BizField2") == "1") found = found.Where(b => Text(b, "BizField2") != "2");
            string startDate = Text(biz, "StartDate"), endDate = Text(biz, "EndDate");
            if (startDate.Length > 0) found = found.Where(b => string.CompareOrdinal(Day(b), startDate) >= 0);
            if (endDate.Length > 0) found = found.Where(b => string.CompareOrdinal(Day(b), endDate) <= 0);
            var list = found.OrderByDescending(b => Text(b, "CreateDate")).ToList();
            int pageNo = int.Parse(Text(biz, "PageNo").Length > 0 ? Text(biz, "PageNo") : "0");
            int pageCount = (list.Count + PageSize - 1) / PageSize;
            var reply = new List<object> { new XElement("PageNo", pageNo), new XElement("PageCount", pageCount) };
            foreach (XElement b in list.Skip(pageNo * PageSize).Take(PageSize))
            {
                reply.Add(new XElement("StorageInfo",
                    new XElement("MessageId", Text(b, "MessageId")),
                    new XElement("PhysicsId", Text(b, "PhysicsId")),
                    new XElement("BizCode", Text(b, "BizCode")),
                    new XElement("SourceId", Text(b, "SourceId")),
                    new XElement("SourceApp", Text(b, "SourceApp")),
                    new XElement("SourceName", Text(b, "Account")),
                    new XElement("BizField1", Text(b, "BizField1")),
                    new XElement("BizField2", Text(b, "BizField2")),
                    new XElement("BizField3", Text(b, "BizField3")),
                    new XElement("CreateDate", Text(b, "CreateDate"))));
            }
            return TransferResponse(Ok, "OK", reply.ToArray());
        }

        private static string Day(XElement batch)
        {
            return DateTime.Parse(Text(batch, "CreateDate")).ToString("yyyyMMdd");
        }

        private XElement FindStored(string account, XElement biz)
        {
            string physicsId = Text(biz, "PhysicsId"), sourceApp = Text(biz, "SourceApp");
            XElement batch = m_Store.StoredBatches(account).FirstOrDefault(b => Text(b, "PhysicsId") == physicsId
                && (sourceApp.Length == 0 || Text(b, "SourceApp") == sourceApp));
            if (batch == null)
                throw new CenterError("no stored file " + physicsId);
            return batch;
        }

        private string StorageDownload(string account, XElement biz)
        {
            XElement batch = FindStored(account, biz);
            var info = new XElement("BatchInfo",
                new XElement("ActionType", Text(batch, "ActionType")),
                new XElement("MessageId", Text(batch, "MessageId")),
                new XElement("SourceApp", Text(batch, "SourceApp")),
                new XElement("SourceId", Text(batch, "SourceId")),
                new XElement("DestinationApp", Text(batch, "DestinationApp")),
                new XElement("DestinationId", Text(batch, "DestinationId")),
                new XElement("BatchInfo", new XElement("BatchId", Text(batch, "BatchId"))),
                new XElement("PhysicsId", Text(batch, "PhysicsId")),
                new XElement("BizCode", Text(batch, "BizCode")),
                new XElement("ModuleId", Text(batch, "ModuleId")),
                new XElement("BizField1", Text(batch, "BizField1")),
                new XElement("BizField2", Text(batch, "BizField2")),
                new XElement("BizField3", Text(batch, "BizField3")),
                new XElement("Url", BaseUrl + "/file"),
                new XElement("TransferMode", 1));
            foreach (XElement file in batch.Elements("FileInfo"))
            {
                info.Add(new XElement("FileInfo",
                    new XElement("FileId", Text(file, "FileId")),
                    new XElement("FileBizId", Text(file, "FileBizId")),
                    new XElement("FileName", Text(file, "FileName")),
                    new XElement("FileMd5", Text(file, "FileMd5")),
                    new XElement("FileSize", Text(file, "FileSize")),
                    new XElement("FileType", Text(file, "FileType")),
                    new XElement("IsCompressTranfer", Text(file, "IsCompressTranfer") == "true" ? "1" : "0"),
                    new XElement("ReportType", Text(file, "ReportType")),
                    new XElement("FileParam", Text(file, "Attributes"))));
            }
            return TransferResponse(Ok, "OK", info);
        }

        private string StorageDelete(string account, XElement biz)
        {
            XElement batch = FindStored(account, biz);
            m_Store.DeleteStored(Text(batch, "PhysicsId"));
            return TransferResponse(Ok, "OK");
        }

        private void ServeFile(HttpListenerContext context, string fileId)
        {
            string path = m_Store.StoredFilePath(fileId);
            if (path == null)
                NotFound(context.Response);
            else
                ServeBytes(context, File.ReadAllBytes(path));
        }

        /// <summary>Sends the bytes, or the part of them a Range header asks for.</summary>
        internal static void ServeBytes(HttpListenerContext context, byte[] data)
        {
            HttpListenerResponse response = context.Response;
            long start = 0, end = data.Length - 1;
            string range = context.Request.Headers["Range"];
            response.AddHeader("Accept-Ranges", "bytes");
            if (range != null && range.StartsWith("bytes=") && data.Length > 0)
            {
                string[] parts = range.Substring(6).Split('-');
                start = long.Parse(parts[0]);
                if (parts[1].Length > 0) end = Math.Min(end, long.Parse(parts[1]));
                if (start > end)
                {
                    response.StatusCode = 416;
                    response.AddHeader("Content-Range", "bytes */" + data.Length);
                    response.Close();
                    return;
                }
                response.StatusCode = 206;
                response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, end, data.Length));
            }
            else
            {
                response.StatusCode = 200;
            }
            response.ContentType = "application/octet-stream";
            int count = (int)(end - start + 1);
            response.ContentLength64 = count;
            response.OutputStream.Write(data, (int)start, count);
            response.Close();
        }

        #endregion
    }
}
