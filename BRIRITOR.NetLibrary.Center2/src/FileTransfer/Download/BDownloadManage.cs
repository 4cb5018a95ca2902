/*
 * Downloads batches of files into per-batch temporary folders, either one after another on the
 * calling thread or through the shared BDownloadThreadManage worker pool, as
 * FileTransferConfig.IsThreadDownload selects. Each MBatchInfo becomes an MBatchResult. A batch
 * whose final folder already holds every file with a matching MD5 is marked complete and not
 * downloaded. After a batch downloads, its temporary folder is renamed to the final one by
 * removing FileTransferConfig.DownloadReplaceString. In the threaded path, m_DownloadBatchs and
 * m_ComplateCount are shared with the AfterDownloadComplete handler, and the caller waits until
 * every pending batch has reported back.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BRIRITOR.NetLibrary.Center2.Model.File;
using MFileInfo = BRIRITOR.NetLibrary.Center2.Model.File.MFileInfo;
using BRIRITOR.NetLibrary.Download;
using BRIRITOR.NetLibrary.Download.Model;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Download
{
    internal class BDownloadManage
    {
        /// <summary>
        /// Batches of the current threaded call; the completion handler only counts batches found
        /// in this list, and each threaded call replaces it.
        /// </summary>
        List<MBatchResult> m_DownloadBatchs;
        /// <summary>
        /// Number of pending batches that have raised AfterDownloadComplete in the current threaded
        /// call; it is incremented with Interlocked because worker threads raise the event, and the
        /// polling loop reads it.
        /// </summary>
        int m_ComplateCount;
        BCommonDeal m_CompressorManager;

        /// <summary>
        /// 解压管理,使用时再构建
        /// </summary>
        BCommonDeal CompressorManager
        {
            get
            {
                if (m_CompressorManager == null)
                    m_CompressorManager = new BCommonDeal();
                return m_CompressorManager;
            }
        }

        /// <summary>
        /// 获取或设置保存路径
        /// </summary>
        public string DownloadBaseDir { get; set; }

        /// <summary>
        /// 文件下载操作
        /// </summary>
        /// <param name="myBatchCollection"></param>
        /// <returns></returns>
        public List<MBatchResult> FileDownload(List<MBatchInfo> myBatchCollection)
        {
            List<MBatchResult> results = null;
            if (FileTransferConfig.IsThreadDownload)
                results = BeginDownloadInThread(myBatchCollection);
            else
                results = BeginDownload(myBatchCollection);
            return results;
        }

        #region 批量顺序下载

        private MBatchResult CreateDownloadBatch(MBatchInfo myBatch)
        {
            // DownloadTempDir is a format string that receives the base folder, the current time,
            // the source id, the business code and the batch id as arguments 0 to 4;
            // DownloadReplaceString is removed from the result later to get the final folder.
            string saveDir = string.Format(FileTransferConfig.DownloadTempDir, DownloadBaseDir, DateTime.Now, myBatch.SourceId, myBatch.BizCode, myBatch.BatchId);
            MBatchResult result = new MBatchResult();
            result.BatchId = myBatch.BatchId;
            result.Detail = myBatch;
            result.SaveDir = saveDir;
            result.StartTime = DateTime.Now;
            return result;
        }

        /// <summary>
        /// 顺序批量文件下载
        /// </summary>
        /// <param name="myBatchCollection"></param>
        /// <returns></returns>
        private List<MBatchResult> BeginDownload(List<MBatchInfo> myBatchCollection)
        {
            List<MBatchResult> results = new List<MBatchResult>();
            foreach (MBatchInfo item in myBatchCollection)
            {
                MBatchResult result = CreateDownloadBatch(item);
                //如果当前批次文件已下载则跳过
                bool isExist = IsLocalBatchExist(result);
                if (!isExist)
                {
                    // The folder is renamed only after every file of the batch has been processed;
                    // ResetBatchFolderName skips batches that recorded an exception.
                    SubDownloadBatch(result);
                    ResetBatchFolderName(result);
                }
                else
                    result.SetBatchCompleted();
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// 判断当前批的文件是否已经下载过
        /// </summary>
        /// <param name="myModel"></param>
        /// <returns></returns>
        private bool IsLocalBatchExist(MBatchResult myModel)
        {
            // Checks the final folder, with the marker removed, not the temporary one, so only
            // batches renamed after a successful download count as present.
            string saveDir = myModel.SaveDir.Replace(FileTransferConfig.DownloadReplaceString, string.Empty);
            if (!Directory.Exists(saveDir))
                return false;
            bool result = true;
            foreach (MFileInfo item in myModel.Detail.Items)
            {
                // Plain concatenation, so the final folder string must end with a path separator
                // for this path to point inside it.
                string path = saveDir + item.FileName;
                if (!File.Exists(path))
                {
                    result = false;
                    break;
                }
                string md5;
                // Files sent compressed are hashed through CompressorManager, which is created on
                // first use; other files use a plain file MD5.
                if (item.IsCompressTranfer)
                {
                    md5 = CompressorManager.GetCompressMd5(path);
                }
                else
                    md5 = BRIRITOR.Common.IO.FileInfo.GetFileMd5(path);
                if (md5 != item.FileMd5)
                {
                    result = false;
                    break;
                }
                // FilePath is set for each verified file as the loop goes, so when a later file
                // fails, earlier items keep the path of their existing copy.
                item.FilePath = path;
            }
            return result;
        }

        /// <summary>
        /// 子线程下载多文件
        /// </summary>
        private void SubDownloadBatch(MBatchResult myBatch)
        {
            // A batch already in state Complate, or with no items, is left untouched and gets no
            // file results.
            if (myBatch.Detail.State == TransferStates.Complate || myBatch.Detail.Items == null)
                return;
            BDownloadThread downloader = new BDownloadThread();
            bool isDownException = false;
            foreach (MFileInfo item in myBatch.Detail.Items)
            {
                // After the first failing file, each remaining file is cancelled instead of
                // downloaded, so one error stops the rest of the batch.
                if (isDownException)
                {
                    myBatch.CancelFile(item);
                    continue;
                }
                try
                {
                    item.DownloadOwner = myBatch;
                    downloader.DownloadFile(item);
                    myBatch.AddResult(item, null);
                }
                catch (Exception ex)
                {
                    isDownException = true;
                    myBatch.AddResult(item, ex);
                }
            }
        }

        #endregion

        #region 多线程批量下载

        /// <summary>
        /// 多线程批量文件下载
        /// </summary>
        /// <param name="myBatchCollection"></param>
        /// <returns></returns>
        private List<MBatchResult> BeginDownloadInThread(List<MBatchInfo> myBatchCollection)
        {
            // The counter is reset before the workers start because the loop below compares it
            // with this call's pending count.
            m_ComplateCount = 0;
            int needDownloadCount;
            List<MFileInfo> fileList = GetDownloadFileCollection(myBatchCollection, out m_DownloadBatchs, out needDownloadCount);
            // When every batch is already present locally, nothing is queued and the results
            // return at once.
            if (fileList == null || fileList.Count == 0)
                return m_DownloadBatchs;
            BDownloadThreadManage.Start(fileList);

            // Blocks the caller and checks every 500 ms until the number of completions equals the
            // number of queued batches; with 3 pending batches, the loop exits after the third
            // AfterDownloadComplete.
            do
            {
                System.Threading.Thread.Sleep(500);
            } while (m_ComplateCount < needDownloadCount);

            return m_DownloadBatchs;
        }

        private List<MFileInfo> GetDownloadFileCollection(List<MBatchInfo> myBatchCollection, out List<MBatchResult> myDownloadBatchs, out int needDownloadCount)
        {
            needDownloadCount = 0;
            List<MFileInfo> fileCollection = new List<MFileInfo>();
            myDownloadBatchs = new List<MBatchResult>();
            foreach (MBatchInfo item in myBatchCollection)
            {
                MBatchResult result = CreateDownloadBatch(item);
                //如果当前批次文件已下载则跳过
                bool isExist = IsLocalBatchExist(result);
                if (isExist)
                {
                    result.SetBatchCompleted();
                    myDownloadBatchs.Add(result);
                }
                else
                {
                    // Only batches that need downloading subscribe to completion and add to
                    // needDownloadCount; the files of all such batches go into one flat list for
                    // the worker queue, each tagged with its batch result.
                    result.AfterDownloadComplete += new DownloadEventHandle(myModel_AfterDownloadComplete);
                    myDownloadBatchs.Add(result);

                    needDownloadCount++;
                    foreach (MFileInfo info in item.Items)
                    {
                        info.DownloadOwner = result;
                        fileCollection.Add(info);
                    }
                }
            }
            return fileCollection;
        }

        /// <summary>
        /// Ignores batches that are not in the current call's list, then counts the completion and
        /// renames that batch's folder.
        /// </summary>
        void myModel_AfterDownloadComplete(MBatchResult model)
        {
            if (m_DownloadBatchs.Contains(model))
            {
                System.Threading.Interlocked.Increment(ref m_ComplateCount);
                ResetBatchFolderName(model);
            }
        }
        #endregion

        /// <summary>
        /// Moves the temporary folder to the final name. An existing final folder is deleted
        /// recursively first, because Directory.Move fails when the destination exists. SaveDir and
        /// every item's FilePath then drop the marker so they point at the final location. Batches
        /// with an exception keep their temporary folder and paths.
        /// </summary>
        private void ResetBatchFolderName(MBatchResult myModel)
        {
            if (myModel.IsExcetion)
                return;
            string toDir = myModel.SaveDir.Replace(FileTransferConfig.DownloadReplaceString, string.Empty);
            if (Directory.Exists(toDir))
                Directory.Delete(toDir, true);

            if (Directory.Exists(myModel.SaveDir))
                Directory.Move(myModel.SaveDir, toDir);

            myModel.SaveDir = toDir;
            if (myModel.Detail == null || myModel.Detail.Items == null)
                return;
            foreach (MFileInfo item in myModel.Detail.Items)
            {
                item.FilePath = item.FilePath.Replace(FileTransferConfig.DownloadReplaceString, string.Empty);
            }
        }
    }
}
