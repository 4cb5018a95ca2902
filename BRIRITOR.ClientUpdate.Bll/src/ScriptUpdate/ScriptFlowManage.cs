/*
 * Upgrades database scripts from the version stored in an upgrade-params row up to a target
 * version. MAppConfig reads and saves that row, and ScriptDownload fetches and holds the script
 * bodies. A client downloads the missing scripts, claims the row by stamping LockTime, rereads the
 * version, runs each script in order, and then writes the new version back, which also clears the
 * lock. For SQLite with extra user databases, each user database is upgraded first by temporarily
 * swapping the config's BizDBHelper. Failures clear the lock and delete the temporary script
 * directory before rethrowing.
 */
using System;
using System.Linq;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Bll.FileDownload;
using BRIRITOR.NetLibrary;
using System.Threading;

namespace BRIRITOR.ClientUpdate.Bll.ScriptUpdate
{
    internal class ScriptFlowManage
    {
        private BUpgradeLogManage m_LogManager;

        /// <summary>
        /// Shared configuration whose BizDBHelper is swapped to each user database inside the loops
        /// below, so every call there reads and writes that database.
        /// </summary>
        private MAppConfig m_AppConfig;

        /// <summary>
        /// Holds the downloaded scripts that ExecUpdateScript later fetches by version number, so
        /// downloading or importing must come before execution.
        /// </summary>
        private ScriptDownload m_Downloader;

