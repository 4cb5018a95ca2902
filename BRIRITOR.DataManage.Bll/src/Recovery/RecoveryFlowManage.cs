/*
 * Drives a whole restore run. It checks the recovery lock, then takes a download path for server
 * files or a direct path for the configured file. The restore runs between BeginRecovery and
 * EndRecovery calls on the local parameters, after which the cache directory is removed and the
 * elapsed time logged. Server files are checked so that the last one is a full package, downloaded
 * in reverse list order, and restored one after another, each by its own CoverRecovery or
 * IntelligentRecovery instance. ValidateEnableRecovery must run first because it loads the
 * parameters the later calls pass on, and failures are caught in Start, kept in ExceInfo, logged
 * and reported as Failed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    //还原管理类
    internal class RecoveryFlowManage
    {
        private DownloadManage m_DownloadManager;
        private BLocalParamsManage m_ParamsManager;
        /// <summary>
        /// Filled by ValidateEnableRecovery and passed to BeginRecovery and EndRecovery; it stays
        /// null until Start has run that check.
        /// </summary>
        private CysaRel.LocalConfig.MRunParam m_LoclParams;

        public RecoveryFlowManage()
        {
            m_DownloadManager = new DownloadManage();
            m_ParamsManager = new BLocalParamsManage();
        }

        //获取备份文件列表
        public Model.MBackupFileCollection GetBackupFileList(int pageIndex)
        {
            // Negative page indexes are rejected before the download manager is asked for that
            // page.
            if (pageIndex < 0)
                throw new DataManageException(ExceptionType.ArgumentInvalid, Constraint.PAGE_INDEX_INVALID);
            int pageSize = FrameRunConfig.SysAdm ? 0 : 2;
            Model.MBackupFileCollection myCollection = m_DownloadManager.GetBackupFileList(pageIndex,true);
            return myCollection;
        }

        //还原数据
        public Model.ExecuteResults Start(Model.MRecoveryConfig myConifg)
        {
            // Cleared on each run so that an earlier failure is not reported for a later
            // successful run.
            ExceInfo = null;
            try
            {
                if (myConifg == null)
                    throw new DataManageException(ExceptionType.ArgumentNull, strings.H_019);

                //如果当于不能恢复
                ValidateEnableRecovery();
                // Timing starts after validation, so the reported time covers download, restore
                // and cleanup.
                DateTime startTime = DateTime.Now;

                // A chosen server file (Setting) and the latest server chain (Remote) go through
                // the download path. Any other type restores from the configured file.
                if (myConifg.DataType == Model.BackupDataTypes.Setting || 
                    myConifg.DataType == Model.BackupDataTypes.Remote)
                {
                    LogManager.StartRecovery(true);
                    RemoteFileRecovery(myConifg);
                }
                else
                {
                    LogManager.StartRecovery(false);
                    // The local path runs entirely inside ExecuteDataRecovery.
                    ExecuteDataRecovery(delegate
                    {
                        LocalFileRecovery(myConifg);
                    });
                }

                //清除临时文件
                ClearRecoveryTempData();

                TimeSpan totalTime = DateTime.Now - startTime;
                // Formats the hour, minute, second and millisecond parts of the elapsed time; a
                // run of 1:02:03.456 passes 1, 2, 3 and 456.
                RecoveryTotalTime = string.Format(
                                            Resources.H_020,
                                            totalTime.Hours,
                                            totalTime.Minutes,
                                            totalTime.Seconds,
                                            totalTime.Milliseconds);
                LogManager.AddRecoveryComplateLog(myConifg, RecoveryTotalTime);
                return myConifg.ExecuteResult;
            }
            catch (System.Exception ex)
            {
                // On any exception the temp data is left in place, the config is marked Failed
                // when it exists, and both the message and the full exception text are logged.
                ExceInfo = ex;
                if (myConifg != null)
                    myConifg.ExecuteResult= Model.ExecuteResults.Failed;
                string content = string.Format(Resources.L_030, ex.Message, ex.ToString());
                LogManager.AddRecoveryExceptionLog(myConifg, content);
                return Model.ExecuteResults.Failed;
            }
        }

        //本地备份文件恢复
        private void LocalFileRecovery(Model.MRecoveryConfig myConfig)
        {
            RecoveryAbstract recovery = null;
            // A local full recovery always overwrites; otherwise tables are compared by key.
            if (myConfig.IsFullRecovery)
                recovery = new CoverRecovery();
            else
                recovery = new IntelligentRecovery();
            recovery.LogManager = LogManager;
            recovery.RecoveryConfig = myConfig;
            recovery.Start();
        }

        //远程备份文件恢复
        private void RemoteFileRecovery(Model.MRecoveryConfig myConifg)
        {
            LogManager.AddProccessLogContent(Resources.L_213,
                Model.BizLogTypes.BizNormal);
            // Validation and download happen before ExecuteDataRecovery, so the recovery
            // parameters are set only while restoring.
            ValidateRemoteFile(myConifg.RemoteFiles);
            
            List<Model.MBackupFile> myCollection = DownloadBackupFile(myConifg.RemoteFiles);

            ExecuteDataRecovery(delegate
            {
                BeginRecoveryRemoteFile(myConifg, myCollection);
            });
        }

        //下载备份文件
        private List<Model.MBackupFile> DownloadBackupFile(List<Model.MBackupFile> myCollection)
        {
            List<Model.MBackupFile> hasDownload = new List<Model.MBackupFile>();
            DownloadManage downloadManager = new DownloadManage();
            // Iterating from the end reverses the order: for an input of increment B, increment A,
            // full, the files are downloaded and returned as full, A, B.
            for (int index = myCollection.Count - 1; index >= 0; index--)
            {
                LogManager.AddProccessLogContent(
                    string.Format(Resources.L_219, myCollection[index].FileName), Model.BizLogTypes.BizNormal);
                           
                downloadManager.DownloadBackupFile(myCollection[index]);
                hasDownload.Add(myCollection[index]);
            }
            return hasDownload;
        }

        //还原下载文件
        private void BeginRecoveryRemoteFile(Model.MRecoveryConfig myConfig, List<Model.MBackupFile> myCollection)
        {
            RecoveryAbstract recovery = null;
            foreach (Model.MBackupFile model in myCollection)
            {
                //如果为本地全覆盖恢复，并且备份文件为全量包才启用全覆盖恢复
                myConfig.BackupFilePath = model.FilePath;
                if (myConfig.IsFullRecovery && model.IsFullPackage)
                    recovery = new CoverRecovery();
                else
                    recovery = new IntelligentRecovery();
                recovery.LogManager = LogManager;
                recovery.RecoveryConfig = myConfig;
                recovery.Start();
            }
        }

        //验证远程备份文件
        private void ValidateRemoteFile(List<Model.MBackupFile> myCollection)
        {
            // A null or empty list is rejected first, because the last-element check that follows
            // would otherwise index out of range.
            if (myCollection == null || myCollection.Count == 0)
                throw new DataManageException(Resources.H_021, ExceptionType.Business);
            //如果最后一积备份包不为全量包，退出
            if (!myCollection[myCollection.Count - 1].IsFullPackage)
                throw new DataManageException(Resources.H_022, ExceptionType.Business);
        }

        //执行数据恢复
        private void ExecuteDataRecovery(AnonymityEventHandle myDelegate)
        {
            try
            {
                //set database params
                m_ParamsManager.BeginRecovery(m_LoclParams);
                myDelegate();                
            }
            finally
            {
                // EndRecovery runs in finally, so it is called on the parameters even when the
                // restore throws.
                m_ParamsManager.EndRecovery(m_LoclParams);
            }
        }

        //是否允许恢复数据
        private void ValidateEnableRecovery()
        {
            m_LoclParams = m_ParamsManager.GetRecoveryParams();
            // Unlocked parameters pass. A lock taken less than an hour ago blocks the run: one 30
            // minutes old throws, while one 90 minutes old lets the run proceed.
            if (m_LoclParams.ParamsValue == Bll.Properties.Constraint.PARAMS_UNLOCK)
                return;
            if ((DateTime.Now - m_LoclParams.LockTime).TotalHours < 1)
            {
                throw new DataManageException(Resources.H_023, ExceptionType.Business);
            }
        }

        //清空临时文件数据
        private void ClearRecoveryTempData()
        {
            // Removes the whole cache root recursively; it is reached only after a successful
            // restore.
            if (Directory.Exists(RunConfig.CacheRootDirecory))
                Directory.Delete(RunConfig.CacheRootDirecory, true);
        }

        #region Instance properties
        public Exception ExceInfo
        {
            get; private set;
        }

        public BackupLogManage LogManager
        { get; set; }
        public string RecoveryTotalTime { get; set; }
        #endregion
    }
}
