/*
 * Reads on/off switch values for the current switch user and caches them per two-character module
 * id. GetSwitchValue takes the module from the first two characters of a six-character switch id
 * and asks GetLocalSwitch for that module's collection. On a cache miss, GetLocalSwitchFromDB
 * loads the user's rows; if there are none, it copies the module's standard rows into new user
 * rows, saves them and returns them sorted by SwitchId. UpdateSwitch and ResumeSwitch change the
 * stored rows first and then drop that module's cache entry, so the next read reloads from the
 * database.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.IO;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.BizSwitch
{
    public class BSwitchManage
    {
        #region 创建单例模式 ...

        /// <summary>
        /// Created on first access to Instance and then reused for every later call.
        /// </summary>
        private static BSwitchManage s_Instance;

        /// <summary>
        /// Keyed by the two-character module id; UpdateSwitch and ResumeSwitch remove single
        /// entries, ReSetCache empties it.
        /// </summary>
        private Dictionary<string, MSwitchCollection> m_SwitchValues;

        private BSwitchManage()
        {
            m_SwitchValues = new Dictionary<string, MSwitchCollection>();
        }

        /// <summary>
        /// 获取本实例
        /// </summary>
        public static BSwitchManage Instance
        {
            get
            {
                if (s_Instance == null) {
                    s_Instance = new BSwitchManage();
                }
                return s_Instance;
            }
        }

        #endregion

        /// <summary>
        /// 提取开关值
        /// </summary>
        public bool GetSwitchValue(string switchId)
        {
            // A switch id must be exactly six characters, and its first two are the module id,
            // e.g. "AB0102" belongs to module "AB".
            if (string.IsNullOrEmpty(switchId) || switchId.Length != 6) {
                throw new CysaRelException(Resources.H_015, ExceptionType.ArguError);
            }
            string moudleId = switchId.Substring(0, 2);
            MSwitchCollection mysc = GetLocalSwitch(moudleId);
            if (mysc == null) {
                return false;
            }
            // An id that is not in the module's list gives false rather than an error.
            return mysc.GetSwitchValue(switchId);
        }

        /// <summary>
        /// 重置缓存
        /// </summary>
        public void ReSetCache()
        {
            // After clearing, every module is read again from the database on its next
            // GetSwitchValue call.
            if (m_SwitchValues != null) {
                m_SwitchValues.Clear();
            }
        }

        /// <summary>
        /// 取得组定义列表
        /// </summary>
        internal List<MSwitchGroup> GetSwitchGroup(string moduleId)
        {
            // The module id is placed inside a quoted literal in the filter, so it is escaped
            // first.
            string wxJy = string.Format("ModuleId='{0}'", EscapeValue(moduleId));
            return BizEntityHelper.GetList<MSwitchGroup>(wxJy, false, false);
        }

        /// <summary>
        /// 取得本地的开关列表(有就返回,没有就从原值中创建)
        /// </summary>
        internal List<MUserSwitch> GetLocalSwitchFromDB(string systemId)
        {
            //判断
            if (string.IsNullOrEmpty(systemId) || systemId.Length != 2) {
                // The id must be two characters, matching the module prefix that GetSwitchValue
                // cuts from a switch id.
                throw new CysaRelException(Resources.H_016, ExceptionType.ArguError);
            }
            //从本地读取
            string sqlJy = UserLocalConfig.GetCurrentSwitchUserId();
            // Rows are filtered by both module and the current switch user, so each user keeps
            // their own copy of a module's switches.
            string wxJy = string.Format("ModuleId='{0}' And UserSign='{1}'", EscapeValue(systemId), EscapeValue(sqlJy));
            List<MUserSwitch> mylst = BizEntityHelper.GetList<MUserSwitch>(wxJy, false, true);
            // No stored rows for this user means this is the first load, so the module's standard
            // rows are used as the defaults.
            if (mylst == null || mylst.Count == 0) {
                wxJy = string.Format("ModuleId='{0}'", EscapeValue(systemId));
                List<MStdSwitch> mydbStd = BizEntityHelper.GetList<MStdSwitch>(wxJy, false, false);
                // A null standard list gives null, but an empty one goes on: CreateLocalSwitch
                // returns an empty list, the save loop does nothing, and an empty list is
                // returned.
                if (mydbStd == null) { return null; }
                mylst = CreateLocalSwitch(mydbStd);
                // Saving the seeded rows lets the next load find them, so seeding happens only
                // once per user and module.
                UpdateLocalSwitch(mylst);
            }
            //返回内容
            ObjectComparer<MUserSwitch> my = new ObjectComparer<MUserSwitch>(typeof(MUserSwitch), "SwitchId", Direction.ASC);
            // The sort is done in place, ascending by SwitchId, on both the loaded and the seeded
            // lists.
            mylst.Sort(my);
            return mylst;
        }

        /// <summary>
        /// 更新开关
        /// </summary>
        internal void UpdateSwitch(List<MUserSwitch> myCollection, string moduleId)
        {
            // The rows are written before the cache entry is dropped, so the next read sees the
            // new values; removing a module that is not cached does nothing.
            UpdateLocalSwitch(myCollection);
            m_SwitchValues.Remove(moduleId);
        }

        /// <summary>
        /// 恢复原值
        /// </summary>
        internal void ResumeSwitch(string moduleId)
        {
            // Once the user's rows are deleted, the next load finds none and seeds again from the
            // standard rows, which puts the defaults back.
            ClearLocalSwitch(moduleId);
            m_SwitchValues.Remove(moduleId);
        }

        /// <summary>
        /// 取得本地的开关值
        /// </summary>
        private MSwitchCollection GetLocalSwitch(string moduleId)
        {
            //判断
            if (string.IsNullOrEmpty(moduleId) || moduleId.Length != 2) {
                throw new CysaRelException(Resources.H_016, ExceptionType.ArguError);
            }
            //从缓存中查询
            MSwitchCollection mySub = null;
            // On a hit the cached collection is returned without touching the database.
            if (m_SwitchValues.ContainsKey(moduleId)) {
                mySub = m_SwitchValues[moduleId];
            }
            else {
                mySub = new MSwitchCollection();
                mySub.ModuleId = moduleId;
                // If loading throws, nothing is cached; a null result is stored as the
                // collection's Items.
                mySub.Items = GetLocalSwitchFromDB(moduleId);
                m_SwitchValues.Add(moduleId, mySub);
            }            
            return mySub;
        }

        /// <summary>
        /// 更新开关列表
        /// </summary>
        private void UpdateLocalSwitch(List<MUserSwitch> myCollection)
        {
            // Every row is saved inside one transaction delegate, so the whole list is written as
            // a single unit of work.
            BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper) {
                foreach (MUserSwitch mysub in myCollection) {
                    myHelper.UpdateModel(mysub);
                }
            });
        }

        /// <summary>
        /// 清除当前内容
        /// </summary>
        private void ClearLocalSwitch(string moduleId)
        {
            //从本地读取
            string sqlJy = UserLocalConfig.GetCurrentSwitchUserId();
            // Uses the same module and user filter as GetLocalSwitchFromDB, so it deletes exactly
            // the rows that method would read.
            string wxJy = string.Format("ModuleId='{0}' And UserSign='{1}'", EscapeValue(moduleId), EscapeValue(sqlJy));
            BizEntityHelper.Delete<MUserSwitch>(wxJy);
        }

        /// <summary>
        /// 创建开关列表
        /// </summary>
        private List<MUserSwitch> CreateLocalSwitch(List<MStdSwitch> mySource)
        {
            // A null source gives null, while an empty source gives an empty list.
            if (mySource == null) { return null; }
            List<MUserSwitch> mynew = new List<MUserSwitch>();
            foreach (MStdSwitch mysub in mySource) {
                MUserSwitch mytoadd = new MUserSwitch(true);
                // Each copy gets a new UUID, so user rows do not share identity with their
                // standard source.
                mytoadd.UUID = LocalCodeManage.CreateUUID();
                mytoadd.SwitchId = mysub.SwitchId;
                mytoadd.SwitchName = mysub.SwitchName;
                mytoadd.SwitchValue = mysub.SwitchValue;
                mytoadd.Describle = mysub.Describle;
                // The user sign comes from the current local config, not from the standard row.
                mytoadd.UserSign = UserLocalConfig.GetCurrentSwitchUserId();
                mytoadd.ModuleId = mysub.ModuleId;
                mytoadd.GroupId = mysub.GroupId;
                mytoadd.OrgCode = mysub.OrgCode;
                mytoadd.UpdateSign = mysub.UpdateSign;
                mynew.Add(mytoadd);
            }
            return mynew;
        }

        /// <summary>
        /// 转义条件中的单引号
        /// </summary>
        private static string EscapeValue(string value)
        {
            // Doubles each single quote, e.g. O'K becomes O''K; null is returned unchanged, and
            // string.Format writes it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

    }

    /// <summary>
    /// Holds one module's switch rows as they were loaded into the cache.
    /// </summary>
    class MSwitchCollection
    {
        private string m_ModuleId;
        public string ModuleId
        {
            get { return m_ModuleId; }
            set { m_ModuleId = value; }
        }

        private List<MUserSwitch> m_Items;
        public List<MUserSwitch> Items
        {
            get { return m_Items; }
            set { m_Items = value; }
        }

        /// <summary>
        /// 取得开关值
        /// </summary>
        public bool GetSwitchValue (string code)
        {
            // Linear search by exact SwitchId; if an id appears more than once, the first row in
            // the list wins.
            MUserSwitch mysub = this.Items.Find(delegate(MUserSwitch mySub) {
                return mySub.SwitchId == code;
            });
            if (mysub == null) {
                return false;
            }
            return mysub.SwitchValue;
        }
    }

    /// <summary>
    /// Group definition row, read per module by GetSwitchGroup.
    /// </summary>
    class MSwitchGroup : MObjectAbstract
    {
        ///<summary>
        ///组编码
        ///</summary>
        private string m_GroupId;

        ///<summary>
        ///组名称
        ///</summary>
        private string m_GroupName;

        ///<summary>
        ///组顺序
        ///</summary>
        private int m_GroupSeq;

        ///<summary>
        ///模块Id
        ///</summary>
        private string m_ModuleId;
        
        public MSwitchGroup()
        { }
        
        public MSwitchGroup(bool isSetAdd): base(isSetAdd)
        { }

        /// <summary>
        ///组编码
        /// </summary>
        public string GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        /// <summary>
        ///组名称
        /// </summary>
        public string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        /// <summary>
        ///组顺序
        /// </summary>
        public int GroupSeq
        {
            get { return m_GroupSeq; }
            set { m_GroupSeq = value; }
        }

        /// <summary>
        ///模块Id
        /// </summary>
        public string ModuleId
        {
            get { return m_ModuleId; }
            set { m_ModuleId = value; }
        }
    }

    /// <summary>
    /// Standard switch row for a module; these rows are copied into user rows when a user has none.
    /// </summary>
    class MStdSwitch: MObjectAbstract
    {
        ///<summary>
        ///开关编码
        ///
        ///不是用户输入
        ///</summary>
        private string m_SwitchId;

        ///<summary>
        ///开关作用(用于显示,如：是否大于XX天提示)
        ///</summary>
        private string m_SwitchName;

        ///<summary>
        ///开关值(布尔类型,存储时存 0 或者 1)
        ///</summary>
        private bool m_SwitchValue;

        ///<summary>
        ///开关描述（存储程序段编码内容，以便修改或恢复用）
        ///
        ///系统原有描述不用用户修改，仍存储原样
        ///</summary>
        private string m_Describle;

        ///<summary>
        ///开关所在模块编码
        ///</summary>
        private string m_ModuleId;

        ///<summary>
        ///开关所在组
        /// </summary>
        private string m_GroupId;

        ///<summary>
        ///对应单位编码（按具体应用需要设置）
        ///
        ///可以利用的可以是，发货方编码(接收方编码)
        ///注意：本字段不区分用户
        ///</summary>
        private string m_OrgCode;

        ///<summary>
        ///更新方式
        ///
        ///存储CD/WB/DE/MP
        ///</summary>
        private string m_UpdateSign;

        public MStdSwitch()
        { }
        
        public MStdSwitch(bool isSetAdd): base(isSetAdd)
        { }
        
        /// <summary>
        ///开关编码
        /// </summary>
        public string SwitchId
        {
            get { return m_SwitchId; }
            set { m_SwitchId = value; }
        }

        /// <summary>
        ///开关作用(用于显示,如：是否大于XX天提示)
        /// </summary>
        public string SwitchName
        {
            get { return m_SwitchName; }
            set { m_SwitchName = value; }
        }

        /// <summary>
        ///开关值(布尔类型,存储时存 0 或者 1)
        /// </summary>
        public bool SwitchValue
        {
            get { return m_SwitchValue; }
            set { m_SwitchValue = value; }
        }

        /// <summary>
        ///开关描述（存储程序段编码内容，以便修改或恢复用)
        /// </summary>
        public string Describle
        {
            get { return m_Describle; }
            set { m_Describle = value; }
        }

        /// <summary>
        ///开关所在模块编码
        /// </summary>
        public string ModuleId
        {
            get { return m_ModuleId; }
            set { m_ModuleId = value; }
        }

        /// <summary>
        ///开关所在组
        /// </summary>
        public string GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        /// <summary>
        ///对应单位编码（按具体应用需要设置）
        /// </summary>
        public string OrgCode
        {
            get { return m_OrgCode; }
            set { m_OrgCode = value; }
        }

        /// <summary>
        ///更新方式
        /// </summary>
        public string UpdateSign
        {
            get { return m_UpdateSign; }
            set { m_UpdateSign = value; }
        }
    }

    /// <summary>
    /// The user's own copy of a standard switch, with its own UUID and the user sign it was created
    /// for.
    /// </summary>
    class MUserSwitch : MStdSwitch
    {
        /// <summary>
        ///UUID
        /// </summary>
        private string m_UUID;

        /// <summary>
        ///用户标识
        /// </summary>
        private string m_UserSign;

        public MUserSwitch()
        { }
        
        public MUserSwitch(bool isSetAdd): base(isSetAdd)
        { }

        /// <summary>
        ///UUID
        /// </summary>
        public string UUID
        {
            get { return m_UUID; }
            set { m_UUID = value; }
        }

        /// <summary>
        ///用户标识
        /// </summary>
        public string UserSign
        {
            get { return m_UserSign; }
            set { m_UserSign = value; }
        }
    }    
}