        public ScriptFlowManage(BUpgradeLogManage logManager,MAppConfig appConfig) 
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
            // Cleared here so the flag turns true only when BeginUpdateFlow finds a newer version.
            m_AppConfig.IsUpdateScript = false;
            m_Downloader = new ScriptDownload(appConfig);
        }
        #region 判断升级脚本
        /// <summary>
        /// 是否需要升级脚本
        /// </summary>
        /// <param name="latestVersion"></param>
        /// <param name="localVersion"></param>
        /// <returns></returns>
        public bool JudgeNeedUpgradeScript(int latestVersion, out int localVersion)
        {
            // With no business database, localVersion is reported as 9999 and no upgrade is
            // requested.
            if (m_AppConfig.BizDBHelper == null)
            {
                localVersion = 9999;
                return false;
            }
            MUpgradeParams scriptModel = m_AppConfig.GetScriptParams();
            localVersion = int.Parse(scriptModel.ParamsValue);
            // Takes the lowest version across the main and user databases; for example, main 12
            // and users 10 and 14 give 10, so a latest version of 11 returns true.
            if (m_AppConfig.UserDBHelpers != null && m_AppConfig.UserDBHelpers.Count > 0)
            {
                EntityExecute oldExecute = m_AppConfig.BizDBHelper;
                foreach (EntityExecute helper in m_AppConfig.UserDBHelpers)
                {
                    m_AppConfig.ChangeBizHelper(helper);
                    scriptModel = m_AppConfig.GetScriptParams();
                    localVersion = Math.Min(localVersion,int.Parse(scriptModel.ParamsValue));//获取最小的版本
                }
                // Puts the main database helper back after the loop leaves the last user database
                // selected.
                m_AppConfig.ChangeBizHelper(oldExecute);
            }
            if (latestVersion <= localVersion)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 下载脚本
        /// <summary>
        /// 下载脚本
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="myLocalVersion"></param>
        /// <param name="latestVersion"></param>
        public void DownloadScript(string baseUrl, int myLocalVersion, int latestVersion)
        {
            if (String.IsNullOrEmpty(baseUrl))
                throw new ClientUpdateException(ExceptionTypes.Argument, Resources.H_564);
            try
            {
                m_Downloader.SetDownloadBaseUrl(baseUrl);
                // The range starts one past the local version; for example, local 7 and latest 9
                // download versions 8 and 9.
                m_Downloader.Download(myLocalVersion + 1, latestVersion);
            }
            catch (Exception e)
            {
                // Removes partly downloaded scripts so a later attempt starts from an empty
                // directory.
                BConfigInfo.DeleteDirectory(m_AppConfig.ScriptTempDir);
                throw e;
            }
        }


        /// <summary>
        /// 导入脚本
        /// </summary>
        /// <param name="myLocalVersion"></param>
        /// <param name="latestVersion"></param>
        public void ImportScript(int myLocalVersion, int latestVersion)
        {
            // Uses the same range as DownloadScript, starting one past the local version.
            m_Downloader.Import(myLocalVersion + 1, latestVersion);
         }

        #endregion

        #region 执行升级流程
        /// <summary>
        /// 升级脚本
        /// </summary>
        /// <param name="myLatestVersion"></param>
        public bool UpdateScript(int myLatestVersion)
        {
            MUpgradeParams scriptParams = null;
            try
            {
                return BeginUpdateFlow(myLatestVersion,out scriptParams,null);
            }
            catch (Exception ex)
            {
                // scriptParams is set once the lock has been tried. Writing back its current
                // version also clears LockTime.
                if (scriptParams != null)
                {
                    int myLocalVersion = int.Parse(scriptParams.ParamsValue);
                    UpdateScriptVersion(scriptParams, myLocalVersion);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as UpdateScript, but the scripts are downloaded from baseUrl inside the flow,
        /// before the lock is claimed.
        /// </summary>
        public bool UpdateScriptByCode(string baseUrl, string latestVersion)
        {
           if (String.IsNullOrEmpty(baseUrl))
             throw new ClientUpdateException(ExceptionTypes.Argument, Resources.H_564);
            MUpgradeParams scriptParams = null;
            try
            {
                // A malformed version string throws here while scriptParams is still null, so the
                // catch only deletes the temporary directory.
                int myLatestVersion = int.Parse(latestVersion);
                return BeginUpdateFlow(myLatestVersion, out scriptParams,
                    delegate(int startVersion, int endVersion)
                    {
                        // This callback receives the range already shifted one past the stored
                        // version.
                        string msg = string.Format(Resources.H_403, m_AppConfig.AppTitle, startVersion, endVersion);
                        m_LogManager.AddProccessLogContent(msg, LogStates.Info);
                        m_Downloader.SetDownloadBaseUrl(baseUrl);
                        m_Downloader.Download(startVersion, endVersion);
                        // The download counts for 5 progress units, and script execution supplies
                        // the other 5.
                        m_LogManager.AddProgressValue(5, BlockTypes.Main);
                        m_LogManager.AddProccessLogContent(string.Format(Resources.H_404, m_AppConfig.AppTitle), LogStates.Info);
                    });
            }
            catch (Exception ex)
            {
                // Null when the failure came before the lock attempt, such as during download, so
                // the lock row is left as it is.
                if (scriptParams != null)
                {
                    int startVersion = int.Parse(scriptParams.ParamsValue);
                    UpdateScriptVersion(scriptParams, startVersion);
                }
                BConfigInfo.DeleteDirectory(m_AppConfig.ScriptTempDir);
                throw ex;
            }
        }
        #endregion

        #region 升级冲突处理
        /// <summary>
        /// 判断锁定时间是否还存在
        /// </summary>
        /// <returns></returns>
        private bool JudgeEnableUpdate(MUpgradeParams myScriptModel)
        {
            // A LockTime stamped within the last LockMin minutes means another client holds the
            // row, while DateTime.MinValue (a cleared lock) always counts as free.
            if ((DateTime.Now - myScriptModel.LockTime).TotalMinutes > BConfigInfo.LockMin)
            {
                // Claims the row by stamping the current time, which makes other clients wait.
                myScriptModel.LockTime = DateTime.Now;
                m_AppConfig.UpdateUpgradeParams(myScriptModel);
                return true;
            }
            else
                return false;
        }

        #endregion

        #region 区分执行表和用户表
        /// <summary>
        /// 开始执行脚本升级
        /// </summary>
        /// <param name="startVersion"></param>
        /// <param name="endVersion"></param>
        private void ExecUpdateScript(int startVersion, int endVersion, float totalBlock)
        {
            BUpdateResultLog.BeginScriptUpdate(startVersion, endVersion);
            // Progress is split evenly per script; for example, 5 units over versions 3 to 7 gives
            // 1 unit each.
            float curBlock = totalBlock / (endVersion - startVersion + 1);
            ScriptExecute scriptExecuter = new ScriptExecute(m_AppConfig);
            for (int i = startVersion; i <= endVersion; i++)
            {
                // Each version from startVersion to endVersion must already be held by the
                // downloader.
                MScriptInfo script = m_Downloader.GetScriptModel(i);
                scriptExecuter.ExecuteSql(script.ScriptBody);
                m_LogManager.AddProgressValue(curBlock, BlockTypes.Main);
            }
        }

        /// <summary>
        /// 更新脚本版本号
        /// </summary>
        /// <param name="lastedVersion"></param>
        private void UpdateScriptVersion(MUpgradeParams myScriptModel, int lastedVersion)
        {
            myScriptModel.ParamsValue = lastedVersion.ToString();
            myScriptModel.ModifyTime = DateTime.Now;
            // MinValue releases the lock, so other clients can proceed at once.
            myScriptModel.LockTime = DateTime.MinValue;
            // Saves through whichever BizDBHelper is current, so inside ExecUserScriptUpdate the
            // version lands in the user database being upgraded.
            m_AppConfig.BizDBHelper.UpdateModel(myScriptModel);
        }

        /// <summary>
        /// 是否需要升级脚本
        /// </summary>
        /// <returns></returns>
        private bool IsNeedUpdateScript(int myLatestVersion, out MUpgradeParams myScriptParams)
        {
            myScriptParams = m_AppConfig.GetScriptParams();
            int myLocalVersion = int.Parse(myScriptParams.ParamsValue);
            bool isNeed = myLatestVersion > myLocalVersion;
            return isNeed;
        }

        /// <summary>
        /// Tries to claim the lock up to count times, waiting three minutes between tries; with 3,
        /// tries happen at about 0, 3 and 6 minutes. A count of zero or less returns true without
        /// stamping the row.
        /// </summary>
        private bool CycleJudgeEnableUpdate(ref MUpgradeParams myScriptModel,int count)
        {
            int currentCount = 1;
            bool isEnable = true;
            while (currentCount <= count)
            {
                isEnable = JudgeEnableUpdate(myScriptModel);
                if (isEnable)
                    break;
                if (currentCount == count)
                    m_LogManager.AddProccessLogContent(Resources.H_406, LogStates.Failure);
                else
                {
                    m_LogManager.AddProccessLogContent(String.Format(Resources.H_405, 3), LogStates.Info);
                    Thread.Sleep(180000);
                }
                // Rereads the row after each failed try so the caller sees the version written by
                // the client that held the lock.
                myScriptModel = m_AppConfig.GetScriptParams();
                currentCount++;
            }
            return isEnable;
        }

        /// <summary>
        /// 启动升级流程
        /// </summary>
        /// <param name="myLatestVersion"></param>
        /// <returns></returns>
        private bool BeginUpdateFlow(int myLatestVersion,out MUpgradeParams myScriptParams,DownloadScriptEventHandle downloadMethod)
        {
            bool isNeedUpdate = IsNeedUpdateScript(myLatestVersion, out myScriptParams);
            if (!isNeedUpdate)
            {
                // The already-current message is logged only when no download step is given.
                if (downloadMethod == null)
                    m_LogManager.AddProccessLogContent(string.Format(Resources.H_402, m_AppConfig.AppTitle), LogStates.Info);
                // Adds the same 10 progress units the full path would add, so the bar completes
                // either way.
                m_LogManager.AddProgressValue(10, BlockTypes.Main);
                return true;
            }
            m_AppConfig.IsUpdateScript = true;
            int myLocalVersion = int.Parse(myScriptParams.ParamsValue);
            myLocalVersion++; 
            MUpgradeParams lockParams = myScriptParams;
            // Kept null during download so the callers' catch blocks do not write back the row and
            // clear a lock this client has not claimed yet.
            myScriptParams = null;
            if (downloadMethod != null) //下载Script
                downloadMethod(myLocalVersion, myLatestVersion);
            // Returns false only when the lock could not be claimed after three tries.
            bool isEnableUpdate = CycleJudgeEnableUpdate(ref lockParams, 3);
            myScriptParams = lockParams;
            if (!isEnableUpdate)
                return false;
            // Recomputed from the reread row because another client may have upgraded meanwhile;
            // for example, a first read of 7 raised to 9 by another client gives start 10, which
            // is past a latest of 9.
            myLocalVersion = int.Parse(myScriptParams.ParamsValue) + 1;
            if (myLocalVersion > myLatestVersion)
            {
                // Writes back the unchanged version only to clear this client's lock.
                UpdateScriptVersion(myScriptParams, myLocalVersion - 1);
                BConfigInfo.DeleteDirectory(m_AppConfig.ScriptTempDir);
                return true;
            }
            ExecScriptUpdate(myLocalVersion, myLatestVersion, myScriptParams);
            BConfigInfo.DeleteDirectory(m_AppConfig.ScriptTempDir);
            m_LogManager.AddProccessLogContent(string.Format(Resources.H_408, m_AppConfig.AppTitle), LogStates.Info);
            return true;
        }

        private void ExecScriptUpdate(int myLocalVersion, int myLatestVersion, MUpgradeParams myScriptParams)
        {
            try
            {
                // User databases are handled separately only for SQLite with at least one user
                // database; otherwise all 5 units go to the main database.
                if (m_AppConfig.BizDBType != DatabaseTypes.SQLite || m_AppConfig.UserDBHelpers == null || m_AppConfig.UserDBHelpers.Count == 0)
                {
                    ExecUpdateScript(myLocalVersion, myLatestVersion, 5f);//执行升级
                    UpdateScriptVersion(myScriptParams, myLatestVersion);
                }
                else
                {
                    // User databases are upgraded before the main row advances, and each side gets
                    // 2.5 units.
                    ExecUserScriptUpdate(myLatestVersion);
                    ExecUpdateScript(myLocalVersion, myLatestVersion, 2.5f);//执行升级
                    UpdateScriptVersion(myScriptParams, myLatestVersion);
                }
            }
            catch (Exception)
            {
                // Clears the lock but keeps the old version, so the next attempt reruns from the
                // last recorded version.
                myScriptParams.LockTime = DateTime.MinValue;
                m_AppConfig.UpdateUpgradeParams(myScriptParams);
                throw;
            }
        }

        /// <summary>
        /// 执行用户脚本
        /// </summary>
        /// <param name="myLatestVersion"></param>
        private void ExecUserScriptUpdate(int myLatestVersion)
        {
            EntityExecute oldBizHelper = m_AppConfig.BizDBHelper;
            try
            {
                // The 2.5 units are split per user database; for example, 2 databases get 1.25
                // each, further divided per script.
                float totalBlock = 2.5f / m_AppConfig.UserDBHelpers.Count;
                foreach (EntityExecute helper in m_AppConfig.UserDBHelpers)
                {
                    m_AppConfig.ChangeBizHelper(helper);
                    MUpgradeParams myScriptParams = m_AppConfig.GetScriptParams();
                    int myLastJudgeVersion = int.Parse(myScriptParams.ParamsValue) + 1;
                    if (myLastJudgeVersion > myLatestVersion)//考虑是否比最新的脚本版本小，之前在第一次验证完之后，发现版本低于最新脚本版本，才去执行的更新
                        continue;
                    ExecUpdateScript(myLastJudgeVersion, myLatestVersion, totalBlock);
                    UpdateScriptVersion(myScriptParams, myLatestVersion);
                }
            }
            catch (Exception ex)
            {
                // The catch runs before the finally, so the database name reported is the failing
                // user database.
                string message = String.Format(Resources.H_516,m_AppConfig.BizDBHelper.DbHelper.Connection.Database, ex.Message);
                throw new ClientUpdateException(message,ex,ExceptionTypes.BizDeal);
            }
            finally
            {
                // Always restores the main helper, so later version writes in ExecScriptUpdate go
                // to the main database.
                m_AppConfig.ChangeBizHelper(oldBizHelper);
            }
        }
        #endregion

        #region 内部类
        /// <summary>
        /// Callback run by BeginUpdateFlow to fetch scripts for the inclusive range from
        /// startVersion to endVersion before the lock is claimed.
        /// </summary>
        private delegate void DownloadScriptEventHandle(int startVersion,int endVersion);
        #endregion
    }
}
