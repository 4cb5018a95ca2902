/*
 * Reads the plugin tools installed on this machine and builds plugin entities from them. It also
 * reads database version numbers and changes a plugin's stop or purchase state. GetInstallTools
 * reads this machine's install records, looks up each tool's definition, and keeps only the ones
 * CreatePluginEntity accepts. CreatePluginEntity requires a purchase record, and for tool type 2
 * also a valid config file in the plugin directory. StopPlugin and RefreshPluginBuy update the
 * in-memory entity, and StopPlugin also writes the new state to SYS_PLUGIN_MANAGE.
 */
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.BizComm.Storage;
using BRIRITOR.Common;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal class BPluginInit
    {

        private MToolBuy ReadPluginBuyInfo(string pluginId)
        {
            BizDataManage bizData = new BizDataManage();
            MToolBuy buyMODel = bizData.GetBuyTool(pluginId);

            return buyMODel;
        }

        public List<MPluginEntity> GetInstallTools()
        {
            //读取本机安装的工具记录
            string sql = string.Format("select * from SYS_PLUGIN_MANAGE where AssignCode='{0}' and state = 0 order by orders ", (InitMonitoring.MachineCode + "").Replace("'", "''"));
            List<MToolManage> myInstallTools = BizEntityHelper.GetList<MToolManage>(sql);

            // No records gives an empty list, so the method returns an empty list, never null.
            if (myInstallTools == null)
                myInstallTools = new List<MToolManage>();

            List<MPluginEntity> myPlugins = new List<MPluginEntity>();
            foreach (MToolManage myInstallTool in myInstallTools)
            {
                MToolInfo myToolInfo = BizEntityHelper.GetModel<MToolInfo>(myInstallTool.ToolId);
                // Install records whose tool definition is missing are skipped.
                if (myToolInfo == null) continue;

                MPluginEntity myItem = CreatePluginEntity(myToolInfo, myInstallTool);
                if (myItem == null)
                {
                    continue;
                }
                myPlugins.Add(myItem);
            }

            return myPlugins;
        }

        /// <summary>
        /// 创建插件实体
        /// </summary>
        /// <returns></returns>
        public MPluginEntity CreatePluginEntity(MToolInfo myToolInfo, MToolManage installInfo)
        {
            //读取购买记录
            MToolBuy buyMODel = ReadPluginBuyInfo(installInfo.ToolId);
            // A tool without a purchase record gets no entity, which also removes it from
            // GetInstallTools.
            if (buyMODel == null) return null;

            // The directory is the plugin root plus the install's relative ToolPath, concatenated
            // as-is. FilePath then adds "\" and the entrance file.
            string directory = FrameRunConfig.SoftwareDefine.PlugInDirectroy + installInfo.ToolPath;
            if (myToolInfo.ToolType == 2) //UES插件
            {
                bool isOk = PluginConfig.JudgePluginConfigFile(directory);
                if (!isOk) return null;
            }

            // The entity's initial state comes from the install record.
            MPluginEntity myEntity = new MPluginEntity(installInfo.State);
            myEntity.PluginId = installInfo.ToolId;
            myEntity.ModuleIds = myToolInfo.ModuelId;
            myEntity.PluginDefine = myToolInfo;
            myEntity.InstallInfo = installInfo;
            myEntity.Directory = directory;
            myEntity.FilePath = myEntity.Directory + @"\" + myToolInfo.ToolEntrance;
            myEntity.BuyInfo = buyMODel;

            return myEntity;
        }

        public int GetScriptVersion()
        {
            string sql = "select max(Version) from SYS_DB_UPDATE where ProductType='Script' and ProductId='1' and VersionType='1'";
            object myValue = BizEntityHelper.DbHelper.GetObject(sql);
            // When the query returns null, the version is 0.
            if (myValue == null) return 0;

            int scriptVersion = int.Parse(myValue.ToString());

            return scriptVersion;
        }

        public int GetCodeVersion()
        {
            string sql = "select max(Version) from SYS_DB_UPDATE where ProductType='BreezeTool' and  ProductId='2002' and  VersionType='1' ";
            object myValue = BizEntityHelper.DbHelper.GetObject(sql);
            // Same rule as GetScriptVersion: a null result gives 0.
            if (myValue == null) return 0;

            int codeVersion = int.Parse(myValue.ToString());

            return codeVersion;
        }

        public void StopPlugin(MPluginEntity myModel)
        {
            if (myModel == null)
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.NullRef);

            // The in-memory state changes first, then the stored state; a failed database write
            // leaves the two out of step.
            myModel.StopPlugin();

            //服务器记录（如果多台并发访问，后果不堪设想）
            string sql = string.Format("update SYS_PLUGIN_MANAGE set State={0} where RecordID='{1}';",
                 PluginStates.Stop.GetHashCode(), (myModel.InstallInfo.RecordId + "").Replace("'", "''"));
            BizEntityHelper.DbHelper.ExecuteCommand(sql);
        }

        public void RefreshPluginBuy(MPluginEntity model)
        {
            if (model == null)
                throw new CysaRelException(ExceptionType.Warning, ParamMessages.NullRef);

            // Re-reads the purchase record. Without one the plugin gets the HP_011 hint and is put
            // in the exception state; with one it is started.
            model.BuyInfo = ReadPluginBuyInfo(model.PluginId);
            if (model.BuyInfo == null)
            {
                model.HintInfo = Resources.HP_011;
                model.SetException();
            }
            else model.StartPlugin();
        }



    }
}
