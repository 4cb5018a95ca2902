/*
 * Works out which modules a user may see, filtering a full module list that the caller passes in.
 * GetModuleList branches on the account type, and a normal account goes through GetModuleByNormal.
 * That method loads each of the user's roles through BizEntityHelper and gathers modules from the
 * role's permission items. Items of a system role select modules by ModuleId prefix through
 * CreateSystemRoleModule, and items of any other role select the module whose ModuleId matches
 * exactly. The class keeps no state, so its calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.CysaRel;
namespace BRIRITOR.CysaRel.AuthInfo
{
    /// <summary>
    /// 权限管理系统 的摘要描述。
    /// </summary>
    public class BUserPopedom
    {
        /// <summary>
        /// 按用户账号取得模块集合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="moduleCollection"></param>
        /// <returns></returns>
        public List<MModuleDefine> GetModuleList(MUserDefine sender,List<MModuleDefine> moduleCollection)
        {
            // A null user is rejected with a parameter exception before its account type is read.
            if (sender == null)
            {                
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ParamIllegal, StringResource.Table.UserNameNull);
            }            
            List<MModuleDefine> returnModuleColl = null;
            // Only Normal and Super are handled; any other account type leaves the result null
            // rather than an empty list.
            switch (sender.AccountType)
            {
                case AccountTypes.Normal:
                    returnModuleColl=GetModuleByNormal(sender.RoleList,moduleCollection);
                    break;
                case AccountTypes.Super:
                    // A super account gets back the caller's own list instance, not a copy.
                    returnModuleColl = moduleCollection;
                    break;
            }
            return returnModuleColl;
        }
            /// <summary>
            /// 按操作员获取按模块
            /// </summary>
            /// <param name="myRoles"></param>
            /// <param name="moduleCollection"></param>
            /// <returns></returns>
        private List<MModuleDefine> GetModuleByNormal(List<MUserRole> myRoles, List<MModuleDefine> moduleCollection)
        {
            // A user with no role list gets an empty list, and so no modules.
            if (myRoles == null)
            {
                return new List<MModuleDefine>();
            }

            // A role id of "SuperRole", the same text as MRoleDefine.SuperRoleID, grants the whole
            // module list at once and skips the per-role loading below.
            if (myRoles.Exists(mySub => mySub.RoleId == "SuperRole"))
            {
                return moduleCollection;
            }
            List<MModuleDefine> returnModuleColl = new List<MModuleDefine>();
            foreach (MUserRole myRole in myRoles)
            {
                // Each role is loaded by its id; a role that is not found, or has no permission
                // items, adds nothing.
                var role = DataAccess.BizEntityHelper.GetModel<MRoleDefine>(myRole.RoleId);
                if (role != null && role.Items != null && 0 != role.Items.Count)
                {
                    if (role.IsSystemRole)
                    {
                        var firstTimeRoleColl = this.CreateSystemRoleModule(role, moduleCollection);
                        returnModuleColl.AddRange(firstTimeRoleColl);
                    }
                    else
                    {
                        foreach (MPopedomDefine myRolePopedom in role.Items)
                        {
                            if (!returnModuleColl.Contains(myRolePopedom))
                            {
                                // The first module whose ModuleId equals the item's ModuleId is
                                // added; an item that names no listed module is ignored.
                                MModuleDefine myModule = moduleCollection.Find(mySub => mySub.ModuleId == myRolePopedom.ModuleId);
                                if (myModule != null)
                                {
                                    returnModuleColl.Add(myModule);
                                }
                            }
                        }
                    }

                }
            }
            return returnModuleColl;
        }


        /// <summary>
        /// 系统角色时，取权限包括的模块；只需要权限的前缀匹配即可
        /// </summary>
        /// <param name="myRole"></param>
        /// <param name="moduleCollection"></param>
        /// <returns></returns>
        private List<MModuleDefine> CreateSystemRoleModule(MRoleDefine myRole, List<MModuleDefine> moduleCollection)
        {
            List<MModuleDefine> returnModuleColl = new List<MModuleDefine>();
            foreach (MPopedomDefine myPopedom in myRole.Items)
            {
                // Prefix match: an item with ModuleId "01" picks up modules "01", "0101" and
                // "0102" but not "02". A module that matches several items is added once for each
                // match.
                var searchedModuleColl = moduleCollection.FindAll(mySub => mySub.ModuleId.StartsWith(myPopedom.ModuleId));
                returnModuleColl.AddRange(searchedModuleColl);
            }
            return returnModuleColl;
        }
    }
}
