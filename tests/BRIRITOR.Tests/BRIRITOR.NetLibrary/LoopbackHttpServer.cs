/*
 * Serves HTTP/1.1 on a loopback port the system picks, one request per connection. A background
 * thread accepts sockets and hands each to a pool thread. That thread parses the request into a
 * LoopbackRequest, records it in Requests and calls the test's handler with the open stream. The
 * handler writes the reply with Reply, or with ReplyFileHead followed by the file's bytes. The
 * stream and socket close when the handler returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BRIRITOR.Tests.P004
{
    /// <summary>A request as the test server read it.</summary>
    public class LoopbackRequest
    {
        public string Method;
        public string Path;
        /// <summary>
        /// Case-insensitive, so a lookup for Content-Length or Range matches however the client
        /// spells the name.
        /// </summary>
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Stays empty when the request carries no Content-Length.
        /// </summary>
        public byte[] Body = new byte[0];
        /// <summary>Start and end of a "Range: bytes=a-b" header (end -1 when open); null without one.</summary>
        public long[] Range;
    }

    /// <summary>
    /// A small HTTP/1.1 server on 127.0.0.1 for the tests: one connection a request, "Connection: close".
    /// The handler writes the whole reply to the socket stream (see Reply, ReplyFile).
    /// </summary>
    public sealed class LoopbackHttpServer : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly Action<LoopbackRequest, NetworkStream, Socket> m_Handler;
        private volatile bool m_Stopped;
        public readonly List<LoopbackRequest> Requests = new List<LoopbackRequest>();

        public LoopbackHttpServer(Action<LoopbackRequest, NetworkStream, Socket> handler)
        {
            m_Handler = handler;
            m_Listener = new TcpListener(IPAddress.Loopback, 0);
            m_Listener.Start();
            var thread = new Thread(AcceptLoop) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Reads the port the system assigned when the listener bound port 0.
        /// </summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        private void AcceptLoop()
        {
            while (!m_Stopped)
            {
                Socket socket;
                // Once Dispose stops the listener, the blocking accept throws and the loop ends.
                try { socket = m_Listener.AcceptSocket(); } catch { return; }
                // Each connection runs on a pool thread, so a slow handler does not hold up
                // further accepts.
                ThreadPool.QueueUserWorkItem(_ => Serve(socket));
            }
        }

        /// <summary>
        /// Reads byte by byte straight from the stream, dropping CR and stopping at LF, so no body
        /// bytes are read ahead; an empty result, also given at end of stream, ends the header
        /// loop.
        /// </summary>
        private static string ReadLine(Stream s)
        {
            var b = new List<byte>();
            int c;
            while ((c = s.ReadByte()) >= 0 && c != '\n') { if (c != '\r') b.Add((byte)c); }
            return Encoding.ASCII.GetString(b.ToArray());
        }

        private void Serve(Socket socket)
        {
            try
            {
                using (var stream = new NetworkStream(socket, true))
                {
                    var req = new LoopbackRequest();
                    // For "POST /center/send HTTP/1.1", Method is POST and Path is /center/send; a
                    // line with no space leaves Path as "/".
                    string[] first = ReadLine(stream).Split(' ');
                    req.Method = first[0];
                    req.Path = first.Length > 1 ? first[1] : "/";
                    string line;
                    while ((line = ReadLine(stream)).Length > 0)
                    {
                        int p = line.IndexOf(':');
                        // Lines without a colon, or starting with one, are skipped; a repeated
                        // header keeps its last value.
                        if (p > 0) req.Headers[line.Substring(0, p).Trim()] = line.Substring(p + 1).Trim();
                    }
                    string value;
                    if (req.Headers.TryGetValue("Content-Length", out value))
                    {
                        req.Body = new byte[int.Parse(value)];
                        int read = 0;
                        while (read < req.Body.Length)
                        {
                            int n = stream.Read(req.Body, read, req.Body.Length - read);
                            // A connection closed early leaves the rest of the body as zero bytes.
                            if (n <= 0) break;
                            read += n;
                        }
                    }
                    if (req.Headers.TryGetValue("Range", out value) && value.StartsWith("bytes="))
                    {
                        string[] parts = value.Substring(6).Split('-');
                        // "bytes=100-199" gives [100, 199] and "bytes=100-" gives [100, -1].
                        req.Range = new[] { long.Parse(parts[0]), parts[1].Length == 0 ? -1 : long.Parse(parts[1]) };
                    }
                    // Serve runs on several pool threads at once, so additions are locked.
                    lock (Requests) Requests.Add(req);
                    m_Handler(req, stream, socket);
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>Writes a whole reply.</summary>
        public static void Reply(Stream stream, int status, string contentType, byte[] body)
        {
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                status, status == 200 ? "OK" : "Error", contentType, body.Length);
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        /// <summary>Writes the headers of a file reply (206 with Content-Range for a range request) and returns the byte span to send.</summary>
        public static long[] ReplyFileHead(Stream stream, LoopbackRequest req, long length)
        {
            long start = 0, end = length - 1;
            string head;
            if (req.Range != null)
            {
                start = req.Range[0];
                // The end is clipped to the last byte: for a 10-byte file, bytes=2-20 or bytes=2-
                // gives 2-9/10 with Content-Length 8.
                if (req.Range[1] >= 0 && req.Range[1] < end) end = req.Range[1];
                head = string.Format("HTTP/1.1 206 Partial Content\r\nContent-Type: application/octet-stream\r\nAccept-Ranges: bytes\r\nContent-Range: bytes {0}-{1}/{2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                    start, end, length, end - start + 1);
            }
            else
            {
                head = string.Format("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nAccept-Ranges: bytes\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", length);
            }
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            return new[] { start, end };
        }

        public void Dispose()
        {
            // Connections already handed to pool threads keep being served.
            m_Stopped = true;
            m_Listener.Stop();
        }
    }
}
