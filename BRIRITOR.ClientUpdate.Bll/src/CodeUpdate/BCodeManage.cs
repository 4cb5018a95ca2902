/*
 * Decides whether a downloaded code package may be applied to this client, then applies it to the
 * business database. BeginImportCode runs the eligibility chain in IsEnableUpdate and then calls
 * BeginUpdateCode. BeginUpdateCode takes a database lock with retries, hands the tables to
 * BCodeUpdate, writes the new version into the code params row and deletes the temporary
 * directory. When Oracle has user databases, BCodeUpdate runs once per user database and once more
 * on the main helper. The lock lives in the LockTime of the code params row: a recent time blocks
 * other runs and DateTime.MinValue frees it, and both the success and failure paths of
 * ExecCodeUpgrade write it back.
 */
using System;
using System.Threading;
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.IO;
using BRIRITOR.Log;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    class BCodeManage
    {
        /// <summary>
        /// Passed into every BCodeUpdate created here, and receives every progress value and log
        /// line this class writes.
        /// </summary>
        private BUpgradeLogManage m_LogManager;
        /// <summary>
        /// Also passed into every BCodeUpdate. ExecUserDBCodeUpgrade temporarily swaps its
        /// BizDBHelper, so those updaters work on whichever database is current at that moment.
        /// </summary>
        private BRIRITOR.ClientUpdate.Bll.Model.MAppConfig m_AppConfig;

        public BCodeManage(BUpgradeLogManage logManager, BRIRITOR.ClientUpdate.Bll.Model.MAppConfig appConfig)
        {
            this.m_LogManager = logManager;
            this.m_AppConfig = appConfig;
        }


        /// <summary>
        /// True only when the last IsEnableUpdate call stopped at the assembly version check; it is
        /// reset at the start of each call.
        /// </summary>
        public bool IsCodeUpgradeWarning
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the formatted message for that assembly warning, and is empty otherwise.
        /// </summary>
        public string CodeUpgradeWarningInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Entry point for a code package. When the package is not applicable, the temp package
        /// directory is removed and progress advances by 80, the same share ExecCodeUpgrade spends
        /// on a code file, so overall progress matches whether or not the import runs. Returns None
        /// when skipped, Success when the update finished, and Failure only when the database lock
        /// could not be taken.
        /// </summary>
        public BRIRITOR.ClientUpdate.Model.ExecResultTypes BeginImportCode(BRIRITOR.ClientUpdate.Bll.Model.MUpgradeInfo myModel)
        {
            bool isOk = this.IsEnableUpdate(myModel.CodeInfo, true);
            if (isOk == false)
            {
                BConfigInfo.DeleteDirectory(BConfigInfo.PackageTempDir);
                this.m_LogManager.AddProgressValue(80f); 
                return ExecResultTypes.None;
            }
            // Logs the step from the client's current code version to the package's version before
            // any work starts.
            this.m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_480,
                    this.m_AppConfig.CodeVersion, myModel.CodeInfo.CodeVersion), LogStates.Info);
            isOk = this.BeginUpdateCode(myModel.CodeInfo, true);
            if (isOk)
            {
                this.m_LogManager.AddComplateLog(Properties.Resources.H_478);
                return ExecResultTypes.Success;
            }
            return ExecResultTypes.Failure;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails: newer version,
        /// client assembly version, area, organization and, when isJudgeScript is set, script
        /// version. The "nothing newer" case is logged as completion; every other rejection is
        /// logged as a failure, and only the assembly rejection sets the warning properties.
        /// </summary>
        public bool IsEnableUpdate(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeInfo, bool isJudgeScript)
        {
            // Clearing these first keeps a warning from an earlier call from carrying into this
            // one.
            this.IsCodeUpgradeWarning = false;
            CodeUpgradeWarningInfo = string.Empty;
            bool isOk = this.IsNeedUpgradeCode(myCodeInfo);
            if (isOk == false)
            {
                this.m_LogManager.AddComplateLog(Properties.Resources.H_452);
                return isOk;
            }
            isOk = this.JudgeUpgradeByAssembly(myCodeInfo);
            if (isOk == false)
            {
                this.IsCodeUpgradeWarning = !isOk;
                CodeUpgradeWarningInfo = string.Format(Properties.Resources.H_471, myCodeInfo.AssemblyVesion);
                this.m_LogManager.AddProccessLogContent(CodeUpgradeWarningInfo, LogStates.Failure);
                return isOk;
            }

            isOk = this.JudgeApplyArea(myCodeInfo);
            if (isOk == false)
            {
                string error = string.Format(Properties.Resources.H_479, myCodeInfo.AreaCode);
                this.m_LogManager.AddProccessLogContent(error, LogStates.Failure);
                return isOk;
            }

            isOk = this.JudgeApplyOrg(myCodeInfo);
            if (isOk == false)
            {
                string error = string.Format(Properties.Resources.H_482, myCodeInfo.OrgCode);
                this.m_LogManager.AddProccessLogContent(error, LogStates.Failure);
                return isOk;
            }

            if (isJudgeScript)
            {
                isOk = this.JudgeScriptVerson(myCodeInfo);
                if (isOk == false)
                {
                    this.m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_481, myCodeInfo.ScriptVersion), LogStates.Failure);
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Takes the lock, runs the upgrade between BUpdateResultLog.BeginCodeUpdate and
        /// EndCodeUpdate, then deletes the directory the package came from. Returns false only when
        /// the lock stays taken after every retry; an exception from ExecCodeUpgrade propagates
        /// without reaching EndCodeUpdate or the cleanup.
        /// </summary>
        public bool BeginUpdateCode(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList, bool isCodeFile)
        {
            BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel = null;
            bool isOk = this.IsEnableUpdateCode(out myCodeModel);
            if (isOk == false)
            {
                //不符合更新条件
                this.m_LogManager.AddProccessLogContent(Properties.Resources.H_406, LogStates.Failure);
                return false;
            }
            // isCodeFile picks the log message here, the progress share in ExecCodeUpgrade, and
            // which directory is removed afterwards: PackageTempDir for a code file, CodeTempDir
            // otherwise.
            if (isCodeFile)
                this.m_LogManager.AddProccessLogContent(Properties.Resources.H_344, LogStates.Info);
            else
                this.m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_458, this.m_AppConfig.AppTitle), LogStates.Info);
            BUpdateResultLog.BeginCodeUpdate(myCodeList, this.m_AppConfig, isCodeFile);
            ExecCodeUpgrade(myCodeList, myCodeModel, isCodeFile); //开始执行数据更新
            BUpdateResultLog.EndCodeUpdate();

            if (isCodeFile)
                BConfigInfo.DeleteDirectory(BConfigInfo.PackageTempDir);
            else
                BConfigInfo.DeleteDirectory(this.m_AppConfig.CodeTempDir);
            return true;
        }

        private void ExecCodeUpgrade(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList,
            BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel, bool isCodeFile)
        {
            // A code file gets a progress share of 80 and anything else 20. Example: Oracle with
            // four user databases and a code file gives 40 split into 10 per user database, then
            // 40 for the main helper.
            float totalBlock = isCodeFile ? 80f: 20f;
            try
            {
                // A single pass on the current BizDBHelper is used unless the business database is
                // Oracle and at least one user database helper is configured.
                if (this.m_AppConfig.BizDBType != DatabaseTypes.Oracle || this.m_AppConfig.UserDBHelpers == null
                    || this.m_AppConfig.UserDBHelpers.Count == 0)
                {
                    BCodeUpdate myCodeUpdate = new BCodeUpdate(this.m_LogManager, this.m_AppConfig);
                    myCodeUpdate.BeginUpdate(myCodeList, isCodeFile, totalBlock);

                    //更新文件数
                    this.UpdateCodeVersion(myCodeModel, myCodeList.CodeVersion);
                }
                else
                {
                    //SQLSERVER 是库级别的用户，每个用户执行顺序是不一样的 Oracle 是org级别 所以针对这种特殊处理下
                    ExecUserDBCodeUpgrade(myCodeList, myCodeModel, isCodeFile, totalBlock / 2f);
                    BCodeUpdate myCodeUpdate = new BCodeUpdate(this.m_LogManager, this.m_AppConfig);
                    myCodeUpdate.BeginUpdate(myCodeList, isCodeFile, totalBlock / 2f);
                    //更新文件版本数
                    this.UpdateCodeVersion(myCodeModel, myCodeList.CodeVersion); 
                }
            }
            catch (System.Exception ex)
            {
                // Saving the reset lock before rethrowing lets a later run acquire it at once
                // instead of waiting out LockMin.
                myCodeModel.LockTime = DateTime.MinValue; //设置成可用
                this.m_AppConfig.UpdateUpgradeParams(myCodeModel);
                throw ex;
            }
        }

        /// <summary>
        /// Runs the update once per user database by swapping that database in as the app config's
        /// BizDBHelper. The new version is recorded in that database's own code params row, which
        /// is fetched after the switch.
        /// </summary>
        private void ExecUserDBCodeUpgrade(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList, BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel, bool isCodeFile, float totalBlock)
        {
            EntityExecute tempHelper = this.m_AppConfig.BizDBHelper;
            try
            {
                // Each user database gets an equal part of the share; for example, 40 over 4
                // databases gives 10 each.
                float myValue = totalBlock / this.m_AppConfig.UserDBHelpers.Count;

                foreach (EntityExecute entityExecute in this.m_AppConfig.UserDBHelpers)
                {
                    this.m_AppConfig.ChangeBizHelper(entityExecute);
                    BCodeUpdate myCodeUpdate = new BCodeUpdate(this.m_LogManager, this.m_AppConfig);
                    myCodeUpdate.BeginUpdate(myCodeList, isCodeFile, myValue);
                    BRIRITOR.ClientUpdate.Model.MUpgradeParams params_model = this.m_AppConfig.GetCodeParams();
                    this.UpdateCodeVersion(params_model, myCodeList.CodeVersion); //更新文件版本数
                }
            }
            catch (System.Exception ex)
            {
                // The catch runs before the finally, so the database named here is the one whose
                // update failed, not the restored original.
                string error = string.Format(Properties.Resources.H_516, this.m_AppConfig.BizDBHelper.DbHelper.Connection.Database, ex.Message);
                throw new ClientUpdateException(error, ex, ExceptionTypes.BizDeal);
            }
            finally
            {
                // Restoring the original helper here means the main pass in ExecCodeUpgrade, and
                // anything after a failure, use the original helper again.
                this.m_AppConfig.ChangeBizHelper(tempHelper);
            }
        }

        /// <summary>
        /// Stores the new version and clears the lock in the same update, so a successful run also
        /// releases the lock taken by JudgeEnableUpdate.
        /// </summary>
        private void UpdateCodeVersion(BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel, string lastedVersion)
        {
            myCodeModel.ParamsValue = lastedVersion;
            myCodeModel.ModifyTime = DateTime.Now;
            myCodeModel.LockTime = DateTime.MinValue;
            this.m_AppConfig.BizDBHelper.UpdateModel(myCodeModel);
        }

        /// <summary>
        /// Tries up to three times to take the lock, rereading the params row each time and waiting
        /// 180000 ms (three minutes) after each refusal. On success, myCodeModel holds the row
        /// whose LockTime was just set.
        /// </summary>
        private bool IsEnableUpdateCode(out BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel)
        {
            myCodeModel = null;
            bool isOk = false;
            for (int mm = 0; mm < 3; mm++)
            {
                //从数据库获取代码信息
                myCodeModel = this.m_AppConfig.GetCodeParams();
                isOk = this.JudgeEnableUpdate(myCodeModel);
                if (isOk == false)
                {
                    this.m_LogManager.AddProccessLogContent(
                        string.Format(Properties.Resources.H_457, 3), LogStates.Info);
                    Thread.Sleep(180000); // 3分钟后再试
                }
                else
                    break;
            }
            return isOk;
        }

        /// <summary>
        /// The lock counts as free when LockTime is more than BConfigInfo.LockMin minutes old;
        /// MinValue is always that old. Taking the lock writes the current time back. Example: with
        /// LockMin 30, a LockTime set 10 minutes ago gives 10 &gt; 30 false, so the caller waits.
        /// </summary>
        private bool JudgeEnableUpdate(BRIRITOR.ClientUpdate.Model.MUpgradeParams myCodeModel)
        {
            if ((DateTime.Now - myCodeModel.LockTime).TotalMinutes > BConfigInfo.LockMin)
            {
                myCodeModel.LockTime = DateTime.Now;
                this.m_AppConfig.UpdateUpgradeParams(myCodeModel);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null means there is no package data. CodeVersion must parse as an integer or int.Parse
        /// throws, and only a strictly higher number qualifies: 105 against a client at 104
        /// upgrades, while 104 does not.
        /// </summary>
        private bool IsNeedUpgradeCode(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList)
        {
            if (myCodeList == null) return false;

            int newVersion = int.Parse(myCodeList.CodeVersion);
            if (newVersion <= this.m_AppConfig.CodeVersion) return false;

            return true;
        }

        private bool JudgeUpgradeByAssembly(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeInfo)
        {
            if (string.IsNullOrEmpty(myCodeInfo.AssemblyVesion)) return true;

            Version assVersion = new Version(myCodeInfo.AssemblyVesion);
            Version myVersion = new Version(this.m_AppConfig.ClientVersion);
            if (assVersion > myVersion) return false;

            return true;
        }

        /// <summary>
        /// Trailing zeros mark a region prefix: package area 110000 trims to 11, so client areas
        /// 110105 and 110000 both match while 120101 does not. An area of all zeros trims to empty
        /// and matches every client.
        /// </summary>
        private bool JudgeApplyArea(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList)
        {
            if (string.IsNullOrEmpty(myCodeList.AreaCode)) return true;

            string areaCode = myCodeList.AreaCode.TrimEnd('0');
            if (this.m_AppConfig.BizSoftware.AreaCode.StartsWith(areaCode)) return true;

            return false;
        }

        /// <summary>
        /// Applies the same prefix rule as JudgeApplyArea to the organization code: trailing zeros
        /// are dropped and the client's OrgCode must start with what remains.
        /// </summary>
        private bool JudgeApplyOrg(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList)
        {
            if (string.IsNullOrEmpty(myCodeList.OrgCode)) return true;

            string orgCode = myCodeList.OrgCode.TrimEnd('0');
            if (this.m_AppConfig.BizSoftware.OrgCode.StartsWith(orgCode)) return true;

            return false;
        }

        /// <summary>
        /// Refuses the package when it needs a higher script version than the one stored in the
        /// database script params, e.g. package 12 against a stored 10. Both values must parse as
        /// integers.
        /// </summary>
        private bool JudgeScriptVerson(BRIRITOR.ClientUpdate.Model.MCodeTableCollection myCodeList)
        {
            if (string.IsNullOrEmpty(myCodeList.ScriptVersion)) return true;

            BRIRITOR.ClientUpdate.Model.MUpgradeParams paramsModel = this.m_AppConfig.GetScriptParams();
            int codeScriptVesion = int.Parse(myCodeList.ScriptVersion);
            int appScriptVersion = int.Parse(paramsModel.ParamsValue);
            if (codeScriptVesion > appScriptVersion) return false;

            return true;
        }
    }
}
