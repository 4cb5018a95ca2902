/*
 * Reads and writes backup settings through a private BParamsManage. Each method looks up a named
 * business parameter (an MRunParam) by id and a second string argument, converts its text value,
 * and writes changes back with UpdateBizParam. Integer settings are stored with ToString and read
 * back with GetIntValue. A recovery lock is kept in the "Recovery" parameter: GetRecoveryParams
 * fetches it, BeginRecovery sets it to the yes string with the current time, and EndRecovery
 * resets it to the no string with DateTime.MinValue. The space-query flag works by presence alone:
 * AddSpaceQuerySign creates "IsNeedQuerySpate" to mark the query as done, and DeleteSpaceQuerySign
 * removes it to request a new one.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.CysaRel.LocalConfig;

namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 备份逻辑层的本地配置
    /// </summary>
    public sealed class BLocalParamsManage : ILocalParamsManage
    {
        #region Fields
        /// <summary>
        /// Created once in the constructor; every method reads or writes its parameters through
        /// this instance.
        /// </summary>
        private BParamsManage m_ParamsManager;

        #endregion

        #region Methods
        /// <summary>
        /// 初始化类 型 Bll.BLocalParamsManage
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BLocalParamsManage()
        {
            m_ParamsManager = new BParamsManage();
        }

        /// <summary>
        /// 获得将保存在服务器上的备份数量
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAutoBackupCount()
        {
            // GetIntValue is called on the result directly, so this relies on GetBizParam
            // returning a model for this id.
            MRunParam myModel = m_ParamsManager.GetBizParam("AutoBakFolderMaxCount", SR.BizAlias, true);
            return myModel.GetIntValue();
        }

        /// <summary>
        /// 更新将保存在服务器上的备份数量
        /// </summary>
        /// <param name="myCount"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAutoBackupCount(int myCount)
        {
            MRunParam myModel = m_ParamsManager.GetBizParam("AutoBakFolderMaxCount", SR.BizAlias, true);
            // Stored as the decimal text of the count, e.g. 5 becomes "5", which
            // GetAutoBackupCount reads back. FileManage.ClearFile uses this count to keep only the
            // newest auto-backup files.
            myModel.ParamsValue = myCount.ToString();
            m_ParamsManager.UpdateBizParam(myModel, true);
        }

        /// <summary>
        /// 获得备份保留的日志的天数
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxLogDays()
        {
            // Same read pattern as GetAutoBackupCount, but looked up under SR.BackupLogAlias
            // instead of SR.BizAlias.
            MRunParam myModel = m_ParamsManager.GetBizParam("MaxLogDays", SR.BackupLogAlias, true);
            return myModel.GetIntValue();
        }

        /// <summary>
        /// 更新备份保留的日志的天数
        /// </summary>
        /// <param name="myCount"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateMaxLogDays(int myCount)
        {
            MRunParam myModel = m_ParamsManager.GetBizParam("MaxLogDays", SR.BackupLogAlias, true);
            myModel.ParamsValue = myCount.ToString();
            m_ParamsManager.UpdateBizParam(myModel, true);
        }

        /// <summary>
        /// 是否仅管理员允许使用
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsOnlyAdminUsing()
        {
            MRunParam myModel = m_ParamsManager.GetBizParam("IsOnlyAdmin", SR.YesString, true);
            // Only an exact, case-sensitive match with SR.YesString counts as true; a missing
            // parameter or any other value gives false.
            if (myModel == null || myModel.ParamsValue != SR.YesString) return false;
            else return true;
        }

        /// <summary>
        /// 获得本地配置
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MConfigInfo GetConfigInfo()
        {
            // Returns the MRunParam models themselves rather than converted values, so a caller
            // can edit their ParamsValue and pass the same object to UpdateConfigInfo.
            MConfigInfo model = new MConfigInfo();
            model.FullDays = m_ParamsManager.GetBizParam("AutoBakFullDays", SR.BizAlias, true);
            model.IncrementDays = m_ParamsManager.GetBizParam("IncrementDays", SR.YesString, true);
            model.IsOnlyAdmin = m_ParamsManager.GetBizParam("IsOnlyAdmin", SR.YesString, true);
            return model;
        }

        /// <summary>
        /// 更新本地配置
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateConfigInfo(MConfigInfo model)
        {
            // The three models are written one after another; each is passed on to UpdateBizParam
            // as it is, without a check on the individual models.
            if (model == null) throw new DataManageException(ExceptionType.Argument, EnumBizError.ModelCantBeNull);
            m_ParamsManager.UpdateBizParam(model.FullDays, true);
            m_ParamsManager.UpdateBizParam(model.IncrementDays, true);
            m_ParamsManager.UpdateBizParam(model.IsOnlyAdmin, true);
        }

        /// <summary>
        /// 获得正在恢复之中运行锁
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MRunParam GetRecoveryParams()
        {
            MRunParam myModel = m_ParamsManager.GetBizParam("Recovery", SR.NoString, true);
            return myModel;
        }

        /// <summary>
        /// 向开始备份加锁
        /// </summary>
        /// <param name="myModel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginRecovery(MRunParam myModel)
        {
            if (myModel == null) throw new DataManageException(ExceptionType.Argument, EnumBizError.ModelCantBeNull);
            // The lock time records when the lock was taken; EndRecovery clears it to
            // DateTime.MinValue.
            myModel.ParamsValue = SR.YesString;
            myModel.LockTime = DateTime.Now;
            m_ParamsManager.UpdateBizParam(myModel, true);
        }

        /// <summary>
        /// 向备份结束时解锁
        /// </summary>
        /// <param name="myModel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndRecovery(MRunParam myModel)
        {
            // Unlike BeginRecovery, a null argument is accepted here: the parameter is read again,
            // so the lock can be released without the model that set it.
            if (myModel == null) myModel = GetRecoveryParams();
            myModel.ParamsValue = SR.NoString;
            myModel.LockTime = DateTime.MinValue;
            m_ParamsManager.UpdateBizParam(myModel, true);
        }

        /// <summary>
        /// 是否需要查询行业空间、磁盘空间等
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNeedQuerySpace()
        {
            MRunParam myModel = m_ParamsManager.GetBizParam("IsNeedQuerySpate", "", true);
            // Only the presence of the parameter matters, and its value is never inspected; once
            // AddSpaceQuerySign has run, this returns false until DeleteSpaceQuerySign removes the
            // parameter.
            if (myModel == null) return true;
            else return false;
        }

        /// <summary>
        /// 添加此参数表示已经查询过行业空间、磁盘空间，防止频繁查询。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSpaceQuerySign()
        {
            // Only ParamsId is set and no value is assigned, because IsNeedQuerySpace checks only
            // whether the parameter exists.
            MRunParam myModel = new MRunParam(true);
            myModel.ParamsId = "IsNeedQuerySpate";
            m_ParamsManager.UpdateBizParam(myModel, true);
        }

        /// <summary>
        /// 删除此参数表示需要重新查询行业空间、磁盘空间。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteSpaceQuerySign()
        {
            m_ParamsManager.DeleteBizParam("IsNeedQuerySpate");
        }


        #endregion

    }
}
