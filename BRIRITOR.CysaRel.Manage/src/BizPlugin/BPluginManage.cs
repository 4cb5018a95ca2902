/*
 * Manages plugin records for the current machine by querying the metadata, install and purchase
 * tables through BizEntityHelper, building MPluginEntity objects from the rows, and switching or
 * deleting install rows. Purchase checks run as a chain. JudgeToolEnable calls the date check,
 * which may open the purchase form. That form shows a web page, then waits in a busy box while
 * QueryPluginPurchased blocks on an asynchronous download before rereading the purchase row. The
 * machine code, tool ids and install ids are spliced into SQL text after their single quotes are
 * doubled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Manage.BizPlugin.Model;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    /// <summary>
    /// 插件管理
    /// </summary>
    class BPluginManage
    {
        #region 私有方法

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal, so ab'c
            // becomes ab''c. A null value returns null.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// 获取更新插件地址配置(含插件当前ID和服务器ID替换)
        /// </summary>
        /// <param name="pluginId"></param>
        /// <returns></returns>
        private string GetPluginRenewAddress(string pluginId)
        {
            BizDataManage dataManage = new BizDataManage();
            //转换字符的参数
            MAddressInfo addresInfo = dataManage.GetAddressConfig("Tool_Plugin_Item");
            // Without the Tool_Plugin_Item address config, an empty string is returned and the
            // purchase browser opens with that empty address.
            if (addresInfo == null)
                return string.Empty;
            // The decrypted address holds the literal words pluginId and serverId, and every
            // occurrence of each word is replaced in turn. A null server id removes the serverId
            // word, because String.Replace with a null replacement deletes the matches.
            string address = addresInfo.GetDecryptAddress();
            //替换成当前插件ID
            address = address.Replace("pluginId", pluginId);
            //替换成当前服务器ID
            address = address.Replace("serverId", InitMonitoring.ServerInfo?.ServerId);
            return address;
        }
        /// <summary>
        /// 刷新插件购买信息
        /// </summary>
        /// <param name="pluginId"></param>
        private void RefreshPluginBuyInfo(string pluginId)
        {

            //是否有本地插件记录
            MPluginEntity entity = PluginConfig.InstalledPlugins.Find(myItem => myItem.PluginId == pluginId);
            //插件不存在
            if (entity == null)
                return ;
            //直接从数据库读取
            entity.BuyInfo = BizEntityHelper.GetModel<MToolBuy>(pluginId);
        }
        /// <summary>
        /// 验证控制模式合法性(时间方式)
        /// </summary>
        /// <param name="sender"></param>
        private bool ValidateToolControlByDate(MPluginEntity sender)
        {
            //启用时间判断
            if (sender.BuyInfo.ExpirationDate >= InitMonitoring.CurrentDate)
                return true;

            //是否重新购买
            bool renew = UMessageBox.Ask(Resources.H_396, DialogSizes.Standard, FormFactory.MainForm) == DialogResult.Yes;
            //重新购买
            if (!renew)
                return false;
            //打开购买界面
            sender.BuyInfo = OpenPluginBuyForm(sender.PluginDefine.ToolId);
            //购买后的时间判断
            if (sender.BuyInfo == null)
                return false;
            // The purchase row returned after buying must itself reach the current date. An expiry
            // equal to the current date counts as valid, since the comparison is >=.
            bool buyed = sender.BuyInfo.ExpirationDate >= InitMonitoring.CurrentDate;
                //购买合法
            return buyed;
        }

        #endregion

        #region 共有方法
        /// <summary>
        /// 创建插件排序集合
        /// </summary>
        /// <returns></returns>
        public List<MPluginSort> CreateSortCollection()
        {
            // Five sort options with string codes 1 to 5, each paired with a resource text. A new
            // list is built on every call.
            var sortItems = new List<MPluginSort>();
            sortItems.Add(new MPluginSort("1",Resources.HP_014));
            sortItems.Add(new MPluginSort("2", Resources.HP_015));
            sortItems.Add(new MPluginSort("3", Resources.HP_016));
            sortItems.Add(new MPluginSort("4", Resources.HP_017));
            sortItems.Add(new MPluginSort("5", Resources.HP_018));
            return sortItems;

        }
        /// <summary>
        /// 获取未安装的插件
        /// </summary>
        public List<MPluginEntity> GetNotInstallPlugins()
        {
            // These are metadata rows with no row in the plugin tool table for this machine. The
            // per-machine check follows in the loop.
            var condition = $@"select e.* from T_SO_Setting_plugin_metadata AS e
where not exists
(
select 1 from  T_SO_Setting_plugin_tool e1 where e1.Tool_Id=e.Tool_Id and e1.Machine_Id='{EscapeSqlValue(InitMonitoring.MachineCode)}'
)";
            // A null list makes the method return null rather than an empty list, so callers must
            // handle both.
            List<MToolInfo> toolList = BizEntityHelper.GetList<MToolInfo>(condition,false, false);
            if (toolList == null)
                return null;
            List<MPluginEntity> pluginList=new List<MPluginEntity>();
            foreach (MToolInfo myToolInfo in toolList)
            {
                var pluginCondition = string.Format(@"Machine_Id='{0}' and Tool_Id='{1}'",EscapeSqlValue(InitMonitoring.MachineCode),EscapeSqlValue(myToolInfo.ToolId));
                // The tool is dropped from the result if any install row for this machine and tool
                // is found by counting again per tool. This costs one count query for each
                // metadata row.
                var stateCount = BizEntityHelper.GetCount<MToolManage>(pluginCondition);
                //安装刷新时才安装成功
                if(stateCount >0)
                    continue;
                // Entities built here carry only the id and the metadata. Their purchase and
                // install info stay unset.
                MPluginEntity myEntity=new MPluginEntity {PluginId = myToolInfo.ToolId,PluginDefine = myToolInfo};
                //添加到安装集合
                pluginList.Add(myEntity);
            }
            return pluginList;
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="installId"></param>
        /// <param name="isStop"></param>
        public void UpdateInstallPluginState(string installId,bool isStop)
        {
            // GetHashCode on an enum value yields its underlying integer, so the state column
            // receives the numeric value of Stop or Noraml.
            int state = isStop ? PluginStates.Stop.GetHashCode() : PluginStates.Noraml.GetHashCode();
            var strSql = string.Format(@"update T_SO_Setting_plugin_tool set state={0} where id='{1}'",state, EscapeSqlValue(installId));
            BizEntityHelper.DbHelper.ExecuteCommand(strSql);
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="model"></param>
        public void DeleteInstalledPlugin(MToolManage model)
        {
            // A null model is rejected with an exception before any delete is attempted.
            if (model == null)
                throw new CysaRelException(ExceptionType.Error, "插件安装模型为空！(T_SO_Setting_plugin_tool)");
            BizEntityHelper.DeleteModel(model);
        }
        /// <summary>
        /// 获取本机已安装的插件
        /// </summary>
        /// <returns></returns>
        public List<MToolInfo> ReadInstallTools()
        {
            // A null query result is treated as an empty list, so this method returns an empty
            // list rather than null.
            var condition = $@"Machine_Id='{EscapeSqlValue(InitMonitoring.MachineCode)}'";
            //本机已安装插件列表
            var installPluginList = BizEntityHelper.GetList<MToolManage>(condition, false, false) ?? new List<MToolManage>();
            //存储插件信息(从元数据表中查找)
            var pluginList = new List<MToolInfo>();
            // Each install row costs one metadata lookup by ToolId. Rows without metadata add
            // nothing, so the result can be shorter than the install list.
            foreach (var installItem in installPluginList)
            {
                //安装元数据
                MToolInfo myToolInfo = BizEntityHelper.GetModel<MToolInfo>(installItem.ToolId);
                //不存在元数据表时，说明插件表被系统删除过
                if (myToolInfo == null)
                {
                }
                //插件列表
                else 
                    pluginList.Add(myToolInfo);
            }
            return pluginList;
        }
        /// <summary>
        /// 判定工具是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <returns>是否可用</returns>
        public bool JudgeToolEnable(MPluginEntity sender)
        {

            //插件状态
            bool isValid=false;
            //状态处理
            switch (sender.BuyInfo.ControlMode)
            {
                //预试用
                case ToolControlModes.DateTime:
                    // Only the DateTime control mode is evaluated, and any other mode leaves
                    // isValid false. BuyInfo must be non-null before this switch reads
                    // ControlMode.
                    isValid=ValidateToolControlByDate(sender);
                    break;
            }
            //设置运行状态
            sender.StartPlugin();
            return isValid;
        }

        /// <summary>
        /// 请求任务是否购买
        /// </summary>
        /// <param name="pluginId"></param>
        /// <returns></returns>
        public MToolBuy QueryPluginPurchased(string pluginId)
        {
            MToolBuy myToolBuy=null;
            // The callback clears this flag in its finally block. The polling loop below therefore
            // ends even when the response is an exception or the database read throws.
            bool isRunning =true;
            //控制权限信息
            ControlFactory cTool=new ControlFactory();
            // On an exception response myToolBuy stays null. Otherwise the purchase row is reread
            // from the database by plugin id after the download reports back.
            cTool.DownloadToolBuyInfo(pluginId, model => 
            {
                try
                {
                    //返回信息
                    if(model.IsException)
                        return ;
                    //插件购买信息
                    myToolBuy = BizEntityHelper.GetModel<MToolBuy>(pluginId);
                }
                finally
                {
                    isRunning = false;
                }

            });
            //等待返回
            while (isRunning)
                Thread.Sleep(200);
            // Polling every 200 ms blocks the calling thread until the callback has run. A null
            // result means a failed download or no purchase row.
            return myToolBuy;
        }
        /// <summary>
        /// 打开插件购买窗口
        /// </summary>
        /// <returns></returns>
        public MToolBuy OpenPluginBuyForm(string pluginId)
        {
            // A null or empty id throws before any window is shown.
            if (string.IsNullOrEmpty(pluginId))
                throw  new CysaRelException(ExceptionType.Error,"插件id为空不能打开插件购买窗口");
            //激活地址
            string url = GetPluginRenewAddress(pluginId);
            //打开插件购买窗口
            Form browser = FormFactory.CreateWebBrowserForm(Resources.HP_026, url);
            // ShowDialog blocks until the user closes the web page, so the purchase query starts
            // only after that.
            browser.ShowDialog(FormFactory.MainForm);
            //插件购买信息
            UThreadWatingBox box = new UThreadWatingBox(null);
            MToolBuy myBuyInfo = null;
            // myBuyInfo is set inside the delegate handed to the waiting box. The value returned
            // below is whatever that delegate has stored by the time Start returns.
            box.Start(myExector =>
            {
                myBuyInfo = QueryPluginPurchased(pluginId);
                return myBuyInfo;
            });
            return myBuyInfo;

        }

        /// <summary>
        /// 根据数据表，创建插件实体
        /// </summary>
        /// <param name="myToolInfo"></param>
        /// <returns></returns>
        public MPluginEntity CreateToolEntity( MToolInfo myToolInfo)
        {
            if (myToolInfo == null)
                throw new CysaRelException(ExceptionType.Error,"插件表不存在当前插件信息，可能插件表已被清除！(T_SO_Setting_plugin_metadata)");
            //插件购买信息
            var myToolBuy = BizEntityHelper.GetModel<MToolBuy>(myToolInfo.ToolId);
            // A missing purchase row raises a business exception that names the tool. The install
            // row is only looked up after this check passes.
            if (myToolBuy == null)
                throw new CysaRelException(string.Format(Resources.H_398,myToolInfo.ToolName), ExceptionType.Busines);
            //插件安装信息
            var installCondition = $@"Machine_Id='{EscapeSqlValue(InitMonitoring.MachineCode)}' and Tool_Id='{EscapeSqlValue(myToolInfo.ToolId)}'";
            MToolManage myBuyInfo = BizEntityHelper.GetModelByCondition<MToolManage>(installCondition, true, true);
            // Directory is the plugin root plus ToolPath, and FilePath appends a backslash and
            // ToolEntrance. For example, root Plugins\ with ToolPath A and entrance a.dll gives
            // Plugins\A\a.dll.
            if (myBuyInfo == null)
                throw new CysaRelException(string.Format(Resources.H_394, myToolInfo.ToolName), ExceptionType.Busines);
            //插件实体
            var myEntity = new MPluginEntity
            {
                PluginId = myToolInfo.ToolId,
                ModuleIds = myToolInfo.ModuelId,
                PluginDefine = myToolInfo,
                InstallInfo = myBuyInfo,
                //插件目录和文件路径
                Directory = FrameRunConfig.SoftwareDefine.PlugInDirectroy + myBuyInfo?.ToolPath,
                //文件路径
                FilePath = FrameRunConfig.SoftwareDefine.PlugInDirectroy + myBuyInfo?.ToolPath + "\\" + myToolInfo.ToolEntrance
            };
            // BuyInfo is assigned after construction, using the purchase row read at the start of
            // this method.
            myEntity.BuyInfo = myToolBuy;
            return myEntity;
        }

        #endregion
    }
}
