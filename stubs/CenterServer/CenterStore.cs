// REPLACEMENT CENTER SERVER (stand-in, see CenterServer.cs): what it holds, on disk under its data folder.
//   uploads/<BatchId>/batch.xml, uploads/<BatchId>/<FileId>.<order>   an upload in progress and its blocks
//   storage/<PhysicsId>/batch.xml, storage/<PhysicsId>/<FileId>        a stored batch and its files
//   reports/<MessageId>.xml                                            a sent report
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CenterServer
{
    public class CenterStore
    {
        private readonly object m_Lock = new object();
        private readonly string m_Uploads, m_Storage, m_Reports;

        public CenterStore(string dataDir)
        {
            m_Uploads = Path.Combine(dataDir, "uploads");
            m_Storage = Path.Combine(dataDir, "storage");
            m_Reports = Path.Combine(dataDir, "reports");
            Directory.CreateDirectory(m_Uploads);
            Directory.CreateDirectory(m_Storage);
            Directory.CreateDirectory(m_Reports);
        }

        private static string Text(XElement parent, string name)
        {
            XElement e = parent.Element(name);
            return e == null ? string.Empty : e.Value;
        }

        /// <summary>A name from the client used as a file or folder name: letters, digits, '-' and '_' only.</summary>
        private static string Safe(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Any(c => !char.IsLetterOrDigit(c) && c != '-' && c != '_'))
                throw new CenterError("invalid id: " + name);
            return name;
        }

        #region uploads

        public void SavePendingBatch(XElement batch)
        {
            lock (m_Lock)
            {
                string dir = Path.Combine(m_Uploads, Safe(Text(batch, "BatchId")));
                Directory.CreateDirectory(dir);
                batch.Save(Path.Combine(dir, "batch.xml"));
            }
        }

        public void SaveBlock(string batchId, string fileId, int order, byte[] data)
        {
            lock (m_Lock)
            {
                string dir = Path.Combine(m_Uploads, Safe(batchId));
                if (!File.Exists(Path.Combine(dir, "batch.xml")))
                    throw new CenterError("no upload batch " + batchId);
                XElement batch = XElement.Load(Path.Combine(dir, "batch.xml"));
                if (!batch.Elements("FileInfo").Any(f => Text(f, "FileId") == fileId))
                    throw new CenterError("no file " + fileId + " in batch " + batchId);
                File.WriteAllBytes(Path.Combine(dir, Safe(fileId) + "." + order), data);
            }
        }

        /// <summary>Joins the blocks of each file of an upload, checks size and MD5, and moves the batch to storage.</summary>
        public XElement CompleteBatch(string account, string batchId)
        {
            lock (m_Lock)
            {
                string dir = Path.Combine(m_Uploads, Safe(batchId));
                if (!File.Exists(Path.Combine(dir, "batch.xml")))
                    throw new CenterError("no upload batch " + batchId);
                XElement batch = XElement.Load(Path.Combine(dir, "batch.xml"));
                if (Text(batch, "Account") != account)
                    throw new CenterError("upload batch " + batchId + " belongs to another account");
                string physicsId = Safe(Text(batch, "PhysicsId"));
                var joined = new Dictionary<string, byte[]>();
                foreach (XElement file in batch.Elements("FileInfo"))
                {
                    string fileId = Text(file, "FileId");
                    var data = new MemoryStream();
                    for (int order = 0; File.Exists(Path.Combine(dir, fileId + "." + order)); order++)
                    {
                        byte[] block = File.ReadAllBytes(Path.Combine(dir, fileId + "." + order));
                        data.Write(block, 0, block.Length);
                    }
                    byte[] bytes = data.ToArray();
                    if (bytes.Length.ToString() != Text(file, "FileSize") || !string.Equals(Center.Md5(bytes), Text(file, "FileMd5"), StringComparison.OrdinalIgnoreCase))
                        throw new CenterError("file " + Text(file, "FileName") + " is incomplete or its MD5 does not match");
                    joined[fileId] = bytes;
                }
                string target = Path.Combine(m_Storage, physicsId);
                XElement stored = File.Exists(Path.Combine(target, "batch.xml")) ? XElement.Load(Path.Combine(target, "batch.xml")) : null;
                // ActionType 2 (Append) adds the files to a stored batch of the same PhysicsId; otherwise the batch is replaced.
                if (stored != null && Text(batch, "ActionType") == "2" && Text(stored, "Account") == account)
                {
                    stored.Add(batch.Elements("FileInfo"));
                    batch = stored;
                }
                else
                {
                    if (Directory.Exists(target)) Directory.Delete(target, true);
                    batch.Add(new XElement("CreateDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                }
                Directory.CreateDirectory(target);
                foreach (var file in joined) File.WriteAllBytes(Path.Combine(target, file.Key), file.Value);
                batch.Save(Path.Combine(target, "batch.xml"));
                Directory.Delete(dir, true);
                return batch;
            }
        }

        #endregion

        #region storage

        public List<XElement> StoredBatches(string account)
        {
            lock (m_Lock)
            {
                return Directory.GetDirectories(m_Storage)
                    .Select(d => Path.Combine(d, "batch.xml")).Where(File.Exists)
                    .Select(XElement.Load).Where(b => Text(b, "Account") == account).ToList();
            }
        }

        public long UsedSpace(string account)
        {
            return StoredBatches(account).SelectMany(b => b.Elements("FileInfo")).Sum(f => long.Parse(Text(f, "FileSize")));
        }

        public void DeleteStored(string physicsId)
        {
            lock (m_Lock)
            {
                Directory.Delete(Path.Combine(m_Storage, Safe(physicsId)), true);
            }
        }

        public string StoredFilePath(string fileId)
        {
            lock (m_Lock)
            {
                Safe(fileId);
                return Directory.GetDirectories(m_Storage).Select(d => Path.Combine(d, fileId)).FirstOrDefault(File.Exists);
            }
        }

        #endregion

        #region reports

        public void SaveReport(string account, XElement report)
        {
            lock (m_Lock)
            {
                report.Add(new XElement("account", account));
                report.Save(Path.Combine(m_Reports, Safe(Text(report, "messageId")) + ".xml"));
            }
        }

        private static readonly string[] s_QueryFields = { "sourceId", "sourceApp", "destinationId", "destinationApp", "reportType", "bizField1", "bizField2", "bizField3" };

        private static bool Matches(XElement report, XElement query)
        {
            foreach (string field in s_QueryFields)
            {
                string value = Text(query, field);
                if (value.Length > 0 && Text(report, field) != value) return false;
            }
            DateTime received = DateTime.Parse(Text(report, "receiveTime")), date;
            if (DateTime.TryParse(Text(query, "startDate"), out date) && received < date) return false;
            if (DateTime.TryParse(Text(query, "endDate"), out date) && received > date) return false;
            return true;
        }

        private List<string> ReportFiles()
        {
            return Directory.GetFiles(m_Reports, "*.xml").OrderBy(File.GetLastWriteTimeUtc).ToList();
        }

        /// <summary>The reports that fit a receive or count query (fields left empty match all).</summary>
        public List<XElement> FindReports(XElement query)
        {
            lock (m_Lock)
            {
                return ReportFiles().Select(XElement.Load).Where(r => Matches(r, query)).ToList();
            }
        }

        /// <summary>Deletes the reports named in messageIds (separated by ',' or ';') that fit the query's other fields.</summary>
        public int DeleteReports(XElement query)
        {
            lock (m_Lock)
            {
                var ids = new HashSet<string>(Text(query, "messageIds").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                int count = 0;
                foreach (string path in ReportFiles())
                {
                    XElement report = XElement.Load(path);
                    if (ids.Contains(Text(report, "messageId")) && Matches(report, query))
                    {
                        File.Delete(path);
                        count++;
                    }
                }
                return count;
            }
        }

        #endregion
    }
}
