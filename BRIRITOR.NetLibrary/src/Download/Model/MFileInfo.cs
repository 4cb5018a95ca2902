/*
 * Tracks one file's download: its URL, local path, length, progress and overall state, and turns
 * per-block results into a file-level outcome. AddDownloadTotalLength accumulates downloaded
 * bytes, and ValidateDownloadFile derives a verdict from the blocks' states. Both take m_LockObj,
 * so progress and state changes from several callers do not interleave. When every block has
 * succeeded, BlockManage.PackageFile joins them and the state becomes Complete. Setting LocalPath
 * also fixes and creates the temp folder, and setting FileLength derives BlockLength and moves
 * State to GetLength.
 */
using BRIRITOR.NetLibrary.Download.Bll;
using System;
using System.Collections.Generic;
using System.IO;
namespace BRIRITOR.NetLibrary.Download.Model
{
    public class MFileInfo
    {
        /// <summary>
        /// Raised from the Percentum setter after the new value is stored; when the change comes
        /// through AddDownloadTotalLength or ValidateDownloadFile, handlers run while m_LockObj is
        /// held.
        /// </summary>
        internal event DownloadEventHandle OnDownloadProgressChanged;
        internal event DownloadEventHandle AfterDownloadStateChanged;
        /// <summary>
        /// Raised only by ValidateDownloadFile for Fail, Complete, Exception or Suspend, while
        /// m_LockObj is held.
        /// </summary>
        internal event DownloadEventHandle AfterDownloadCompleted;

        private long m_DownloadLength;
        private float m_Percentum;
        private DownloadState m_State;
        private long m_FileLength;
        /// <summary>
        /// Serializes the updates made by AddDownloadTotalLength and ValidateDownloadFile to the
        /// byte total, percentage and state.
        /// </summary>
        private object m_LockObj;
        private string m_LocalPath;
        private int blockLength;
        private List<MBlock> items;
        private string tempDownloadDir;
        private string m_Url;
        private DateTime beginDate;
        private DateTime endDat;
        private bool isBreakpoint;
        private Exception fileException;

        public MFileInfo()
        {
            m_LockObj = new object();
            m_DownloadLength = 0;
            m_Percentum = 0;
            // No handler can be attached yet, so this assignment raises no event.
            State = DownloadState.None;
            BeginDate = DateTime.Now;
        }

        internal int BlockLength
        {
            get { return blockLength; }
            private set { blockLength = value; }
        }

        internal long DownloadLength
        {
            get { return m_DownloadLength; }
        }

        internal List<MBlock> Items
        {
            get { return items; }
            set { items = value; }
        }

        internal string TempDownloadDir
        {
            get { return tempDownloadDir; }
            private set { tempDownloadDir = value; }
        }

        /// <summary>
        /// 本地文件地址
        /// </summary>
        public string LocalPath
        {
            get { return m_LocalPath; }
            internal set
            {
                m_LocalPath = value;
                TempDownloadDir = GetDownloadDir(m_LocalPath);
            }
        }

        /// <summary>
        /// 下载文件的Url
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            internal set { m_Url = value; }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileLength
        {
            get { return m_FileLength; }
            internal set
            {
                m_FileLength = value;
                // This is one thousandth of the length, truncated: 5,000,000 bytes gives 5000, and
                // a file under 1000 bytes gives 0.
                BlockLength = (int)(value / 1000);
                // Each assignment moves State to GetLength and raises AfterDownloadStateChanged,
                // unless State already was GetLength.
                State = DownloadState.GetLength;
            }
        }
        /// <summary>
        /// 文件下载百分比
        /// </summary>
        public float Percentum
        {
            get { return m_Percentum; }
            private set
            {
                // Only a real change raises OnDownloadProgressChanged, so repeated reports of the
                // same tenth of a percent stay silent.
                if (m_Percentum != value)
                {
                    m_Percentum = value;
                    if (OnDownloadProgressChanged != null)
                    {
                        OnDownloadProgressChanged(this);
                    }
                }
                else
                {
                    m_Percentum = value;
                }
            }
        }
        /// <summary>
        /// 文件下载状态
        /// </summary>
        public DownloadState State
        {
            get { return m_State; }
            private set
            {
                // The same change-only rule applies to AfterDownloadStateChanged.
                if (m_State != value)
                {
                    m_State = value;
                    if (AfterDownloadStateChanged != null)
                    {
                        AfterDownloadStateChanged(this);
                    }
                }
                else
                {
                    m_State = value;
                }
            }
        }
        /// <summary>
        /// 文件下载开始时间
        /// </summary>
        public DateTime BeginDate
        {
            get { return beginDate; }
            private set { beginDate = value; }
        }
        /// <summary>
        /// 文件下载结束时间
        /// </summary>
        public DateTime EndDate
        {
            get { return endDat; }
            private set { endDat = value; }
        }
        /// <summary>
        /// 文件下载是否支持断点下载
        /// </summary>
        public bool IsBreakpoint
        {
            get { return isBreakpoint; }
            internal set { isBreakpoint = value; }
        }
        /// <summary>
        /// 当前文件下载中出现的异常信息
        /// </summary>
        public Exception FileException
        {
            get { return fileException; }
            private set { fileException = value; }
        }

