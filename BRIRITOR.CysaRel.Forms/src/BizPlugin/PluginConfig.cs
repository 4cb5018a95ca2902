using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    /// <summary>
    /// 插件相关的配置;
    /// </summary>
    internal static class PluginConfig
    {
        /// <summary>
        /// 插件配置文件的，文件名;
        /// </summary>
        public const string PLUGIN_CONFIG_FILENAME ="PlugInConfig.xml";

        /// <summary>
        /// ModulePlugins is usable from first access. InstalledPlugins stays null until
        /// InitPluginSystem or ReloadPlugins runs.
        /// </summary>
        static PluginConfig()
        {
            ModulePlugins = new Dictionary<string, MPluginCollection>();
        }

        /// <summary>
        /// 当前 软件 需要的 程序集 版本
        /// 用于 更新 或者 启动 判断;
        /// </summary>
        public static Version RelyAssemblyVersion { get; private set; }
        /// <summary>
        /// 当前 软件 依赖数据库 版本
        /// 用于 更新 或者 启动 升级数据库 数据 结构;
        /// </summary>
        public static int RelyDatabaseVersion { get; private set; }
        /// <summary>
        /// 当前 依赖的 数据 版本
        /// </summary>
        public static int RelyDataVersion { get; private set; }
        /// <summary>
        /// 已经 安装的 插件 集合;
        /// </summary>
        public static List<MPluginEntity> InstalledPlugins { get; private set; }

        /// <summary>
        /// 模块 插件
        /// </summary>
        public static Dictionary<string, MPluginCollection> ModulePlugins { get; set; }

        /// <summary>
        /// 打开 插件 购买 窗体;
        /// </summary>
        public static Action OpenPluginPaymentForm { get; set; }

        /// <summary>
        /// 插件系统 初始化 命令;
        /// </summary>
        public static void InitPluginSystem()
        {
            // This replaces the installed list but does not call InitPlugin on its entries, unlike
            // ReloadPlugins.
            BPluginInit init = new BPluginInit();
            RelyAssemblyVersion = FrameRunConfig.SoftwareDefine.ClientVerion;
            RelyDatabaseVersion = init.GetScriptVersion();
            RelyDataVersion = init.GetCodeVersion();
            InstalledPlugins = init.GetInstallTools();
        }

        /// <summary>
        /// 刷新插件;
        /// 通知 插件，系统做出修改;
        /// 1. 刷新插件 状态;
        /// </summary>
        public static void RefreshPlugins()
        {
            // InstalledPlugins must already be loaded, or the loop throws NullReferenceException.
            // BuyInfo is reassigned on every run, so a tool dropped from the purchase list is
            // flagged again.
            BizDataManage manage = new BizDataManage();
            List<MToolBuy> buys = manage.GetBuyToolList();
            foreach (MPluginEntity myModel in InstalledPlugins)
            {
                // Gives the first purchase whose ToolId matches, or null if none does.
                myModel.BuyInfo = buys.Find(mySub => mySub.ToolId == myModel.PluginId);

                if (myModel.BuyInfo == null)
                {
                    myModel.HintInfo = Properties.Resources.HP_011;
                    myModel.SetException();
                    // Unbought tools are flagged and never started.
                    continue;
                }

                myModel.StartPlugin();
            }
        }

        /// <summary>
        /// 重新 加载 插件;
        /// 用于 工具 新购后，新 插入的插件;
        /// </summary>
        public static void ReloadPlugins()
        {
            // The whole list is replaced, so entities added earlier by AppendPlugin and their
            // state are discarded.
            BPluginInit init = new BPluginInit();
            InstalledPlugins = init.GetInstallTools();
            if (InstalledPlugins != null)
                InstalledPlugins.ForEach(mySub => InitPlugin(mySub));
        }

        /// <summary>
        /// 初始化 单个插件
        /// </summary>
        /// <param name="model"></param>
        public static void InitPlugin(MPluginEntity model)
        {
            try
            {
                // Repeat calls on an initialized entity do nothing.
                if (model.IsInitialize)
                    return;
                const string MY_XML_FILENAME = PluginConfig.PLUGIN_CONFIG_FILENAME;
                BPluginXmlConfig myXmlConfig = new BPluginXmlConfig();
                // Plain concatenation, so Directory must end with a separator. "C:\Tools\A\" gives
                // "C:\Tools\A\PlugInConfig.xml".
                string myPath = model.Directory + MY_XML_FILENAME;
                MReflectConfig myConfig = myXmlConfig.ReadConfig(myPath);
                model.ReflectConfig = myConfig;
                // EndInit runs only after ReflectConfig has been assigned.
                model.EndInit();
            }
            catch (Exception ex)
            {
                model.HintInfo = ex.Message;
                model.SetException();
            }
        }

        /// <summary>
        /// 是否 插件文件 存在;
        /// </summary>
        /// <param name="myDirectory">插件的目录;</param>
        /// <returns></returns>
        public static bool JudgePluginConfigFile(string myDirectory)
        {
            const string MY_XML_FILENAME = PluginConfig.PLUGIN_CONFIG_FILENAME;
            // Same separator rule as InitPlugin.
            string myPath = myDirectory + MY_XML_FILENAME;
            bool bIsExist = System.IO.File.Exists(myPath);
            return bIsExist;
        }

        /// <summary>
        /// 动态 添加插件;
        /// </summary>
        /// <param name="myToolInfo">插件对象;</param>
        /// <param name="myInstallInfo">插件的安装信息;</param>
        public static void AppendPlugin(MToolInfo myToolInfo, MToolManage myInstallInfo)
        {
            // InstalledPlugins must be loaded. A null entity is ignored, and a duplicate ToolId
            // keeps the existing entry. The added entity is not passed through InitPlugin here.
            if (myToolInfo == null)
                throw new CysaRelException(ExceptionType.User, "更新插件失败:更新插件的值不存在;");
            if (myInstallInfo == null)
                throw new CysaRelException(ExceptionType.User, "更插件失败:更新的安装信息不存在;");
            BPluginInit init = new BPluginInit();
            MPluginEntity model = init.CreatePluginEntity(myToolInfo, myInstallInfo);
            if (model == null)
                return;
            bool bIsExist = InstalledPlugins.Exists(myItem => myItem.PluginId == myToolInfo.ToolId);
            if (!bIsExist)
                InstalledPlugins.Add(model);
        }
    }
}
