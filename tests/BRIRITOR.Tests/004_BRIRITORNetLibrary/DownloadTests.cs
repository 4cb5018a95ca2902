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
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));

        public DownloadTests() { Directory.CreateDirectory(m_Dir); }

        public void Dispose() { if (Directory.Exists(m_Dir)) Directory.Delete(m_Dir, true); }

        private static byte[] Data(int length)
        {
            var data = new byte[length];
            new Random(length).NextBytes(data);
            return data;
        }

        [Fact]
        public void FileDownload_ConnectionLostMidway_ResumesFromWhatItHas()
        {
            byte[] data = Data(200000);
            int cut = 0;
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
            {
                long[] span = LoopbackHttpServer.ReplyFileHead(stream, req, data.Length);
                bool isBlock = req.Range != null && req.Range[1] >= 0;
                if (isBlock && Interlocked.Exchange(ref cut, 1) == 0)
                {
                    // the first block request loses its connection after 80000 bytes
                    stream.Write(data, 0, 80000);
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
                Assert.True(downloader.IsBreakpoint());
                var blockStarts = server.Requests.Where(r => r.Range != null && r.Range[1] >= 0).Select(r => r.Range[0]).ToList();
                Assert.Equal(0, blockStarts.First());
                Assert.True(blockStarts.Last() >= 40000, "resumed at " + blockStarts.Last());
                Assert.Single(Directory.GetFileSystemEntries(m_Dir));
            }
        }

        [Fact]
        public void FileDownloadAsync_CancelledThenStartedAgain_FetchesOnlyTheMissingPartsOfEachBlock()
        {
            byte[] data = Data(3 * 1024 * 1024 + 17);
            int round = 1, active = 0;
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
            {
                long[] span = LoopbackHttpServer.ReplyFileHead(stream, req, data.Length);
                bool isBlock = req.Range != null && req.Range[1] >= 0;
                if (!isBlock || round == 2)
                {
                    stream.Write(data, (int)span[0], (int)(span[1] - span[0] + 1));
                    return;
                }
                Interlocked.Increment(ref active);
                try
                {
                    for (long pos = span[0]; pos <= span[1]; pos += 8192)
                    {
                        stream.Write(data, (int)pos, (int)Math.Min(8192, span[1] - pos + 1));
                        Thread.Sleep(5);
                    }
                }
                finally { Interlocked.Decrement(ref active); }
            }))
            {
                string url = server.BaseUrl + "/files/b.bin";
                string target = Path.Combine(m_Dir, "b.bin");
                IDownloader downloader = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                var suspended = new ManualResetEvent(false);
                int events = 0;
                downloader.OnDownloadProgressChanged += f => downloader.CancelDownload();
                DownloadState firstState = DownloadState.None;
                downloader.AfterDownloadCompleted += f =>
                {
                    // blocks that start after the cancel each suspend and report again
                    if (Interlocked.Increment(ref events) == 1) firstState = f.State;
                    suspended.Set();
                };

                downloader.FileDownloadAsync(url, target);
                Assert.True(suspended.WaitOne(20000));
                Assert.Equal(DownloadState.Suspend, firstState);
                for (int i = 0, seen = -1; i < 100; i++)
                {
                    int now = server.Requests.Count + Volatile.Read(ref events) * 1000;
                    if (now == seen && Volatile.Read(ref active) == 0) break;
                    seen = now;
                    Thread.Sleep(300);
                }
                Assert.False(File.Exists(target));
                int firstRound = server.Requests.Count;

                round = 2;
                var completed = new ManualResetEvent(false);
                MFileInfo last = null;
                IDownloader again = DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                again.AfterDownloadCompleted += f => { last = f; completed.Set(); };
                again.FileDownloadAsync(url, target);
                Assert.True(completed.WaitOne(20000));
                Assert.Equal(DownloadState.Complete, last.State);
                Assert.True(data.SequenceEqual(File.ReadAllBytes(target)));
                var blocks = server.Requests.Skip(firstRound).Where(r => r.Range != null && r.Range[1] >= 0).ToList();
                Assert.True(blocks.Count > 1);
                long fetched = blocks.Sum(r => Math.Min(r.Range[1], data.Length - 1) - r.Range[0] + 1);
                Assert.True(fetched < data.Length, "fetched again " + fetched);
                Assert.Single(Directory.GetFileSystemEntries(m_Dir));
            }
        }
    }
}
