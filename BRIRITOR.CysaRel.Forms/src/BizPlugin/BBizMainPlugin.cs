/*
 * Manages the system-level plugins of the main window. LoadBizMainPlugin stores the owner form and
 * loads the "Global" plugins. It initializes each BizMainAbstrace, registers it only when
 * EnableUsing returns true, and then calls AfterInterfaceInit on it. Later application events
 * (validation, window close, user switch) go to the registered plugins through BeginExecutePlugin.
 * GetSubSystems collects the plugins it visits into a new list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.CysaRel.Forms.BizBills;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    /// <summary>
    /// 系统级业务插件管理器
    /// </summary>
    class BBizMainPlugin : BManageAbstract
    {
        /// <summary>
        /// 当前窗体
        /// </summary>
        private Form m_CurrentForm;

        /// <summary>
        /// 插件类型
        /// </summary>
        protected override SubPluginTypes PluginType
        {
            get { return SubPluginTypes.MainPlugin; }
        }

        /// <summary>
        /// 初始化插件
        /// </summary>
        /// <param name="model">插件实例</param>
        private void InitPlugin(BizMainAbstrace model)
        {
            // Every main plugin gets the form stored by LoadBizMainPlugin and a user plugin
            // created for the "Global" module id.
            model.Owner = this.m_CurrentForm;
            model.UserPlugin = this.CreatUserPlugin("Global");
            model.InitPlugin();
        }

        /// <summary>
        /// 初始化要加载的系统级业务模块
        /// </summary>
        /// <param name="owner">业务模块所有的窗体</param>
        public void LoadBizMainPlugin(Form owner)
        {
            if (owner == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.Was, "业务模块所有者窗体不能为空！");
            // This must be set before LoadPlugins, because InitPlugin reads m_CurrentForm for each
            // plugin inside the callback.
            this.m_CurrentForm = owner;
            this.LoadPlugins("Global", owner, SubPluginTypes.GlobalPlugin, (pluginConfig, pluginObject) =>
            {
                BizMainAbstrace model = pluginObject as BizMainAbstrace;
                if (model == null) return;
                this.InitPlugin(model);
                Boolean isEnableUsing = model.EnableUsing();
                if (!isEnableUsing) return;
                pluginConfig.AddSubPlugin(model);
                // AfterInterfaceInit runs only for plugins that passed EnableUsing and were
                // registered, and only after registration.
                model.AfterInterfaceInit();
            });
        }

        /// <summary>
        /// 执行验证之后的功能
        /// </summary>
        /// <param name="isFirst">是否第一次密码验证</param>
        public void AfterValidated(Boolean isFirst)
        {
            this.BeginExecutePlugin<BizMainAbstrace>((myPlugin) =>
            {
                myPlugin.AfterValidated(isFirst);
                return true;
            });
        }

        /// <summary>
        /// 执行关闭窗口之后的功能
        /// </summary>
        public void AfterCloseForm()
        {
            this.BeginExecutePlugin<BizMainAbstrace>((myPlugin) =>
            {
                myPlugin.AfterCloseForm();
                return true;
            });
        }

        /// <summary>
        /// 执行用户切换之后的功能
        /// </summary>
        public void AfterUserChanged()
        {
            this.BeginExecutePlugin<BizMainAbstrace>((myPlugin) =>
            {
                myPlugin.AfterUserChanged();
                return true;
            });
        }

        /// <summary>
        /// 获取配置的子系统列表
        /// </summary>
        /// <returns>返回列表</returns>
        internal List<BizMainAbstrace> GetSubSystems()
        {
            List<BizMainAbstrace> myCollection = new List<BizMainAbstrace>();
            // The lambda always returns true and adds each plugin it is given, so the list holds
            // the visited plugins in visiting order. The caller receives a new list on every call.
            this.BeginExecutePlugin<BizMainAbstrace>((myPlugin) =>
            {
                myCollection.Add(myPlugin);
                return true;
            });
            return myCollection;
        }
    }
}
