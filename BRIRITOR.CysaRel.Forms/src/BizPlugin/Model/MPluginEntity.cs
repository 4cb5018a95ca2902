/*
 * Holds one bill plugin's load information and works out its State, HintInfo and IsStop from its
 * install, purchase and reflection settings. EndInit is the entry point. It does nothing when
 * InstallInfo is null, copies an Exception install state, and otherwise runs StartPlugin and marks
 * the plugin initialized. StartPlugin checks, in order, that a reflection config exists, that the
 * required assembly, database and code versions are met by PluginConfig, and whether the purchase
 * has expired. The entity also keeps sub-plugins keyed by plugin type and module id. It matches
 * module ids by prefix against a comma-separated list. MReflectConfig carries the assembly,
 * namespace and version requirements that these checks read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.PlugIn;

namespace BRIRITOR.CysaRel.Forms.BizPlugin.Model
{
    /// <summary>
    /// 单据插件的实体信息
    /// </summary>
    class MPluginEntity
    {
        /// <summary>
        /// Lets internal callers choose the starting state; the public constructor starts at
        /// Noraml.
        /// </summary>
        internal MPluginEntity(PluginStates myState)
        {
            this.State = myState;
        }

        public MPluginEntity()
        {
            this.State = PluginStates.Noraml;
        }

        #region 属性信息

        #region 子插件

        /// <summary>
        /// 业务单据插件信息
        /// </summary>
        private List<BizBaseAbstrace> m_BizPlugins { get; set; }

        #endregion 子插件

        /// <summary>
        /// 插件编号
        /// </summary>
        public string PluginId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public PluginStates State { get; private set; }

        /// <summary>
        /// 目录地址
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// 文件地址
        /// </summary>
        public string FilePath { get; set; }


        /// <summary>
        /// 模块编号关系
        /// </summary>
        public string ModuleIds { get; set; }

        /// <summary>
        /// ModuleIds is split once on first use and cached, so later changes to ModuleIds are not
        /// seen by IsIncludeModule.
        /// </summary>
        private string[] m_ModuleIdList;

        /// <summary>
        /// 配置信息
        /// </summary>
        public MReflectConfig ReflectConfig { get; set; }

        /// <summary>
        /// 功能许可信息
        /// </summary>
        public MToolManage InstallInfo { get; set; }

        /// <summary>
        /// 购买许可模型
        /// </summary>
        public MToolBuy BuyInfo { get; set; }

        /// <summary>
        /// 插件定义实体
        /// </summary>
        public MToolInfo PluginDefine { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string HintInfo { get; set; }

        /// <summary>
        /// 是否停用
        /// </summary>
        public bool IsStop { get; private set; }

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public bool IsInitialize { get; private set; }

        #endregion 属性信息

        #region 私有方法

        /// <summary>
        /// 判断插件是否过期
        /// </summary>
        /// <returns></returns>
        private bool IsPluginOverdue()
        {
            bool myResult = false;
            // Only ControlMode Method1 has an expiry check; every other mode counts as not
            // overdue. BuyInfo must be non-null when this runs.
            switch (this.BuyInfo.ControlMode)
            {
                case ToolControlModes.Method1:
                    // Uses the local clock; the plugin is overdue only when the expiration date is
                    // strictly earlier than now.
                    if (this.BuyInfo.ExpirationDate < DateTime.Now)
                        myResult = true;
                    break;

                default:
                    break;
            }
            return myResult;
        }

        /// <summary>
        /// 判断版本依赖关系
        /// </summary>
        private bool JudgeRelyCondition(out string warningInfo)
        {
            // All three checks always run and each failure adds a message, with a line break
            // between messages, so the warning lists every unmet requirement.
            bool isSuitable = true;
            StringBuilder info = new StringBuilder();
            // Version parsing throws on a malformed string; comparison goes component by
            // component, so "2.1" counts as greater than "2.0.5".
            Version mDllVersion = new Version(this.ReflectConfig.RelyAssemblyVersion);
            if (mDllVersion > PluginConfig.RelyAssemblyVersion)
            {
                isSuitable = false;
                info.AppendFormat(BRIRITOR.CysaRel.Forms.Properties.Resources.HP_002, mDllVersion);
            }

            // The first character is dropped before parsing, so "x12" gives 12. A one-character or
            // empty value makes this throw.
            int mDbVersion = int.Parse(this.ReflectConfig.RelyDatabaseVersion.Substring(1));
            if (mDbVersion > PluginConfig.RelyDatabaseVersion)
            {
                isSuitable = false;
                if (info.Length > 0)
                    info.AppendLine();
                info.AppendFormat(BRIRITOR.CysaRel.Forms.Properties.Resources.HP_003, mDbVersion);
            }

            // The required code version is compared with PluginConfig.RelyDataVersion.
            int mCodeVersion = int.Parse(this.ReflectConfig.RelyCodeVersion);
            if (mCodeVersion > PluginConfig.RelyDataVersion)
            {
                isSuitable = false;
                if (info.Length > 0)
                    info.AppendLine();
                info.AppendFormat(BRIRITOR.CysaRel.Forms.Properties.Resources.HP_004, mCodeVersion);
            }
            warningInfo = info.ToString();

            return isSuitable;
        }

        #endregion 私有方法

        #region 公共方法

        /// <summary>
        /// 结束初始化
        /// </summary>
        public void EndInit()
        {
            // Without install info nothing changes and IsInitialize stays false.
            if (this.InstallInfo == null)
                return;

            // An Exception install state is copied over, StartPlugin is skipped and IsInitialize
            // stays false.
            if (this.InstallInfo.State == PluginStates.Exception)
            {
                this.State = this.InstallInfo.State;
            }
            else
            {
                StartPlugin();
                this.IsInitialize = true;
            }
        }

        /// <summary>
        /// 启动插件
        /// </summary>
        public void StartPlugin()
        {
            // A missing reflection config disables the plugin with the HP_005 hint and returns
            // before IsStop is recalculated.
            if (this.ReflectConfig == null)
            {
                this.State = PluginStates.Disabled;
                this.HintInfo = BRIRITOR.CysaRel.Forms.Properties.Resources.HP_005;
                return;
            }

            string warningInfo = string.Empty;

            //判断版本依赖关系
            bool isSuitable;
            isSuitable = JudgeRelyCondition(out warningInfo);

            // A failed dependency check disables the plugin, keeps the collected warning as the
            // hint and skips the expiry check.
            if (!isSuitable)
            {
                this.State = PluginStates.Disabled;
            }
            else
            {
                //判断插件是否过期
                bool isOverdue = IsPluginOverdue();
                if (isOverdue)
                {
                    this.State = PluginStates.Overdue;
                    // Replaces the warning text, which is empty here because every dependency
                    // check passed.
                    warningInfo = BRIRITOR.CysaRel.Forms.Properties.Resources.HP_007;
                }
                else
                {
                    // Resetting to Noraml lets a later StartPlugin clear an earlier Disabled or
                    // Overdue state.
                    this.State = PluginStates.Noraml;
                }
            }

            //提示信息
            this.HintInfo = warningInfo;

            //是否停用
            this.IsStop = (this.InstallInfo != null && this.InstallInfo.State == PluginStates.Stop) ? true : false;
        }

        /// <summary>
        /// 设置异常
        /// </summary>
        public void SetException()
        {
            // Changes only State; HintInfo and IsStop keep their values.
            this.State = PluginStates.Exception;
        }

        /// <summary>
        /// 停止插件
        /// </summary>
        public void StopPlugin()
        {
            // Leaves State unchanged; only the hint and the stop flag change.
            this.HintInfo = string.Empty;
            this.IsStop = true;
        }

        /// <summary>
        /// 是否包含该模块关系
        /// </summary>
        /// <returns></returns>
        public bool IsIncludeModule(string moduleId)
        {
            //分割
            if (m_ModuleIdList == null)
                m_ModuleIdList = this.ModuleIds.Split(',');

            // Matching is by prefix: module "A0102" matches the entry "A01". Entries are not
            // trimmed, and an empty entry, for example from a trailing comma, matches every module
            // id.
            bool isResult = false;
            for (int i = 0; i < m_ModuleIdList.Length; i++)
            {
                if (moduleId.StartsWith(m_ModuleIdList[i]))
                {
                    isResult = true;
                    break;
                }

            }

            return isResult;
        }

        /// <summary>
        /// 添加子插件
        /// </summary>
        /// <param name="model"></param>
        public void AddSubPlugin(BizBaseAbstrace model)
        {
            // A null plugin is ignored.
            if (model == null)
                return;

            if (m_BizPlugins == null)
                m_BizPlugins = new List<BizBaseAbstrace>();

            // At most one sub-plugin is kept per plugin type and module id pair; a newer one
            // replaces the old one and moves to the end of the list.
            var item = this.m_BizPlugins.Find(myItem => myItem.PluginType == model.PluginType && myItem.ModuleId == model.ModuleId);
            if (item == null)
            {
                this.m_BizPlugins.Add(model);
            }
            else
            {
                this.m_BizPlugins.Remove(item);
                this.m_BizPlugins.Add(model);
            }
        }

        /// <summary>
        /// 获取子插件
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="myType"></param>
        /// <returns></returns>
        public BizBaseAbstrace GetSubPlugin(string moduleId, SubPluginTypes myType)
        {
            // Returns null until a sub-plugin has been added.
            if (m_BizPlugins == null)
                return null;

            var item = this.m_BizPlugins.Find(myItem => myItem.PluginType == myType && myItem.ModuleId == moduleId);
            return item;
        }

        /// <summary>
        /// 刷新状态
        /// </summary>
        /// <param name="model"></param>
        public void RefreshStopState(MToolManage model)
        {
            // A null model is accepted and gives IsStop false; State and HintInfo are left
            // unchanged.
            this.InstallInfo = model;
            this.IsStop = (this.InstallInfo != null && this.InstallInfo.State == PluginStates.Stop) ? true : false;
        }

        #endregion 公共方法
    }

    /// <summary>
    /// 反射配置信息
    /// </summary>
    class MReflectConfig
    {
        /// <summary>
        /// 程序集名称
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// 命名模型配置
        /// </summary>
        public MNameSpace NameSpaceConfig { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate { get; set; }

        #region 依赖关系

        /// <summary>
        /// 需要的程序集版本
        /// </summary>
        public string RelyAssemblyVersion { get; set; }

        /// <summary>
        /// 需要的数据库版本
        /// </summary>
        public string RelyDatabaseVersion { get; set; }

        /// <summary>
        /// 需要的代码版本
        /// </summary>
        public string RelyCodeVersion { get; set; }

        #endregion 依赖关系

        /// <summary>
        /// 本地数据库配置信息
        /// </summary>
        public List<MLocalDBConfig> LocalDBConfig { get; set; }


    }
}
