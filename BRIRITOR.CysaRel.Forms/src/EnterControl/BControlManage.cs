/*
 * Builds and caches, per module, the list of entry-control settings (title, visibility, enable,
 * must-input, length, hint) for the current user, and saves changes to them. A lookup first checks
 * an in-memory dictionary, then reads the user's rows from Sys_F_Control_Item, and if there are
 * none copies the module's standard rows from Sys_C_Control_List into new user rows and writes
 * them back. Edits are saved through UpdateControlInfo and a module is reset through
 * ResumeControlInfo. Both drop the matching cache entries, so the next lookup rebuilds from the
 * database. All callers share one instance through Instance.
 */
namespace BRIRITOR.CysaRel.Forms.EnterControl
{
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.CysaRel.AuthInfo;
    using BRIRITOR.CysaRel.Forms;
    using BRIRITOR.CysaRel.Forms.EnterControl;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    internal class BControlManage
    {
        // Fields
        private static BControlManage s_Instance;
        /// <summary>
        /// Cache of built modules, keyed by module id, or by module id plus suffix when the public
        /// GetModuleControlInfo overload is used.
        /// </summary>
        private Dictionary<string, MControlModule> m_ModuleCollection;

        // Methods
        private BControlManage()
        {
            this.m_ModuleCollection = new Dictionary<string, MControlModule>();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the current user's saved rows for the module first, and only when that yields null
        /// or no rows falls back to the standard list. isInit is passed only to the first read.
        /// </summary>
        internal MControlModule CreateModuleControlInfo(string moduleId, bool isInit)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
#pragma warning disable CS0184
                throw new CysaRelException(ExceptionType.ExcParameterError, "模块编号为空");
#pragma warning restore CS0184
            }
            string userName = UserLocalConfig.GetCurrentMustInputUserId();
            string itemSql = string.Format("SELECT * FROM Sys_F_Control_Item WHERE Module_Id = '{0}' AND User_Sign = '{1}' ORDER BY SEQ_NO", EscapeSqlValue(moduleId), EscapeSqlValue(userName));
            BindingList<MUserControlInfo> itemCollection = DataAccess.BizEntityHelper.GetBindingList<MUserControlInfo>(itemSql, false, isInit);
            // No personal rows yet: the standard definition becomes the seed for this user.
            if ((itemCollection == null) || (itemCollection.Count == 0))
            {
                itemSql = string.Format("SELECT * FROM Sys_C_Control_List WHERE Module_Id = '{0}' ORDER BY SEQ_NO", EscapeSqlValue(moduleId));
                BindingList<MStdControlInfo> stdControlCollection = DataAccess.BizEntityHelper.GetBindingList<MStdControlInfo>(itemSql, false, false);
                // A null standard list yields null, which the GetModuleControlInfo overloads pass
                // on without caching. An empty standard list goes on and produces a module with no
                // items.
                if (stdControlCollection == null)
                {
                    return null;
                }
                itemCollection = this.CreateLocalControlInfo(stdControlCollection);
                // The new rows are written before returning, so the next call for this module and
                // user finds them in Sys_F_Control_Item and skips the fallback.
                this.UpdateLocalControlInfo(itemCollection);
            }
            MControlModule module = new MControlModule();
            module.ModuleId = moduleId;
            module.Items = itemCollection;
            return module;
        }

        /// <summary>
        /// Copies each standard row into a new user row with a fresh UUID, stamped with the current
        /// user id. Null input gives null; empty input gives an empty list.
        /// </summary>
        private BindingList<MUserControlInfo> CreateLocalControlInfo(BindingList<MStdControlInfo> mySource)
        {
            if (mySource == null)
            {
                return null;
            }
            BindingList<MUserControlInfo> itemCollection = new BindingList<MUserControlInfo>();

            foreach (MStdControlInfo one in mySource)
            {
                MUserControlInfo info = new MUserControlInfo(true);
                info.UUID = LocalCodeManage.CreateUUID();
                info.ControlId = one.ControlId;
                info.ControlName = one.ControlName;
                info.ControlTitle = one.ControlTitle;
                info.GroupId = one.GroupId;
                info.Hint = one.Hint;
                info.IsEnable = one.IsEnable;
                info.IsMustInput = one.IsMustInput;
                info.IsVisible = one.IsVisible;
                info.MaxLength = one.MaxLength;
                info.ModuleId = one.ModuleId;
                info.SeqNo = one.SeqNo;
                info.UserSign = UserLocalConfig.GetCurrentMustInputUserId();
                info.TableName = one.TableName;
                info.UpdateSign = one.UpdateSign;
                itemCollection.Add(info);
            }
            return itemCollection;
        }

