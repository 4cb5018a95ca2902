/*
 * Divides a download into byte ranges, each backed by a temporary file named by its index inside
 * the file's temporary directory, and later joins those files into the final local file.
 * SplitFileBlocks picks either one block or an even split into CommConfig.MaxThreadCount parts.
 * PackageFile must run only after every block file is written, since it concatenates them in list
 * order and then deletes the whole temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.NetLibrary.Download.Model;
using BRIRITOR.NetLibrary.Download.Bll;

namespace BRIRITOR.NetLibrary.Download
{
    /// <summary>分块逻辑
    /// </summary>
    internal class BlockManage
    {
        #region 本地文件逻辑

        /// <summary>获取文件的临时存放地址
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetTempFilePath(Model.MFileInfo myConfig, int index)
        {
            // Block 2 of a file whose TempDownloadDir is dir gets the path dir\2.
            return string.Format(@"{0}\{1}", myConfig.TempDownloadDir, index);
        }
        /// <summary>获取文件需要分割的信息
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private List<Model.MBlock> GetFileSplitInfo(MFileInfo myConfig)
        {
            List<MBlock> myList = new List<MBlock>();
            long fileSize = myConfig.FileLength;
            //初始化要断点下载的参数
            long prepareSize = fileSize / CommConfig.MaxThreadCount;
            long startPos = 0;
            // Ranges are inclusive. For 1000 bytes and 4 threads prepareSize is 250 and the blocks
            // are 0-250, 251-500, 501-750 and 751-999, so the first block is one byte longer and
            // the last end is clipped to fileSize - 1.
            long endPos = prepareSize >= fileSize ? fileSize - 1 : prepareSize;
            int index = 0;
            do
            {
                MBlock item = new MBlock(null);
                item.Index = index;
                item.StartIndex = startPos;
                item.EndIndex = endPos;
                item.BlockTempPath = GetTempFilePath(myConfig, item.Index);
                myList.Add(item);
                index++;
                startPos = endPos + 1;
                endPos = endPos + prepareSize;
                endPos = endPos >= fileSize ? fileSize - 1 : endPos;
            } while (startPos < fileSize);
            return myList;
        }
        /// <summary>获取无需分块文件
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private List<MBlock> GetFileBlock(MFileInfo myConfig)
        {
            List<MBlock> myList = new List<MBlock>();
            string filePath = BFileFormat.GetFileName(myConfig.LocalPath, false);
            MBlock item = new MBlock(null);
            item.Index = 0;
            item.StartIndex = 0;
            // Unlike the split path, EndIndex here is FileLength itself, not FileLength - 1.
            item.EndIndex = myConfig.FileLength;
            item.BlockTempPath = GetTempFilePath(myConfig, item.Index);
            myList.Add(item);
            return myList;
        }
        /// <summary>将分块文件打包成文件
        /// </summary>
        /// <param name="myFile"></param>
        public void PackageFile(Model.MFileInfo myFile)
        {
            // A single block is copied over any existing local file.
            if (myFile.Items.Count == 1)
            {
                File.Copy(myFile.Items[0].BlockTempPath, myFile.LocalPath, true);
            }
            else
            {
                // FileMode.Create truncates an existing file; each block file is read fully into
                // memory and appended in Items order, so the list must stay in index order.
                FileStream stream = new FileStream(myFile.LocalPath, FileMode.Create);
                for (int i = 0; i < myFile.Items.Count; i++)
                {
                    byte[] writeBytes = File.ReadAllBytes(myFile.Items[i].BlockTempPath);
                    stream.Write(writeBytes, 0, writeBytes.Length);
                }
                stream.Close();
            }
            // Reached only after the join succeeds; it removes every block file, so packaging
            // cannot be repeated afterward.
            Directory.Delete(myFile.TempDownloadDir, true);
        }
        #endregion

        #region 切割逻辑
        /// <summary>分割文件块
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="isAsyncDownload">是否多线程下载</param>
        public List<MBlock> SplitFileBlocks(MFileInfo myConfig, bool isAsyncDownload)
        {
            List<MBlock> myList = null;
            // One block is used when the download is not multi-threaded, when the file is not
            // marked for breakpoint download, or when it is shorter than
            // CommConfig.MinBlockLegnth.
            if (!isAsyncDownload || !myConfig.IsBreakpoint || myConfig.FileLength < CommConfig.MinBlockLegnth)
            {
                myList = GetFileBlock(myConfig);
            }
            else
            {
                myList = GetFileSplitInfo(myConfig);
            }
            return myList;
        }

        #endregion
    }
}
