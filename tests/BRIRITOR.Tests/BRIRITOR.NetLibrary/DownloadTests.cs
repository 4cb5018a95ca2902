/*
 * Runs the HTTP downloader against a loopback HTTP server whose handler decides, request by
 * request, what to send. The tests cover resuming and restarting after a dropped connection,
 * downloading through a custom proxy, and finishing a cancelled multi-block download with a second
 * downloader. A Range with a non-negative end marks a block request, and one with a negative end
 * marks the probe. Handlers write the inclusive span that ReplyFileHead returns. Each test
 * compares the finished file byte for byte with the generated data, and some also check that only
 * the target is left in the directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRIRITOR.NetLibrary.Download;
using BRIRITOR.NetLibrary.Download.Model;
using Xunit;

namespace BRIRITOR.Tests.P004
{
    public class DownloadTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary directory, and Dispose deletes it recursively.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));

        public DownloadTests() { Directory.CreateDirectory(m_Dir); }

        public void Dispose() { if (Directory.Exists(m_Dir)) Directory.Delete(m_Dir, true); }

        private static byte[] Data(int length)
        {
            var data = new byte[length];
            // Seeding Random with the length makes the content repeatable for a given size.
            new Random(length).NextBytes(data);
            return data;
        }

        [Fact]
        public void FileDownload_ConnectionLostMidway_ResumesFromWhatItHas()
        {
            byte[] data = Data(200000);
            // cut goes from 0 to 1 once through Interlocked.Exchange, so only the first block
            // request is cut even if blocks arrive at the same time.
            int cut = 0;
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
            {
                // ReplyFileHead writes the head for the requested range and returns the first and
                // last byte offsets to send, both inclusive, hence the +1 in the count.
                long[] span = LoopbackHttpServer.ReplyFileHead(stream, req, data.Length);
                // A Range with a non-negative end is a block request. The probe carries a negative
                // end and is served normally below.
                bool isBlock = req.Range != null && req.Range[1] >= 0;
                if (isBlock && Interlocked.Exchange(ref cut, 1) == 0)
                {
                    // the first block request loses its connection after 80000 bytes
                    stream.Write(data, 0, 80000);
                    // The flush and short sleep let the 80000 bytes reach the client before the
                    // close. Linger with a timeout of 0 makes Close reset the connection rather
                    // than end it gracefully, so the client sees a broken transfer instead of a
                    // short body.
                    stream.Flush();
                    Thread.Sleep(100);
                    socket.LingerState = new LingerOption(true, 0);
                    socket.Close();
                    return;
                }
                stream.Write(data, (int)span[0], (int)(span[1] - span[0] + 1));
            }))
            {
                string target = Path.Combine(m_Dir, "a.bin");
                IDownloader downloader = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);

                downloader.FileDownload(server.BaseUrl + "/files/a.bin", target);

                Assert.True(data.SequenceEqual(File.ReadAllBytes(target)));
                // IsBreakpoint is expected true here, where the server answers ranges, and false
                // in the next test, where it ignores them.
                Assert.True(downloader.IsBreakpoint());
                // Block request starts, in arrival order. The first must be 0, and the last, the
                // retry, must start at 40000 or later, showing it did not begin again at 0.
                var blockStarts = server.Requests.Where(r => r.Range != null && r.Range[1] >= 0).Select(r => r.Range[0]).ToList();
                Assert.Equal(0, blockStarts.First());
                Assert.True(blockStarts.Last() >= 40000, "resumed at " + blockStarts.Last());
                // Only the target remains in the directory, with no part or temporary files beside
                // it.
                Assert.Single(Directory.GetFileSystemEntries(m_Dir));
            }
        }

        [Fact]
        public void FileDownload_ServerWithoutRanges_ConnectionLostMidway_StartsTheFileOver()
        {
            byte[] data = Data(200000);
            int cut = 0;
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
            {
                // the server ignores Range and always sends the whole file with 200
                LoopbackHttpServer.ReplyFileHead(stream, new LoopbackRequest(), data.Length);
                // Here the probe is spared and the first other request is cut. After that, every
                // reply sends the whole file from offset 0.
                bool isProbe = req.Range != null && req.Range[1] < 0;
                if (!isProbe && Interlocked.Exchange(ref cut, 1) == 0)
                {
                    stream.Write(data, 0, 80000);
                    stream.Flush();
                    Thread.Sleep(100);
                    socket.LingerState = new LingerOption(true, 0);
                    socket.Close();
                    return;
                }
                stream.Write(data, 0, data.Length);
            }))
            {
                string target = Path.Combine(m_Dir, "c.bin");
                IDownloader downloader = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);

                downloader.FileDownload(server.BaseUrl + "/files/c.bin", target);

                Assert.True(data.SequenceEqual(File.ReadAllBytes(target)));
                // Without range support the download is not resumable, and the file must have been
                // fetched again in full.
                Assert.False(downloader.IsBreakpoint());
            }
        }

        [Fact]
        public void FileDownload_HostReachableOnlyThroughTheProxy_DownloadsThroughTheProxy()
        {
            byte[] data = Data(50000);
            // Names under .invalid never resolve, so the download can only succeed through the
            // proxy.
            const string url = "http://no-such-host.invalid/files/d.bin";
            using (var proxy = new LoopbackHttpServer((req, stream, socket) =>
            {
                // the test server is the proxy: a proxied request carries the absolute URL in its request line
                if (req.Path != url) { LoopbackHttpServer.Reply(stream, 502, "text/plain", new byte[0]); return; }
                // Only a request line holding exactly the absolute URL gets the file. Anything
                // else was answered with 502 above.
                long[] span = LoopbackHttpServer.ReplyFileHead(stream, req, data.Length);
                stream.Write(data, (int)span[0], (int)(span[1] - span[0] + 1));
            }))
            {
                string target = Path.Combine(m_Dir, "d.bin");
                IDownloader downloader = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                var port = new Uri(proxy.BaseUrl).Port;
                // CustomProxy points the downloader at the loopback server's own port, making that
                // server act as the proxy.
                downloader.Proxy = new BRIRITOR.NetLibrary.MNetProxy { ProxyType = BRIRITOR.NetLibrary.ProxyTypes.CustomProxy, HostName = "127.0.0.1", HostPort = port };

                downloader.FileDownload(url, target);

                Assert.True(data.SequenceEqual(File.ReadAllBytes(target)));
                // Ranges still work through the proxy, so the download counts as resumable.
                Assert.True(downloader.IsBreakpoint());
            }
        }

        [Fact]
        public void FileDownloadAsync_CancelledThenStartedAgain_FetchesOnlyTheMissingPartsOfEachBlock()
        {
            // 3 MB plus 17 bytes, over the 1 MB size at which the file is cut into blocks.
            byte[] data = Data(3 * 1024 * 1024 + 17);
            const int blocks = 5; // a file of 1 MB or more is cut into CommConfig.MaxThreadCount blocks
            bool firstRound = true;
            // Released once by each first-round block handler as it ends, so the test can wait for
            // all five connections to close.
            var closed = new SemaphoreSlim(0);
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
            {
                long[] span = LoopbackHttpServer.ReplyFileHead(stream, req, data.Length);
                bool isBlock = req.Range != null && req.Range[1] >= 0;
                // Non-block requests and every request of the second round get their full span.
                // Volatile lets handler threads see the flag the test thread flips.
                if (!isBlock || !Volatile.Read(ref firstRound))
                {
                    stream.Write(data, (int)span[0], (int)(span[1] - span[0] + 1));
                    return;
                }
                try
                {
                    // the cancel comes after about 4 KB of a block: send more than that, then wait (20 s at most) until the downloader drops the connection
                    stream.Write(data, (int)span[0], 64 * 1024);
                    // Receive blocks until the client drops the connection or 20 s pass, returning
                    // or throwing. The finally releases the semaphore in every case.
                    socket.ReceiveTimeout = 20000;
                    socket.Receive(new byte[1]);
                }
                finally { closed.Release(); }
            }))
            {
                string url = server.BaseUrl + "/files/b.bin";
                string target = Path.Combine(m_Dir, "b.bin");
                IDownloader downloader = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                MFileInfo cancelled = null;
                var reported = new AutoResetEvent(false);
                // The first progress report cancels the download, so every block stops early.
                downloader.OnDownloadProgressChanged += f => downloader.CancelDownload();
                downloader.AfterDownloadCompleted += f => { cancelled = f; reported.Set(); };

                downloader.FileDownloadAsync(url, target);
                // Waits for each of the five block handlers to finish before checking the state.
                for (int i = 0; i < blocks; i++) Assert.True(closed.Wait(20000));
                // a block whose reply came after another had suspended sets the file back to Process, and reports again when it suspends
                while (cancelled == null || cancelled.State != DownloadState.Suspend) Assert.True(reported.WaitOne(20000));
                // The suspended download has not produced the target file.
                Assert.False(File.Exists(target));
                int seen = server.Requests.Count;
                // Maps each block's end offset to its first-round start. The ends identify the
                // same block in both rounds.
                var starts = server.Requests.Where(r => r.Range != null && r.Range[1] >= 0).ToDictionary(r => r.Range[1], r => r.Range[0]);

                // From here on the handler serves every request in full.
                Volatile.Write(ref firstRound, false);
                var completed = new ManualResetEvent(false);
                MFileInfo last = null;
                // A new downloader holds none of the first one's state in memory, so any
                // resumption has to come from the part files on disk.
                IDownloader again = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                again.AfterDownloadCompleted += f => { last = f; completed.Set(); };
                again.FileDownloadAsync(url, target);
                Assert.True(completed.WaitOne(20000));
                Assert.Equal(DownloadState.Complete, last.State);
                Assert.True(data.SequenceEqual(File.ReadAllBytes(target)));
                // each block asks only for what its part file lacks: from past its start to its end
                var resumed = server.Requests.Skip(seen).Where(r => r.Range != null && r.Range[1] >= 0).ToList();
                Assert.Equal(blocks, resumed.Count);
                // Each resumed start must lie after that block's first-round start and no later
                // than its end. For example, a block that began at 0 must now begin at 1 or later.
                Assert.All(resumed, r => Assert.InRange(r.Range[0], starts[r.Range[1]] + 1, r.Range[1]));
                // The part files are gone once the download completes.
                Assert.Single(Directory.GetFileSystemEntries(m_Dir));
            }
        }
    }
}
