/*
 * Installs, uninstalls and launches tools for the current machine, keeping shared static state:
 * the InstallTools list, a lazily filled s_InstallTools cache and the IsInitPlugin flag.
 * InitPluginSystem must run first, because InstallPlugin refuses to work until it sets that flag.
 * Installing checks the tool row and its purchase, writes a per-machine install record, then
 * updates PluginConfig and InstallTools. StartTool resolves a tool through GetInstallProduct,
 * validates it, and hands it to the web or local launcher. Each launcher first runs an enable
 * check on the main form's thread, then fills in parameters through the OnReadParamValue callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.IO;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.BizPlugin;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 插件管理
    /// </summary>
    public sealed class PluginManage
    {
        #region 属性 
        /// <summary>
        /// 已经安装的工具
        /// </summary>
        static List<MPluginEntity> s_InstallTools;
        
        /// <summary>
        /// 己初始化插件系统
        /// </summary>
        internal static bool IsInitPlugin { get; private set; } 

        /// <summary>
        /// 已经安装的工具
        /// </summary>
        public static List<MToolInfo> InstallTools { get; private set; } 

        /// <summary>
        /// 回调改函数，处理工具的流程
        /// </summary>
        public static PluginFlowEventHandle OnExecuteToolFlow { get; set; }

        /// <summary>
        /// 回调改函数，获取工具需要的参数数据
        /// </summary>
        public static ReadParamValueEventHandle OnReadParamValue { get; set; }

        #endregion
        #region 事件
        /// <summary>
        /// 插件改变后，触发的事件
        /// </summary>
        public static event EventHandler AfterPluginManageChanged; 
        #endregion

        #region 方法

        #region 
        /// <summary>
        /// 创建安装记录
        /// </summary>
        /// <param name="myPlugin"></param>
        /// <param name="relationPath"></param>
        private MToolManage CreateInstallRecord(MToolInfo myPlugin, string relationPath)
        {
            // The condition is built as raw SQL text, so both values go through EscapeSql; an
            // existing record for this machine and tool is reused, otherwise a new one is created.
            var wheres = string.Format("MachineCode = '{0}' and ToolId = '{1}'",
                EscapeSql(InitMonitoring.MachineCode), EscapeSql(myPlugin.ToolId));
            var myRecord = DataAccess.BizEntityHelper.GetModelByCondition<MToolManage>(wheres, false, true);
            if (myRecord == null)
                myRecord = new MToolManage(true);
            // Drops the leading separators and the first path segment, keeping the rest. For
            // example "\\Tools\\Calc\\calc.exe" trims to "Tools\\Calc\\calc.exe", IndexOf finds 5,
            // and Substring(6) stores "Calc\\calc.exe". With no separator IndexOf returns -1, and
            // Substring(0) keeps the whole string.
            relationPath = relationPath.TrimStart('\\');
            int seleptor = relationPath.IndexOf('\\');
            relationPath = relationPath.Substring(seleptor + 1);
            myRecord.InstallDate = DateTime.Now;
            myRecord.IsInstall = true;
            myRecord.MachineCode = InitMonitoring.MachineCode;
            // RecordId is regenerated even when an existing record was found above.
            myRecord.RecordId = LocalCodeManage.CreateUUID();
            myRecord.ToolId = myPlugin.ToolId;
            myRecord.ToolPath = relationPath;
            myRecord.UseNum = 0;
            myRecord.State = PluginStates.Noraml;
            myRecord.Remark = string.Empty;
            // A single UpdateModel call persists the record, whether it was reused or newly
            // created.
            DataAccess.BizEntityHelper.UpdateModel(myRecord);

            return myRecord;
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal; null
            // passes through, and string.Format then renders it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取己安装的工具
        /// </summary>
        /// <param name="toolId"></param>
        /// <returns></returns>
        static MPluginEntity GetInstallProduct(string toolId)
        {
            // Lookup order is the configured installed plugins, then the s_InstallTools cache,
            // then InstallTools; a hit at either of the first two returns at once.
            var myProduct = PluginConfig.InstalledPlugins.Find(myItem => myItem.PluginId == toolId);
            if (myProduct != null) return myProduct;

            if (s_InstallTools == null) s_InstallTools = new List<MPluginEntity>();

            myProduct = s_InstallTools.Find(myItem => myItem.PluginId == toolId);
            if (myProduct != null) return myProduct;

            // A tool missing from InstallTools always causes an exception. The database read only
            // chooses the message: H_393 with the id if no such tool row exists, or H_394 with the
            // tool name if it does.
            var myTool = InstallTools.Find(myItem => myItem.ToolId == toolId);
            if (myTool == null)
            {
                myTool = DataAccess.BizEntityHelper.GetModel<MToolInfo>(toolId);
                if (myTool == null) throw new CysaRelException(string.Format(Properties.Resources.H_393, toolId), ExceptionType.Logic);
                throw new CysaRelException(string.Format(Properties.Resources.H_394, myTool.ToolName), ExceptionType.Logic);
            }

            var myManage = new BRIRITOR.CysaRel.Manage.BizPlugin.BPluginManage();
            myProduct = myManage.CreateToolEntity(myTool);

            // A null entity is returned as is and not cached, so the next call builds it again.
            if (myProduct == null) return null;

            // Caching the built entity lets later StartTool calls for the same id skip
            // CreateToolEntity.
            s_InstallTools.Add(myProduct);
            return myProduct;
        }

        /// <summary>
        /// 插件发生改变，触发事件
        /// </summary>
        internal static void PluginManageChanged()
        {
            // Raised with null sender and null arguments; with no subscribers it does nothing.
            if (AfterPluginManageChanged != null)
                AfterPluginManageChanged(null, null);
        }

        /// <summary>
        /// 启动工具-Web方式
        /// </summary>
        /// <param name="myTool"></param>
        /// <param name="myParams"></param>
        static void StartWebTool(MPluginEntity myTool, string myParams = null)
        {
            var myResult = false;
            // The enable check runs through Invoke on the main form's thread, and Invoke waits for
            // it, so myResult is set before it is tested below.
            Action action = delegate
            {
                var myManage = new BRIRITOR.CysaRel.Manage.BizPlugin.BPluginManage();
                myResult = myManage.JudgeToolEnable(myTool); 
            };

            // If there is no main form or it is not created yet, the check never runs, myResult
            // stays false and the tool is not opened.
            if (FormFactory.MainForm != null && FormFactory.MainForm.Created)
                FormFactory.MainForm.Invoke(action);
            
            if (!myResult) return;

            var myUrl = GetToolUrl(myTool.PluginDefine);
            // The finished URL is handed to the shell, which opens it with the system's default
            // handler.
            System.Diagnostics.Process.Start(myUrl);
        }

        /// <summary>
        /// 获取工具链接地址
        /// </summary>
        /// <param name="myTool"></param>
        /// <returns></returns>
        private static string GetToolUrl(MToolInfo myTool)
        {
            var myUrl = myTool.ToolEntrance;
            // RunParams is a comma-separated list of placeholder names. For RunParams "A,,B" the
            // empty entry is skipped, then every "A" and every "B" in the entrance is replaced.
            // Entries are not trimmed, so "A, B" looks for " B".
            var myParams = myTool.RunParams.Split(','); 
            foreach (var item in myParams)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                var myValue = string.Empty;
                if(OnReadParamValue != null)
                    myValue = OnReadParamValue(myTool.ToolId, item);
                myUrl = myUrl.Replace(item, myValue);
            }
            return myUrl;
        }

        /// <summary>
        /// 启动工具-应用程序
        /// </summary>
        /// <param name="myTool"></param>
        /// <param name="myParams"></param>
        static void StartLocalTool(MPluginEntity myTool, string myParams = null)
        {
            // A missing executable also deletes its install record before the H_395 error is
            // thrown.
            if (!System.IO.File.Exists(myTool.FilePath))
            {
                DataAccess.BizEntityHelper.DeleteModel(myTool.InstallInfo);
                throw new CysaRelException(string.Format(Properties.Resources.H_395, myTool.PluginDefine.ToolName), ExceptionType.Logic);
            }

            var myResult = false;
            Action action = delegate
            {
                var myManage = new BPluginManage();
                myResult = myManage.JudgeToolEnable(myTool);
            };

            if (FormFactory.MainForm != null && FormFactory.MainForm.Created)
                FormFactory.MainForm.Invoke(action);
            
            if (!myResult) return;

            // An explicit myParams wins; otherwise the tool's configured RunParams are used.
            if (myParams == null) myParams = myTool.PluginDefine.RunParams;

            // A value starting with "[Param_" is treated as one placeholder, and the callback's
            // result replaces the whole string. This path passes PluginId, while the web path
            // passes ToolId.
            if (myParams.StartsWith("[Param_") && OnReadParamValue != null)
                myParams = OnReadParamValue(myTool.PluginId, myParams);
            
            var myManages = new StartProcess();
            myManages.StartSingleProcess(myTool.FilePath, myParams);
        }

        #endregion
        #region 公开

        #region 插件管理
        /// <summary>
        /// 安装软件系统工具
        ///重启系统后，才能生效
        /// </summary>
        /// <param name="pluginId">系统工具百宝箱</param>
        /// <param name="relationPath">相关路径</param>
        public void InstallPlugin(string pluginId,string relationPath)
        {
            // Order matters: arguments first, then initialization, then a silent return if already
            // installed. A missing tool row throws H_392, and an unpurchased tool returns silently
            // without writing anything.
            if (string.IsNullOrEmpty(pluginId))
                throw new CysaRelException(ExceptionType.Argument, "pluginId为空，参数是不正确的。");
            if (string.IsNullOrEmpty(relationPath))
                throw new CysaRelException(ExceptionType.Argument, "relationPath为空，参数是不正确的。");

            if (!IsInitPlugin)
                throw new CysaRelException(Properties.Resources.H_391, ExceptionType.Operate);


            var myIsExist = PluginConfig.InstalledPlugins.Exists(myItem => myItem.PluginId == pluginId);
            if (myIsExist) return;

            var myTool = DataAccess.BizEntityHelper.GetModel<MToolInfo>(pluginId);
            if (myTool == null)
                throw new CysaRelException(Properties.Resources.H_392, ExceptionType.CysaRelAccess);

            myIsExist = QueryPluginPurchased(pluginId);
            if (!myIsExist) return;
            
            // The database record is written before the in-memory config and list are updated.
            var myRecord= CreateInstallRecord(myTool, relationPath); 
            PluginConfig.AppendPlugin(myTool, myRecord); 
            if (InstallTools != null) InstallTools.Add(myTool);
            // Clearing ModulePlugins after each change keeps module lists from holding the old set
            // of installed plugins.
            PluginConfig.ModulePlugins.Clear();
        }

         
        /// <summary>
        /// 卸载软件系统工具
        /// </summary>
        /// <param name="pluginId"></param>
        /// <returns></returns>
        public void UnInstallPlugin(string pluginId)
        {
            if (string.IsNullOrEmpty(pluginId))
                throw new CysaRelException(ExceptionType.Argument, "pluginId为空，参数是不正确的。");

            // The database row for this machine and plugin is deleted even when the plugin is not
            // in the in-memory list.
            var mySql = string.Format("delete from BI_PluginManage where MachineCode='{0}' and PluginId='{1}'",
                EscapeSql(InitMonitoring.MachineCode), EscapeSql(pluginId));
            DataAccess.BizEntityHelper.DbHelper.ExecuteCommand(mySql);
            
            if (PluginConfig.InstalledPlugins == null) return;

            var myPlugin = PluginConfig.InstalledPlugins.Find(myItem => myItem.PluginId == pluginId);
            if(myPlugin == null) return;
            
            PluginConfig.InstalledPlugins.Remove(myPlugin);
            // Removal from InstallTools matches by the plugin's PluginDefine object reference.
            if (InstallTools != null) InstallTools.Remove(myPlugin.PluginDefine);
            PluginConfig.ModulePlugins.Clear();
        }

         
        /// <summary>
        /// 查询插件是否有效，如果有效，则不显示购买框
        /// </summary>
        public bool QueryPluginPurchased(string pluginId)
        {
            if (string.IsNullOrEmpty(pluginId))
                throw new CysaRelException(ExceptionType.Argument, "pluginId为空，参数是不正确的。");

            // A local purchase row for the id is enough; only when none exists is BPluginManage
            // asked.
            var myBuy = DataAccess.BizEntityHelper.GetModel<MToolBuy>(pluginId);
            if (myBuy != null) return true;

            var myManage = new BRIRITOR.CysaRel.Manage.BizPlugin.BPluginManage();
            myBuy = myManage.QueryPluginPurchased(pluginId);
            var myResult = (myBuy != null);
            return myResult;
        }
        #endregion 

        #region 启动工具
        /// <summary>
        /// 初始化插件系统，加个方法的目的是为了调用时，能够确保相关的资源库一定被加载到
        /// </summary>
        public static void InitPluginSystem()
        {
            // The forms-side plugin configuration is initialized before InstallTools is read.
            BRIRITOR.CysaRel.Forms.BizPlugin.PluginConfig.InitPluginSystem();
            var myManage = new BRIRITOR.CysaRel.Manage.BizPlugin.BPluginManage();
            InstallTools = myManage.ReadInstallTools();
            // Registers how PluginConfig opens the purchase UI: a modal FrmPluginManage
            // preselected on the H_22196 node.
            PluginConfig.OpenPluginPaymentForm = () =>
            {
                var myForm = new BRIRITOR.CysaRel.Manage.BizPlugin.FrmPluginManage();
                myForm.DefaultSortNodeValue = Properties.Resources.H_22196;
                myForm.ShowDialog(); 
            };
           
           
            // The flag is set last, so InstallPlugin keeps refusing until every step above has
            // finished.
            IsInitPlugin = true;
        }


        /// <summary>
        /// 重新查询己安装的工具，可主动调用
        /// </summary>
        public static void ReloadInstallTools()
        {
            var myManage = new BRIRITOR.CysaRel.Manage.BizPlugin.BPluginManage();
            // Replaces the list reference only; IsInitPlugin and the s_InstallTools cache are left
            // as they are.
            InstallTools = myManage.ReadInstallTools();
        }

        /// <summary>
        /// 启动工具，如：应用程序、Dll、资源文件
        /// 打开建模界面，打开查询界面、打开HTML页面
        /// </summary>
        /// <param name="myToolId">工具Id</param>
        /// <param name="myParams">参数值，多个用逗号隔开</param>
        public static void StartTool(string myToolId, string myParams = null)
        {
            var myTool = GetInstallProduct(myToolId);
            // A stopped tool fails with H_408 first. A null result skips that check and fails on
            // the next one with H_398, as does a tool without BuyInfo. Missing InstallInfo fails
            // with H_394.
            if (myTool != null && myTool.IsStop)
                throw new CysaRelException(Properties.Resources.H_408, ExceptionType.Logic);
            if (myTool == null || myTool.BuyInfo == null)
                throw new CysaRelException(string.Format(Properties.Resources.H_398, myToolId), ExceptionType.Logic);
            if (myTool.InstallInfo == null)
                throw new CysaRelException(string.Format(Properties.Resources.H_394, myTool.PluginDefine.ToolName), ExceptionType.Logic);

            switch (myTool.PluginDefine.RunType)
            {
                case RunTypes.Web:
                    StartWebTool(myTool, myParams); break;
                // RunTypes.None returns before the activity update below, so no activity is
                // recorded for it.
                case RunTypes.None: return;
                default:
                    StartLocalTool(myTool, myParams); break;
            }

            // Activity is recorded even when a launcher returned early because its enable check
            // was false.
            FrameRunConfig.UpdateSoftwareActivity(myToolId, ActivityBizTypes.Plugin);
        }


        #endregion
        #endregion

        #endregion

    }
}
