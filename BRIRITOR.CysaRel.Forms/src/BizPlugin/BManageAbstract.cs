/*
 * Holds the shared plugin-loading steps for a module. GetPluginCollection finds the installed
 * plugins that belong to a module and caches them. LoadPlugins then uses InitBizPlugin and
 * ReflectionPlugin to create an object for each normal, running plugin, and hands each object to
 * the caller's callback. After that, a warning bar is added to the form if any plugins are
 * flagged. CurrentPlugins is shared state: LoadPlugins sets it, and the warning bar reads it.
 * AutoForbiddenPlugins and SetExceptionPluginState mark plugins as failed, both in memory and in
 * SYS_PLUGIN_MANAGE. CreatUserPlugin builds the per-user context that plugins receive.
 */
using BRIRITOR.BizComm.Storage;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal abstract partial class BManageAbstract
    {
        protected string ModuleId { get; set; }

        protected MPluginCollection CurrentPlugins { get; set; }

        protected abstract SubPluginTypes PluginType { get; }

        /// <summary>
        /// Runs after the plugin objects are created. It throws on a null form. Nothing is added
        /// when there are no warning plugins.
        /// </summary>
        private void BindPluginWarningBar(Form owner)
        {
            if (owner == null)
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.NullRef);

            var warningList = CurrentPlugins.GetWarningPlugins();
            if (warningList == null || warningList.Count == 0) return;

            UesPluginWarning myWarning = new UesPluginWarning();
            myWarning.Name = "RmindOverplant";
            myWarning.Dock = DockStyle.Top;
            myWarning.BindData(warningList);
            // Docked at the top; BringToFront sets its place in the docking order among the form's
            // controls.
            owner.Controls.Add(myWarning);
            myWarning.BringToFront();
        }

        /// <summary>
        /// Picks the class name from the plugin's namespace config by plugin type. An unmatched
        /// type leaves the name empty, so ReflectionPlugin returns null and no callback runs.
        /// </summary>
        private void InitBizPlugin(MPluginEntity myItem, SubPluginTypes myPluginType, InitPluginEventHandler bizInitMethod)
        {
            try
            {
                string refection = string.Empty;
                switch (myPluginType)
                {
                    case SubPluginTypes.BusinessPlugIn:
                        refection = myItem.ReflectConfig.NameSpaceConfig.BizEnetrName;
                        break;
                    case SubPluginTypes.BillManagePlugIn:
                        refection = myItem.ReflectConfig.NameSpaceConfig.BillManageName;
                        break;
                    case SubPluginTypes.SystemSettingPlugIn:
                        refection = myItem.ReflectConfig.NameSpaceConfig.SystemSettingName;
                        break;
                    case SubPluginTypes.BillPlugIn:
                        refection = myItem.ReflectConfig.NameSpaceConfig.BillManageName;
                        break;
                }

                object pluginObject = ReflectionPlugin(myItem, refection);

                if (pluginObject == null) return;
                bizInitMethod(myItem, pluginObject);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing DLL or class, is shown in a message box instead
                // of thrown. The caller's loop then goes on to the next plugin.
                UMessageBox.Exception(ex);
            }
        }

        private object ReflectionPlugin(MPluginEntity model, string refectionName)
        {
            if (string.IsNullOrEmpty(refectionName)) return null;

            // The path is Directory + "main\" + AssemblyName, e.g. Directory "D\" and "A.dll" give
            // "D\main\A.dll". Directory must therefore end with a separator.
            string pluginDllFile = string.Format("{0}main\\{1}", model.Directory, model.ReflectConfig.AssemblyName);
            if (!File.Exists(pluginDllFile))
                throw new CysaRelException(string.Format(Resources.HP_009, model.PluginDefine.ToolName), ExceptionType.Error);

            Assembly pluginAssembly = Assembly.LoadFile(pluginDllFile);
            // CreateInstance looks up the full type name and returns null when the type isn't
            // found; that case is reported with the same message as a missing file.
            object pluginObject = pluginAssembly.CreateInstance(refectionName);
            if (pluginObject == null)
                throw new CysaRelException(string.Format(Resources.HP_009, model.PluginDefine.ToolName), ExceptionType.Error);

            return pluginObject;
        }

        /// <summary>
        /// Results are cached in PluginConfig.ModulePlugins, so only the first read scans the
        /// installed plugins and calls PluginConfig.InitPlugin on them. A module with no matching
        /// plugins returns null and is not cached, so it is scanned again on each call.
        /// </summary>
        private MPluginCollection GetPluginCollection(string moduleId)
        {
            MPluginCollection myPlugins = null;

            //读取的模块已经保存
            if (PluginConfig.ModulePlugins.ContainsKey(moduleId))
                myPlugins = PluginConfig.ModulePlugins[moduleId];
            else //首次读取的模块
            {
                if (PluginConfig.InstalledPlugins == null) return myPlugins;

                BPluginXmlConfig xmlConfig = new BPluginXmlConfig();
                //创建业务插件对象 并传入该模块中
                foreach (MPluginEntity item in PluginConfig.InstalledPlugins)
                {
                    //判断插件是否属于所传入的模块
                    bool isInclude = item.IsIncludeModule(moduleId);
                    if (!isInclude) continue;

                    PluginConfig.InitPlugin(item);

                    if (myPlugins == null)
                        myPlugins = new MPluginCollection();
                    myPlugins.Items.Add(item);
                }

                // The cache entry is added only when at least one plugin matched.
                if (myPlugins != null) PluginConfig.ModulePlugins.Add(moduleId, myPlugins);
            }

            return myPlugins;
        }

        /// <summary>
        /// Joins the tool names with '、' ("A" and "B" give "A、B") and asks the user. Only on Yes is
        /// each plugin marked as failed, in the database and in memory.
        /// </summary>
        private void AutoForbiddenPlugins(List<MPluginEntity> myExceptionPlugins)
        {
            string toolnames = string.Empty;
            foreach (MPluginEntity item in myExceptionPlugins)
            {
                toolnames += item.PluginDefine.ToolName + "、";
            }
            toolnames = toolnames.TrimEnd('、');

            string hint = string.Format(Resources.HP_006, toolnames);
            DialogResult result = UMessageBox.Ask(hint, BRIRITOR.UStyle.Model.DialogSizes.Standard);
            if (result != DialogResult.Yes) return;

            foreach (MPluginEntity item in myExceptionPlugins)
            {
                SetExceptionPluginState(item);
                item.SetException();
            }
        }

        private void SetExceptionPluginState(MPluginEntity myModel)
        {
            // State is written as the enum's numeric value. Single quotes in the hint and record
            // id are doubled so each value stays inside its SQL string literal.
            string sql = string.Format("update SYS_PLUGIN_MANAGE set State={0},HintInfo='{1}' where RecordID='{2}';",
                                          PluginStates.Exception.GetHashCode(),
                                          (myModel.HintInfo + "").Replace("'", "''"),
                                          (myModel.InstallInfo.RecordId + "").Replace("'", "''"));
            DataAccess.BizEntityHelper.DbHelper.ExecuteCommand(sql);
        }

        /// <summary>
        /// Throws on an empty module id. It returns early, before the warning bar, when the module
        /// has no plugins.
        /// </summary>
        public void LoadPlugins(string moduleId, Form owner, SubPluginTypes myPluginType, InitPluginEventHandler bizInitMethod)
        {
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.ParamZero);

            CurrentPlugins = GetPluginCollection(moduleId);
            if (CurrentPlugins == null) return;


            //创建插件对象
            foreach (MPluginEntity item in CurrentPlugins.Items)
            {
                // Plugins that are not in the normal state, or are stopped, get no object.
                if (item.State != PluginStates.Noraml || item.IsStop) continue;

                InitBizPlugin(item, myPluginType, bizInitMethod);
            }

            //提示插件异常警告条
            BindPluginWarningBar(owner);
        }

        public MUserPlugin CreatUserPlugin(string moduleId)
        {
            MUserPlugin myUserPlugin = new MUserPlugin();
            myUserPlugin.ModuleId = moduleId;
            myUserPlugin.UserId = UserPersonalize.UserInfo.UserId;
            // The filter is read only when a plugin calls this delegate, not when the context is
            // built.
            myUserPlugin.ReadUserPopedomFilter = () =>
            {
                var myFilter = UserPersonalize.GetDataPopedomFilter("RJModule_028", "");
                return myFilter;
            };

            return myUserPlugin;
        }

        protected delegate bool ExecutePlugin<T>(T myPlugin) where T : BRIRITOR.CysaRel.PlugIn.BizBaseAbstrace;

    }
}
