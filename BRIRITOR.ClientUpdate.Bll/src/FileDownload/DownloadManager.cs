/*
 * Downloads one file at a time into a fixed temp directory. Each call first checks whether an
 * existing file already validates and returns early if so. Otherwise it makes up to three
 * attempts: download to a ".tem" sibling, rename it (tagged) or decompress it (untagged) to the
 * final name, then validate. Validation requires a non-empty file, the verdict of an optional
 * OnFileValidating handler and an optional MD5 match, and a failing file is deleted. After the
 * last failed attempt, validation errors are rethrown as they are and other errors are wrapped as
 * communication errors.
 */
using System;
using System.IO;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.NetLibrary.Download;
using BRIRITOR.NetLibrary;
using BRIRITOR.Log;
using BRIRITOR.Common.Compress;
using BRIRITOR.Common.IO;
using FileInfo = System.IO.FileInfo;

namespace BRIRITOR.ClientUpdate.Bll.FileDownload
{
    /// <summary>
    /// 下载管理器
    /// </summary>
    internal class DownloadManager
    {
        /// <summary>
        /// When a handler is attached its IsPass replaces the default pass, and since the property
        /// starts false the handler must set it true to accept a file.
        /// </summary>
        public event FileValidateEventHandle OnFileValidating;

        private string m_TempDir;
        private IDownloader m_Downloader;
        /// <summary>
        /// Attempts per file, fixed at 3 and also quoted in the error messages.
        /// </summary>
        private int m_CycleIndex;
        private ICompressor m_Compressor;

        /// <param name="appConfig">系统环境变量</param>
        /// <param name="tempDir"></param>
        public DownloadManager(ClientUpdate.Bll.Model.MAppConfig appConfig, string tempDir)
        {
            m_CycleIndex = 3;
            m_TempDir = tempDir;
            // An HTTP downloader that uses the configured proxy.
            m_Downloader = DownloaderFactory.CreateDownloader(BRIRITOR.NetLibrary.Download.Model.DownloaderType.HttpWeb);
            m_Downloader.Proxy = appConfig.Proxy;
            m_Compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
        }