        internal List<MModuleDefine> GetControlModules(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
#pragma warning disable CS0184
                throw new CysaRelException(ExceptionType.ExcParameterError, "模块编号为空");
#pragma warning restore CS0184
            }
            // Keeps modules whose id starts with moduleId (for example "01" matches "0101" and
            // "0102"), whose sort is Form or AboutForm, whose state has the Enable flag and lacks
            // the IsInvisible flag, ordered by SeqNo.
            var query = from myModule in UserPersonalize.ModuleCollection
                        where ((myModule.ModuleId.StartsWith(moduleId) && ((myModule.ModuleSort == ModuleSorts.Form) || (myModule.ModuleSort == ModuleSorts.AboutForm))) && ((((ModuleStates)myModule.ModuleState) & ModuleStates.Enable) == ModuleStates.Enable) && !((((ModuleStates)myModule.ModuleState) & ModuleStates.IsInvisible) == ModuleStates.IsInvisible))
                        orderby myModule.SeqNo
   select myModule;
            List<MModuleDefine> source = query.ToList<MModuleDefine>();
            if (source == null)
            {
                source = new List<MModuleDefine>();
            }
            // When FormConfig.FormatControlModules is set, its result replaces the filtered list.
            if (FormConfig.FormatControlModules != null)
            {
                source = FormConfig.FormatControlModules(moduleId, source);
            }
            return source;
        }

        internal List<MControlGroup> GetControlGroup(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
#pragma warning disable CS0184
                throw new CysaRelException(ExceptionType.ExcParameterError, "模块编号为空");
#pragma warning restore CS0184
            }
            // Groups are looked up by the first two characters of moduleId, so "0103" reads the
            // groups stored under "01". An id of one character makes Substring throw
            // ArgumentOutOfRangeException.
            string groupSql = string.Format("SELECT * FROM Sys_C_Control_Group WHERE Module_Id = '{0}' ORDER BY Group_Seq", EscapeSqlValue(moduleId.Substring(0, 2)));
            List<MControlGroup> groups = DataAccess.BizEntityHelper.GetList<MControlGroup>(groupSql, false, false);
            if (groups == null)
            {
                groups = new List<MControlGroup>();
            }
            return groups;
        }

        /// <summary>
        /// Loads data by moduleId alone but caches it under moduleId + mySuffix, so each suffix
        /// gets its own module instance built from the same rows. A call with only one argument
        /// binds to the internal single-parameter overload instead.
        /// </summary>
        public MControlModule GetModuleControlInfo(string moduleId, string mySuffix = "")
        {
            MControlModule controlModule = null;
            string moduleKeyId = moduleId + mySuffix;
            if (this.m_ModuleCollection.ContainsKey(moduleKeyId))
            {
                return this.m_ModuleCollection[moduleKeyId];
            }
            controlModule = this.CreateModuleControlInfo(moduleId, false);
            if (controlModule == null)
            {
                return null;
            }
            // The returned module carries the suffixed key, which UpdateControlInfo later uses to
            // evict exactly this cache entry.
            controlModule.ModuleId = moduleKeyId;
            this.m_ModuleCollection.Add(moduleKeyId, controlModule);
            return controlModule;
        }

        internal MControlModule GetModuleControlInfo(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
#pragma warning disable CS0184
                throw new CysaRelException(ExceptionType.ExcParameterError, "模块编号为空");
#pragma warning restore CS0184
            }
            MControlModule newModule = null;
            if (this.m_ModuleCollection.ContainsKey(moduleId))
            {
                return this.m_ModuleCollection[moduleId];
            }
            newModule = this.CreateModuleControlInfo(moduleId, false);
            if (newModule == null)
            {
                return null;
            }
            this.m_ModuleCollection.Add(moduleId, newModule);
            return newModule;
        }

        /// <summary>
        /// Deletes the user's personal rows for the module, so the next lookup reseeds from the
        /// standard list.
        /// </summary>
        internal void ResumeControlInfo(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
#pragma warning disable CS0184
                throw new CysaRelException(ExceptionType.ExcParameterError, "模块编号为空");
#pragma warning restore CS0184
            }
            string userName = UserLocalConfig.GetCurrentMustInputUserId();
            string delSql = string.Format("DELETE FROM Sys_F_Control_Item WHERE Module_Id = '{0}' AND User_Sign = '{1}'", EscapeSqlValue(moduleId), EscapeSqlValue(userName));
            DataAccess.BizEntityHelper.Delete<MUserControlInfo>(delSql);
            List<string> orgeModuleList = new List<string>();
            foreach (string key in this.m_ModuleCollection.Keys)
            {
                // A prefix match removes suffixed entries and also any module whose id merely
                // begins with moduleId, for example "0101" when moduleId is "01".
                if (key.StartsWith(moduleId))
                {
                    orgeModuleList.Add(key);
                }
            }
            // Keys are collected first because removing from a Dictionary while enumerating its
            // Keys throws InvalidOperationException.
            foreach (string myId in orgeModuleList)
            {
                this.m_ModuleCollection.Remove(myId);
            }
        }

        internal void ReSetCache()
        {
            this.m_ModuleCollection?.Clear();
        }

        /// <summary>
        /// Only the dictionary's values are used. Modules with IsChanged false are skipped. Each
        /// changed module has its items written and its cache entry dropped, so the next lookup
        /// reads the saved rows again.
        /// </summary>
        internal void UpdateControlInfo(Dictionary<string, MControlModule> myCollection)
        {
            if (myCollection == null)
            {
                throw new CysaRelException(ExceptionType.ExcParameterError, "待更新的控件集为空");
            }
            foreach (MControlModule item in myCollection.Values)
            {
                if (!item.IsChanged)
                {
                    continue;
                }
                this.UpdateLocalControlInfo(item.Items);
                if (this.m_ModuleCollection.ContainsKey(item.ModuleId))
                {
                    this.m_ModuleCollection.Remove(item.ModuleId);
                }
            }
        }

        private void UpdateLocalControlInfo(BindingList<MUserControlInfo> myCollection)
        {
            // Hands a delegate to ExecuteInTransaction that calls UpdateModel on every item with
            // the helper it receives.
            DataAccess.BizEntityHelper.ExecuteInTransaction(delegate (EntityExecute myHelper) {
                foreach (MUserControlInfo item in myCollection)
                {
                    myHelper.UpdateModel(item);
                }
            });
        }

        // Properties
        public static BControlManage Instance
        {
            get
            {
                // Created on first read and then reused, so every caller shares the same module
                // cache.
                if (s_Instance == null)
                {
                    s_Instance = new BControlManage();
                }
                return s_Instance;
            }
        }
    }
}
