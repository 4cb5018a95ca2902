/*
 * Exercises the storage messager against the shared center server fixture. It uploads a generated
 * file, lists it, downloads it and compares MD5, deletes it, queries the remaining space, and
 * checks that server error replies surface as CenterException. Each test instance makes its own
 * temporary directory, which holds both the files to upload and, through DownloadBaseDir, the
 * downloaded copies. Dispose removes that directory with everything in it. The last test reaches
 * the download worker by reflection, to check that a Start signal arriving during an empty queue
 * read still leads to another read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BRIRITOR.Common.Security;
using BRIRITOR.NetLibrary;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using Xunit;

namespace BRIRITOR.Tests.P006
{
    [Collection("center")]
    public class StorageMessagerTests : IDisposable
    {
        private readonly CenterServerFixture m_Center;
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives each test a directory of
        /// its own.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "p006-" + Guid.NewGuid().ToString("N"));

        public StorageMessagerTests(CenterServerFixture center)
        {
            m_Center = center;
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose() { if (Directory.Exists(m_Dir)) Directory.Delete(m_Dir, true); }

        private StorageMessager Messager(string account, string password)
        {
            return new StorageMessager
            {
                BaseUrl = m_Center.BaseUrl,
                CommAuth = m_Center.Auth(account, password),
                DownloadBaseDir = m_Dir + "/"
            };
        }

        private string Upload(StorageMessager messager, string physicsId, int size, out MBatchInfo batch)
        {
            // The file is named after the physics id, so "b1" writes b1.db. Seeding Random with
            // the size makes the content the same on every run for a given size.
            string file = Path.Combine(m_Dir, physicsId + ".db");
            var data = new byte[size];
            new Random(size).NextBytes(data);
            File.WriteAllBytes(file, data);
            // BizField1 starts with the size and is otherwise passed as it stands; the listing
            // test expects it back unchanged.
            batch = new MBatchInfo { PhysicsId = physicsId, BizCode = physicsId + ".db", SourceId = "acc1", SourceApp = "DM", BizField1 = size + "^0^A:Sales", BizField2 = "1" };
            batch.AddNormalFile(file, "");
            // The batch is handed back through out so callers can read the file size recorded on
            // its first item. The first test only requires the returned code to be non-empty.
            return messager.StorageFileUpload(batch);
        }

        [Fact]
        public void UploadedFile_IsListedDownloadedWithItsMd5AndDeleted()
        {
            StorageMessager messager = Messager("tester", "secret");
            string original = Path.Combine(m_Dir, "b1.db");
            MBatchInfo batch;
            string code = Upload(messager, "b1", 600000, out batch);
            Assert.False(string.IsNullOrEmpty(code));
            // The MD5 is taken from the file on disk before the download, which later lands in the
            // same directory under another name.
            string md5 = Irreversible.GetMd5(File.ReadAllBytes(original));

            // The listing selects by source account and app from page 0. With a single upload the
            // test expects one page.
            var query = new MStorageQueryParam { QueryType = StorageQueryTypes.AppSign, SourceId = "acc1", SourceApp = "DM", PageNo = 0 };
            MStorageCollection list = messager.StorageFileQuery(query);
            // The predicate tolerates other stored items for acc1/DM but requires exactly one with
            // PhysicsId b1.
            MStorageInfo item = list.Items.Single(i => i.PhysicsId == "b1");
            Assert.Equal("b1.db", item.BizCode);
            Assert.Equal("600000^0^A:Sales", item.BizField1);
            Assert.Equal(1, list.PageCount);

            var download = new MStorageDownloadParam { QueryType = StorageQueryTypes.AppSign, SourceId = "acc1", SourceApp = "DM", PhysicsId = "b1" };
            MBatchResult result = messager.StorageFileDownload(download);
            // The second argument puts the exception description into the test output if the
            // download failed.
            Assert.False(result.IsExcetion, result.ExecptionDesc);
            string downloaded = result.Detail.Items.Single().FilePath;
            Assert.NotEqual(original, downloaded);
            Assert.Equal(md5, Irreversible.GetMd5(File.ReadAllBytes(downloaded)));

            // The same parameters that fetched the file identify it for deletion.
            messager.StorageFileDelete(download);
            Assert.DoesNotContain(messager.StorageFileQuery(query).Items, i => i.PhysicsId == "b1");
        }

        [Fact]
        public void StorageSpaceQuery_IsTheQuotaLessWhatIsStored()
        {
            // This test uses a different account from the others, and the expected surplus below
            // accounts for this one upload only.
            StorageMessager messager = Messager("spacer", "other");
            MBatchInfo batch;
            Upload(messager, "s1", 30000, out batch);

            MStorageSpace space = messager.StorageSpaceQuery();

            Assert.Equal("0", space.ResultCode);
            Assert.Equal(CenterServerFixture.Quota, space.Total);
            // The size subtracted is the FileSize string recorded on the batch's first item, not
            // the 30000 passed in. With a quota Q, Surplus must equal Q minus that size.
            Assert.Equal(CenterServerFixture.Quota - long.Parse(batch.Items[0].FileSize), space.Surplus);
        }

        [Fact]
        public void ErrorReplies_AreRaisedAsCenterExceptions()
        {
            // A wrong password with an empty query must come back as a BizDeal CenterException
            // carrying the server's text.
            var refused = Assert.Throws<CenterException>(() => Messager("tester", "wrong").StorageFileQuery(new MStorageQueryParam()));
            Assert.Equal(ExceptionTypes.BizDeal, refused.ExceptionType);
            Assert.Contains("ticket refused", refused.Message);

            // Deleting an id that was never stored also surfaces as BizDeal, not as a silent
            // success.
            var missing = Assert.Throws<CenterException>(() => Messager("tester", "secret").StorageFileDelete(new MStorageDownloadParam { SourceApp = "DM", PhysicsId = "none" }));
            Assert.Equal(ExceptionTypes.BizDeal, missing.ExceptionType);
            Assert.Contains("no stored file none", missing.Message);
        }

        /// <summary>
        /// A download worker reads an empty queue, and Start signals before the worker waits (here
        /// from inside that read): the worker still reads the queue again.
        /// </summary>
        [Fact]
        public void DownloadWorker_ReadsAgainWhenStartCameAfterAnEmptyRead()
        {
            Assembly center = typeof(StorageMessager).Assembly;
            // The worker type is found by name in the library's assembly. Passing true lets
            // Activator use a non-public parameterless constructor.
            Type type = center.GetType("BRIRITOR.NetLibrary.Center2.FileTransfer.Download.BDownloadThread");
            object worker = Activator.CreateInstance(type, true);
            int reads = 0;
            var readAgain = new ManualResetEvent(false);
            Func<MFileInfo> read = () =>
            {
                // Interlocked makes the first read, and only that one, call Start from inside the
                // read; every later read sets the event. Each read returns null, an empty queue.
                if (Interlocked.Increment(ref reads) == 1) type.GetMethod("Start").Invoke(worker, null);
                else readAgain.Set();
                return null;
            };
            // OnReadFile expects the library's ReadFileEventHandle delegate type, so the lambda's
            // target and method are rebound into that type.
            type.GetProperty("OnReadFile").SetValue(worker, Delegate.CreateDelegate(center.GetType("BRIRITOR.NetLibrary.Center2.ReadFileEventHandle"), read.Target, read.Method));

            // The test passes only if Init leads to a second read within 5 seconds.
            type.GetMethod("Init").Invoke(worker, null);

            Assert.True(readAgain.WaitOne(5000));
        }
    }
}
