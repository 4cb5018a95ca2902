/*
 * Reads and maintains per-user interface mode records, seeding them from the system-wide standard
 * records. GetLocalConfig fetches one module's record for the current user. If that record is
 * missing, it copies the module's standard record and saves the copy. GetUserInterfaceModeList
 * loads all of the user's records and creates them all when none exist, or adds the missing ones
 * when the standard table has more rows. It then sorts them by InterfaceId and fills in module
 * names. ResumeInterfaceMode deletes the user's records and regenerates them from the standard
 * table. Each value put into a condition string first passes through EscapeSql.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Common.IO;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Forms.BizBills.Layout
{
    /// <summary>
    ///管理界面模式的业务类
    /// </summary>
    public class BInterfaceModeManage
    {
        /// <summary>
        /// 通过模块ID和当前登录用户得到相应的交互界面模式
        /// </summary>
        /// <param name="moduleId">要获取交互界面的模块ID</param>
        /// <returns></returns>
        public MUserInterfaceMode GetLocalConfig(string moduleId)
        {
            // A null or empty moduleId throws before any query runs.
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.Argument,
                    RS.StringLocalize(42));

            //先判断个性化配置中是否存在本地配置
            string userID = UserLocalConfig.GetCurrentEnteringUserId();
            // Matching on both module and user ignores other users' records for the same module.
            string condition =
                string.Format(
                    @"Module_Id = '{0}' and User_Id = '{1}'", EscapeSql(moduleId), EscapeSql(userID));
            MUserInterfaceMode local = DataAccess.BizEntityHelper.GetModelByCondition<
                MUserInterfaceMode>(condition, true, true);
            
            //如果没有找到本地配置就要去系统配置中去查找，并以系统配置为基础生成本地配置
            if (local == null)
            {
                condition =
                    string.Format(
                        @"Module_Id = '{0}'", EscapeSql(moduleId));
                MStdInterfaceMode std = DataAccess.BizEntityHelper.GetModelByCondition<
                    MStdInterfaceMode>(condition, true, true);
                // When no standard record exists either, nothing is written and null is returned.
                if (std != null)
                {
                    // The copy gets a fresh RecordId and the current user's id. Saving it lets the
                    // next call find it through the first query.
                    local = this.CreateLocalRecord(std);
                    DataAccess.BizEntityHelper.UpdateModel(local);
                }
            }

            return local;
        }

        /// <summary>
        /// 得到所有界面本地配置信息
        /// </summary>
        /// <returns>进行升序排序的已经正确的本地配置信息</returns>
        internal List<MUserInterfaceMode> GetUserInterfaceModeList()
        {
            //先得到本地配置
            string userID = UserLocalConfig.GetCurrentEnteringUserId();
            string condition =
                string.Format(
                    @"User_Id = '{0}'", EscapeSql(userID));
            List<MUserInterfaceMode> myCollection =
                DataAccess.BizEntityHelper.GetList<MUserInterfaceMode>(
                    condition, false, false);
            
            //如果本地配置为空那么完全以系统配置为基础来产生本地配置
            //或者本地配置不完整那么也需要产生本地配置
            if (myCollection == null || myCollection.Count == 0)
            {
                // If the standard list comes back null, this yields null, the update below writes
                // nothing, and the check further down returns null.
                myCollection = this.CreateLocalRecord();
                this.UpdateLocalRecord(myCollection);
            }
            else
            {
                //本地配置的条目数小于界面模式的数量，那么需要就需要产生新的本地配置
                int all = DataAccess.BizEntityHelper.GetCount
                    <MStdInterfaceMode>("");
                // Only a count difference triggers the fill. For example, 5 standard rows against
                // 3 local rows adds the standard rows whose InterfaceId is absent locally. An
                // equal or larger local count skips this step.
                if (all > myCollection.Count)
                {
                    List<MUserInterfaceMode> newRecords =
                        this.GetNoneExistLocalRecord(myCollection);
                    this.UpdateLocalRecord(newRecords);

                    myCollection.AddRange(newRecords);
                }
            }

            if (myCollection == null)
                return null;

            //将本地配置按界面ID排序
            ObjectComparer<MUserInterfaceMode> oc = new ObjectComparer<MUserInterfaceMode>(
                typeof(MUserInterfaceMode), "InterfaceId", Direction.ASC);
            myCollection.Sort(oc);

            // Names are set on the in-memory objects after sorting and are not written back here.
            SetModuleName(myCollection);

            return myCollection;
        }

        /// <summary>
        /// 更新本地界面配置信息
        /// </summary>
        internal void UpdateLocalRecord(List<MUserInterfaceMode> myCollection)
        {
            if (myCollection == null)
                return;

            // Every write goes through the helper that ExecuteInTransaction passes in, not through
            // DataAccess.BizEntityHelper. This way the whole list is saved inside that one call. A
            // null list returns earlier without touching the database.
            DataAccess.BizEntityHelper.ExecuteInTransaction(
                delegate(EntityExecute myHelper) 
                { 
                    foreach (MUserInterfaceMode item in myCollection)
                    {
                        myHelper.UpdateModel(item); 
                    }
                });
        }

        /// <summary>
        /// 将界面信息恢复至初始化状态
        /// </summary>
        internal void ResumeInterfaceMode()
        {
            string userID = UserLocalConfig.GetCurrentEnteringUserId();
            string condition =
                string.Format(
                    @"User_Id = '{0}'", EscapeSql(userID));
            // Deleting first means the regenerated records do not sit alongside the user's old
            // ones.
            DataAccess.BizEntityHelper.Delete<MUserInterfaceMode>(condition);

            List<MUserInterfaceMode> newRecords = this.CreateLocalRecord();
            this.UpdateLocalRecord(newRecords);
        }

        /// <summary>
        /// 更新本地界面模式配置表
        /// </summary>
        /// <param name="model">要更新的本地界面模式</param>
        public void UpdateLocalRecord(MUserInterfaceMode model)
        {
            // Unlike the list overload, which ignores null, a null model here throws.
            if (model == null)
                throw new CysaRelException(ExceptionType.Argument,
                    RS.StringLocalize(7));

            DataAccess.BizEntityHelper.UpdateModel(model);
        }

        /// <summary>
        /// 根据系统界面模式初始化本地用户的界面模式配置
        /// </summary>
        private List<MUserInterfaceMode> CreateLocalRecord()
        {
            // An empty condition fetches every standard row.
            List<MStdInterfaceMode> myDefaultCollection =
                DataAccess.BizEntityHelper.GetList<MStdInterfaceMode>("", false, false);
            // Null from the query gives null. An empty result gives an empty list.
            if (myDefaultCollection == null)
                return null;

            List<MUserInterfaceMode> myLocolCollection = new List<MUserInterfaceMode>();

            foreach (MStdInterfaceMode item in myDefaultCollection)
            {
                MUserInterfaceMode my = this.CreateLocalRecord(item);
                myLocolCollection.Add(my);
            }

            return myLocolCollection;
        }

        /// <summary>
        /// 根据当前用户的记录创建接口界面记录
        /// </summary>
        /// <param name="myDefault">默认配置</param>
        /// <returns>接口界面模式记录对象</returns>
        private MUserInterfaceMode CreateLocalRecord(
            MStdInterfaceMode myDefault)
        {
            // Passes true as isAdd to the MObjectAbstract base.
            MUserInterfaceMode my = new MUserInterfaceMode(true);
            my.InterfaceId = myDefault.InterfaceId;
            my.IsChangeMode = myDefault.IsChangeMode;
            my.IsShowHint = myDefault.IsShowHint;
            my.ModuleId = myDefault.ModuleId;
            // RecordId is the local table's primary key, so each copy needs its own UUID instead
            // of reusing InterfaceId.
            my.RecordId = LocalCodeManage.CreateUUID();
            my.ShowModel = myDefault.ShowModel;
            my.UserId = UserLocalConfig.GetCurrentEnteringUserId();
            my.UpdateSign = myDefault.UpdateSign;

            return my;
        }

        /// <summary>
        /// Builds local copies only for standard rows whose InterfaceId appears nowhere in
        /// myLocalCollection. Each standard row is checked by a linear scan of the local list.
        /// </summary>
        private List<MUserInterfaceMode> GetNoneExistLocalRecord(
            List<MUserInterfaceMode> myLocalCollection)
        {
            List<MStdInterfaceMode> myDefaultCollection =
                DataAccess.BizEntityHelper.GetList<MStdInterfaceMode>("", false, false);
            if (myDefaultCollection == null)
                return null;

            List<MUserInterfaceMode> notExistCollection = new List<MUserInterfaceMode>();

            foreach (MStdInterfaceMode item in myDefaultCollection)
            {
                //判断模块是否在用户的模块集合中
                bool exist = myLocalCollection.Exists(
                    delegate(MUserInterfaceMode mySub)
                    { return mySub.InterfaceId == item.InterfaceId; });
                if (!exist)
                {
                    MUserInterfaceMode my = this.CreateLocalRecord(item);
                    notExistCollection.Add(my);
                }
            }

            return notExistCollection;
        }

        /// <summary>
        /// 设置模块名称
        /// </summary>
        /// <param name="myCollection">界面模式集合</param>
        private void SetModuleName(List<MUserInterfaceMode> myCollection)
        {
            foreach (MUserInterfaceMode item in myCollection)
            {
                MModuleDefine module = UserPersonalize.ModuleCollection.Find(
                    delegate(MModuleDefine myModule)
                    { return myModule.ModuleId == item.ModuleId; });
                // Records whose ModuleId has no match in UserPersonalize.ModuleCollection keep
                // their ModuelName unchanged.
                if (module == null) continue;

                item.ModuelName = module.ModuleName;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted literal. For example, a'b
        /// becomes a''b. Null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