        /// <summary>
        /// 文件下载成功处理工作
        /// </summary>
        private void DownloadCompleteDeal()
        {
            try
            {
                // PackageFile runs first. If it throws, the length, percentage and Complete state
                // are never set, and the file goes to Exception instead.
                BlockManage blockMgn = new BlockManage();
                blockMgn.PackageFile(this);
                m_DownloadLength = FileLength;
                // Forces exactly 100, whatever the rounding in AddDownloadTotalLength left behind.
                Percentum = 100f;
                EndDate = DateTime.Now;
                State = DownloadState.Complete;
            }
            catch (Exception err)
            {
                SetFileException(err);
            }
        }
        /// <summary>
        /// 获取文件块的下载状态
        /// </summary>
        /// <returns></returns>
        private DownloadState GetFileDownloadState()
        {
            // None is returned when some block is neither Success nor Fail; ValidateDownloadFile
            // then leaves the file's state unchanged.
            DownloadState myState = DownloadState.None;
            bool bAisSuccess = true;
            bool bIsFail = false;
            for (int i = 0; i < this.Items.Count; i++)
            {
                DownloadState tState = this.Items[i].State;
                // A Suspend block ends the scan at once, unless an unfinished block earlier in the
                // list has already stopped it.
                if (tState == DownloadState.Suspend)//用户取消文件的下载
                {
                    myState = DownloadState.Suspend;
                    return myState;
                }
                // Examples: [Success, Fail, Success] gives Fail; [Success, Process, Suspend] gives
                // None because the scan stops at Process; an empty list gives Success.
                if ((tState != DownloadState.Success))
                {
                    if (tState != DownloadState.Fail)
                    {
                        bAisSuccess = false;
                        break;
                    }
                    else
                    {
                        bIsFail = true;
                    } 
                }
            }
            if (bAisSuccess)
            {
                if (bIsFail)
                {
                    myState = DownloadState.Fail;
                }
                else
                {
                    myState = DownloadState.Success;
                }
            }

            return myState;
        }
        /// <summary>
        /// 获取文件块的临时文件夹
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>得到一个临时文件夹，如果文件夹不存在则自己根据路径创建一个</returns>
        private string GetDownloadDir(string filePath)
        {
            // Setting LocalPath creates this folder as a side effect, e.g. C:\dl\a.zip gives
            // C:\dl\BRIRITOR.DownloadFilesa.zip.
            string dir = Path.GetDirectoryName(filePath);
            string fileName = Path.GetFileName(filePath);
            string tempDir = string.Format("{0}\\BRIRITOR.DownloadFiles{1}", dir, fileName);
            // LocalPath's setter calls this method, so the folder exists before BFileCacheManage
            // reads or writes Config.cfg inside it.
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            return tempDir;
        }
        /// <summary>
        /// 文件下载成功处理工作
        /// </summary>
        internal void ValidateDownloadFile()
        {
            lock (m_LockObj)
            {
                // Complete and Suspend are final here: later block reports neither change the
                // state nor raise AfterDownloadCompleted again.
                if (State == DownloadState.Complete)
                {
                    return;
                }
                if (State == DownloadState.Suspend)
                {
                    return;
                }

                DownloadState tempState = GetFileDownloadState();
                // Success leads straight into DownloadCompleteDeal, which ends in Complete or
                // Exception, so the switch below sees the result of packaging.
                if(tempState!= DownloadState.None)
                {
                    State = tempState;
                }
                if (State == DownloadState.Success)
                {
                    DownloadCompleteDeal();
                }
                switch (State)
                {
                    case DownloadState.Fail:
                    case DownloadState.Complete:
                    case DownloadState.Exception:
                    case DownloadState.Suspend:
                        if (AfterDownloadCompleted != null)
                        {
                            AfterDownloadCompleted(this);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 文件块下载完毕后更新当前文件块已经下载的数据长度
        /// </summary>
        /// <param name="length"></param>
        internal void AddDownloadTotalLength(long length)
        {
            lock (m_LockObj)
            {
                m_DownloadLength += length;
                // Gives the percentage to one decimal, truncated: 1234 of 5000 bytes gives 246.8,
                // which is cut to 246 and becomes 24.6.
                int temp = (int)((float)m_DownloadLength / (float)FileLength * 1000);
                Percentum = (float)temp / (float)10;
            }
        }
        internal void SetFileState(DownloadState state)
        {
            State = state;
        }
        internal void SetFileException(Exception ex)
        {
            FileException = ex;
            // FileException is set first, so AfterDownloadStateChanged handlers already see the
            // error.
            State = DownloadState.Exception;
        }
    }
}
