/*
 * Turns extra business subsystems into MBizSystem entries for the multi-window main form, either
 * by scanning reflected configuration or from a given list of plugin objects. Each entry gets the
 * plugin's id, title and image, falling back to OTHER_BUTTON_IMAGE. It also gets a panel factory
 * that returns the plugin's MainPanel. Entries are then checked against
 * UserPersonalize.ModuleCollection: a plugin with no matching module is marked forbidden, and
 * otherwise its name is replaced by the module name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.CysaRel.Reflect;

namespace BRIRITOR.CysaRel.Manage.MainForm.MultipleForm
{
    /// <summary>
    /// 主程序多窗体插件业务系统
    /// </summary>
    class BPluginSystem
    {
        /// <summary>
        /// 读取所有的额外的业务子系统(用UI插件的模式)
        /// </summary>
        public List<MBizSystem> ReadExtendSystem()
        {
            List<MBizSystem> myCollection = new List<MBizSystem>();
            // These flags are set through the type name before every scan, so they are shared
            // settings on ReadBizConfig rather than options of this call.
            ReadBizConfig.PreviousLevel = false;
            ReadBizConfig.AutoUnload = false;
            ReadBizConfig.ReflectConfigInfo(
                delegate(string appType, string bizType)
                {
                    // Filter callback: only entries whose bizType equals BIZSYSTEM_CLASSNAME reach
                    // the second callback.
                    if (bizType == StaticParams.BIZSYSTEM_CLASSNAME) return true;
                    return false;
                },
                delegate(IReflectConfig sender)
                {
                    // A null sender, or one that is not an IBizSystem, throws and ends the whole
                    // scan rather than skipping that entry.
                    if (sender == null)
                        throw new CysaRelException(string.Format(Properties.Resources.H_371, string.Empty), ExceptionType.BizReflect);
                    IBizSystem myConfig = sender as IBizSystem;
                    if (myConfig == null)
                        throw new CysaRelException(string.Format(Properties.Resources.H_371, sender.AppType), ExceptionType.BizReflect);
                    
                    MBizSystem bizSys = new MBizSystem();
                    bizSys.SystemId = myConfig.SystemId;
                    bizSys.Name = myConfig.Title;
                    bizSys.ButtonImage = StyleManage.GetImage(myConfig.ImageName);
                    if (bizSys.ButtonImage == null)
                        bizSys.ButtonImage = StyleManage.GetImage(StaticValue.OTHER_BUTTON_IMAGE);
                    // The sort id argument is ignored; BindPanel calls this once and caches the
                    // panel.
                    bizSys.OnCreateBindPanel = delegate(string mySortId)
                    {
                        return myConfig.MainPanel;
                    };
                    BRIRITOR.CysaRel.AuthInfo.MModuleDefine myDefine = UserPersonalize.ModuleCollection.Find(delegate(BRIRITOR.CysaRel.AuthInfo.MModuleDefine myItem)
                    {
                        return myItem.ModuleId == myConfig.SystemId;
                    });
                    // A plugin with no matching module is still listed, keeping its own title, but
                    // flagged forbidden.
                    if (myDefine == null) bizSys.IsForidden = true;
                    else bizSys.Name = myDefine.ModuleName;
                    myCollection.Add(bizSys);
                }
                , string.Empty
            );
            return myCollection;
        }


        public List<MBizSystem> CreateBizPluginSystems(List<BizMainAbstrace> myPluginCollection)
        {
            // Null input returns null, not an empty list.
            if (myPluginCollection == null) return null;
            List<MBizSystem> result = new List<MBizSystem>();
            foreach (BizMainAbstrace myItem in myPluginCollection)
            {
                // Items lacking SystemId or Title fall into the empty branch, and items with a
                // null MainPanel are skipped, so neither kind produces an entry.
                if (string.IsNullOrEmpty(myItem.SystemId) || string.IsNullOrEmpty(myItem.Title))
                {}
                else if (myItem.MainPanel == null)
                {
                    continue;
                }
                else
                {
                    MBizSystem bizSys = new MBizSystem();
                    bizSys.SystemId = myItem.SystemId;
                    bizSys.Name = myItem.Title;
                    bizSys.OnCreateBindPanel = delegate(string mySortId)
                    {
                        // MainPanel is read when BindPanel is first used, not when the entry is
                        // built.
                        return myItem.MainPanel;
                    };
                    bizSys.ButtonImage = StyleManage.GetImage(myItem.ImageName);
                    if (bizSys.ButtonImage == null)
                        bizSys.ButtonImage = StyleManage.GetImage(StaticValue.OTHER_BUTTON_IMAGE);
                    BRIRITOR.CysaRel.AuthInfo.MModuleDefine myDefine = UserPersonalize.ModuleCollection.Find(delegate(BRIRITOR.CysaRel.AuthInfo.MModuleDefine mymModel)
                    {
                        return mymModel.ModuleId == myItem.SystemId;
                    });
                    // Same permission rule as in ReadExtendSystem.
                    if (myDefine == null) bizSys.IsForidden = true;
                    else bizSys.Name = myDefine.ModuleName;
                    result.Add(bizSys);
                }
            }
            // The list is empty when every item was skipped.
            return result;
        }
    }
}