        /// <summary>
        /// 子文件校验
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileMd5"></param>
        private bool FileValidate(string filePath, string fileMd5, out string exceInfo, MDownloadAbstract tag = null)
        {
            exceInfo = null;

            #region 文件状态
            // A missing or zero-length file fails immediately, before the handler or MD5 are
            // consulted.
            FileInfo file = new FileInfo(filePath);
            if (!file.Exists || file.Length == 0)
            {
                exceInfo = Properties.Resources.H_004;
                return false;
            }
            #endregion

            bool isPass = true;

            #region 域校验
            if (OnFileValidating != null)
            {
                FileEventArgs args = new FileEventArgs();
                args.FilePath = filePath;
                args.Tag = tag;
                OnFileValidating(args);
                exceInfo = args.ExceInfo;
                isPass = args.IsPass;
            }
            #endregion

            #region md5
            // MD5 is checked only if the handler passed and a hash was given. With an empty hash
            // and no handler, any non-empty file passes. The comparison is case-sensitive.
            if (isPass && !string.IsNullOrEmpty(fileMd5))
            {
                string newMd5 = BRIRITOR.Common.IO.FileInfo.GetFileMd5(filePath);
                isPass = newMd5.Equals(fileMd5);
                if (!isPass)
                    exceInfo = Properties.Resources.H_005;
            }
            #endregion

            // Removing a failing file makes the next attempt, or the next call's early check,
            // start from nothing.
            if (!isPass)
                file.Delete();  //验证不通过，删除本文件

            return isPass;
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="saveName"></param>
        /// <param name="fileMd5"></param>
        /// <param name="myDonwloadConfig"></param>
        private Exception BeginDownload(string url, string saveName, string fileMd5, MDownloadAbstract myDonwloadConfig = null)
        {
            #region 循环N次下载
            // Each attempt clears ex, and a pass breaks out with ex null. After three failures ex
            // holds only the last attempt's error.
            int cycle = 0;
            Exception ex = null;
            string exceInfo = null;
            while (cycle < m_CycleIndex)
            {
                ex = null;
                ++cycle;

                try
                {
                    // saveName is the full target path here, e.g. "C:\tmp\bin\a.dll" downloads to
                    // "C:\tmp\bin\a.dll.tem".
                    string newFilePath = saveName + ".tem";
                    m_Downloader.FileDownload(url, newFilePath);

                    #region 文件下载的本地化处理
                    FileLocalDeal(saveName, newFilePath, myDonwloadConfig);
                    #endregion

                    #region 文件校验
                    bool isPass = this.FileValidate(saveName, fileMd5, out exceInfo, myDonwloadConfig);
                    if (isPass)
                        break;

                    string exStr = string.Format(Properties.Resources.H_002, saveName, m_CycleIndex, exceInfo);
                    // A validation failure is recorded as a ClientUpdateException, and Download
                    // rethrows it unwrapped if it is the last.
                    ex = new ClientUpdateException(exStr, ExceptionTypes.BizDeal);
                    #endregion
                }
                catch (Exception exx)
                {
                    ex = exx;
                }
            }
            #endregion

            return ex;
        }

        /// <summary>
        /// 文件下载的本地化处理
        /// </summary>
        /// <param name="saveFilePath"></param>
        /// <param name="myTempFilePath"></param>
        /// <param name="myDonwloadConfig"></param>
        private void FileLocalDeal(string saveFilePath, string myTempFilePath, MDownloadAbstract myDonwloadConfig = null)
        {
            #region 重命名
            // Tagged downloads are renamed without decompression, while untagged ones are
            // decompressed.
            if (myDonwloadConfig != null)   //下载策略文件
            {
                File.Move(myTempFilePath, saveFilePath);
                File.Delete(myTempFilePath);
            }
            else                            //下载普通文件
            {
                FileUnCompress(myTempFilePath, saveFilePath);
            }
            #endregion
        }

        /// <summary>
        /// 判断路径是否位于指定目录内
        /// </summary>
        /// <param name="baseDir"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // Resolves both paths to absolute form and compares them case-insensitively by prefix.
            // An empty baseDir means the current directory with a trailing separator appended.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (string.IsNullOrEmpty(baseDir) && !root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 缓存文件解压
        /// </summary>
        /// <param name="tempFilePath"></param>
        /// <param name="filePath"></param>
        private void FileUnCompress(string tempFilePath, string filePath)
        {
            // Reads the whole file into memory. The temp file is deleted only after the
            // decompressed bytes are written.
            byte[] txt = File.ReadAllBytes(tempFilePath);
            byte[] newBytes = m_Compressor.DeCompress(txt);
            File.WriteAllBytes(filePath, newBytes);
            File.Delete(tempFilePath);
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileName"></param>
        /// <param name="fileMd5"></param>
        /// <param name="tag"></param>
        public void Download(string url, string fileName, string fileMd5 = "", MDownloadAbstract tag = null)
        {
            #region 基本验证
            if (string.IsNullOrEmpty(url))
                throw new ClientUpdateException(ExceptionTypes.Argument, "下载路径不能为空");

            if (string.IsNullOrEmpty(fileName))
                throw new ClientUpdateException(ExceptionTypes.Argument, "未找到待下载的文件名");
            #endregion

            // fileName may carry a relative subpath such as "bin\a.dll". m_TempDir must end with a
            // separator, and the path is checked against the directory before anything touches
            // disk.
            string filePath = m_TempDir + fileName;
            if (!IsInsideDirectory(m_TempDir, filePath))
                throw new ClientUpdateException(ExceptionTypes.Argument, "文件路径超出下载目录");

            #region 检验校验
            string exceInfo;
            // An existing file that validates is kept and no network request is made.
            bool isPass = FileValidate(filePath, fileMd5, out exceInfo, tag);
            if (isPass) return;
            #endregion

            Exception ex = BeginDownload(url, filePath, fileMd5, tag);

            #region 抛出下载异常信息
            if (ex != null)
            {
                // Validation errors pass through unchanged, while other errors such as network or
                // IO failures are wrapped as communication errors quoting the file name and
                // attempt count.
                if (ex is ClientUpdateException)
                    throw ex;

                string exStr = string.Format(Properties.Resources.H_001, fileName, m_CycleIndex, ex.Message);
                throw new ClientUpdateException(exStr, ex, ExceptionTypes.Comm);
            }
            #endregion
        }
    }

    /// <summary>
    /// 下载文件事件
    /// </summary>
    internal class FileEventArgs : EventArgs
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 通过验证
        /// </summary>
        public bool IsPass { get; set; }

        /// <summary>
        /// 验证失败信息
        /// </summary>
        public string ExceInfo { get; set; }

        /// <summary>
        /// 传参
        /// </summary>
        public MDownloadAbstract Tag { get; set; }
    }
}
