/*
 * Builds the list of management entries that the settings screen offers the current user, ordered
 * by Index. CreateUserModules walks the keys of ManageConfig.SystemModules and filters each one
 * against the static UserPersonalize.UserInfo. Each key that passes is built by the
 * GetSystemModule factory and can have its name overridden. GetManageModules then appends the
 * configured custom modules that the user may see and sorts everything by Index. Built-in Index
 * values are 0–6 and 1001–1003, and custom entries get 100 and up, so custom entries fall between
 * the two groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.Monitoring;

namespace BRIRITOR.CysaRel.Manage.SystemSetting
{
    /// <summary>
    /// 系统管理业务
    /// </summary>
    class BSystemManage
    {
        /// <summary>
        /// 获取系统可管理模块列表
        /// </summary>
        /// <returns></returns>
        internal List<MManageSort> GetManageModules()
        {
            // Built-in entries come first, already filtered for the current user.
            List<MManageSort> myModules = CreateUserModules();
            if (ManageConfig.CustomSystemModules != null)
            {
                for (int i = 0; i < ManageConfig.CustomSystemModules.Count; i++)
                {
                    MManageSort mySortModel = ManageConfig.CustomSystemModules[i];
                    // A custom entry with an empty ModuleId is added for everyone. One with an id
                    // is added only when a user is loaded and that id is in the user's ModuleList.
                    if (!string.IsNullOrEmpty(mySortModel.ModuleId))
                    {
                        if (UserPersonalize.UserInfo == null) continue;
                        bool isExists = false;
                        if (UserPersonalize.UserInfo != null && UserPersonalize.UserInfo.ModuleList != null)
                            isExists = UserPersonalize.UserInfo.ModuleList.Exists(myModel => myModel.ModuleId == mySortModel.ModuleId);
                        if (!isExists) continue;
                    }
                    // The position in the config list becomes the Index, so the third custom entry
                    // gets 102. Custom entries stay below 1001 only while there are fewer than 901
                    // of them.
                    mySortModel.Index = 100 + i;
                    mySortModel.IsCustom = true;
                    myModules.Add(mySortModel);
                }
            }
            // OrderBy is a stable sort, so entries with equal Index keep the order in which they
            // were added.
            var myItems = myModules.OrderBy(myItem => myItem.Index);
            myModules = myItems.ToList();
            return myModules;
        }

        /// <summary>
        /// 获取指定的系统模块
        /// </summary>
        /// <param name="myType"></param>
        /// <returns></returns>
        private MManageSort GetSystemModule(SystemModules myType)
        {
            // Any SystemModules value not handled below leaves this null, and CreateUserModules
            // skips a null entry.
            MManageSort myModule = null;

            if (myType == SystemModules.RegisteManage)
                myModule = CreateRegisterManage();
            else if (myType == SystemModules.UserManage)
                myModule = CreateUserManage();
            else if (myType == SystemModules.AccountManage)
                myModule = CreateAccountManage();
            else if (myType == SystemModules.CodeManage)
                myModule = CreateCodeManage();
            else if (myType == SystemModules.NoticeManage)
                myModule = CreateNoticeManage();
            else if (myType == SystemModules.StyleManage)
                myModule = CreateStyleManage();
            else if (myType == SystemModules.LogoutManage)
                myModule = CreateLogoutManage();
            else if (myType == SystemModules.PopedomManage)
                myModule = CreatePopedomManage();
            else if (myType == SystemModules.ClientManage)
                myModule = CreateClientManage();
            else if (myType == SystemModules.PageMode)
                myModule = CreatePageManage();

            return myModule;
        }
        private MManageSort CreateRegisterManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.RegisteManage.ToString();
            myModule.SortName = Resources.H_218;
            myModule.ImageName = ManageUI.Image_Controls;
            // Index fixes the display position. Values 0–6 place these entries ahead of custom
            // entries, which start at 100.
            myModule.Index = 0;
            return myModule;
        }
        private MManageSort CreateUserManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.UserManage.ToString();
            myModule.SortName = Resources.H_219;
            myModule.ImageName = ManageUI.Image_User;
            myModule.Index = 1;
            return myModule;
        }
        private MManageSort CreateAccountManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.AccountManage.ToString();
            myModule.SortName = Resources.H_337;
            myModule.ImageName = ManageUI.Image_User;
            myModule.Index = 2;
            return myModule;
        }
        private MManageSort CreatePopedomManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.PopedomManage.ToString();
            myModule.SortName = Resources.H_373;
            myModule.ImageName = ManageUI.Image_Cabinet;
            myModule.Index = 3;
            return myModule;
        }
        private MManageSort CreateCodeManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.CodeManage.ToString();
            myModule.SortName = Resources.H_282;
            myModule.ImageName = ManageUI.Image_Text;
            myModule.Index = 4;
            return myModule;
        }
        private MManageSort CreateNoticeManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.NoticeManage.ToString();
            myModule.SortName = Resources.H_220;
            myModule.ImageName = ManageUI.Image_Notice;
            myModule.Index = 5;
            return myModule;
        }
        private MManageSort CreatePageManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.PageMode.ToString();
            myModule.SortName = Resources.H_375;
            myModule.ImageName = ManageUI.Image_Category;
            myModule.Index = 6;
            return myModule;
        }
        private MManageSort CreateStyleManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.StyleManage.ToString();
            myModule.SortName = Resources.H_227;
            myModule.ImageName = ManageUI.Image_Viewr;
            // Indexes from 1001 upward keep style, logout and client entries after every custom
            // entry.
            myModule.Index = 1001;
            return myModule;
        }
        private MManageSort CreateLogoutManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.LogoutManage.ToString();
            myModule.SortName = Resources.H_221;
            myModule.ImageName = ManageUI.Image_Logout;
            myModule.Index = 1002;
            return myModule;
        }
        private MManageSort CreateClientManage()
        {
            MManageSort myModule = new MManageSort();
            myModule.SortId = SystemModules.ClientManage.ToString();
            myModule.SortName = Resources.H_355;
            myModule.ImageName = ManageUI.Image_ClientUpdate;
            myModule.Index = 1003;
            return myModule;
        }
        /// <summary>
        /// 创建用户允许调整的模块
        /// </summary>
        /// <returns></returns>
        private List<MManageSort> CreateUserModules()
        {
            // Names in ManageConfig.ModuleNames replace the resource name of a built entry.
            List<MManageSort> myModules = new List<MManageSort>();
            MManageSort myModule = null;
            foreach (SystemModules myKey in ManageConfig.SystemModules.Keys)
            {
                // Account and permission entries need an extra check on top of the module-list
                // check below.
                if (myKey == SystemModules.AccountManage || myKey == SystemModules.PopedomManage)
                {
                    // The user's CloudAccount must equal the registered SoftwareAccount. When
                    // RegisterInfo is null the ?. yields null, so only a user whose CloudAccount
                    // is also null passes.
                    if (UserPersonalize.UserInfo == null || UserPersonalize.UserInfo.CloudAccount != Monitoring.InitMonitoring.RegisterInfo?.SoftwareAccount)
                    {
                        continue;// 工号不是企业用户时，不允许授权
                    }
                }
                string myModuleId = ManageConfig.SystemModules[myKey];
                bool isExists = false;
                // A key mapped to an empty module id is not gated by the user's module list and is
                // always shown.
                if (string.IsNullOrEmpty(myModuleId))
                    isExists = true;
                else
                {
                    // With no user or no module list, isExists stays false and a gated key is
                    // dropped.
                    if (UserPersonalize.UserInfo != null && UserPersonalize.UserInfo.ModuleList != null)
                        isExists = UserPersonalize.UserInfo.ModuleList.Exists(myModel => myModel.ModuleId == myModuleId);
                }
                if (!isExists) continue;

                myModule = GetSystemModule(myKey);
                if (myModule != null)
                {
                    // The configured name overrides the resource string set by the factory method.
                    if (ManageConfig.ModuleNames.ContainsKey(myKey)) myModule.SortName = ManageConfig.ModuleNames[myKey];
                    myModules.Add(myModule);
                }
            }
            return myModules;
        }

    }
}
