/*
 * Loads module records from BizDataManage, copies each into an MModuleDefine and returns them in
 * ascending SeqNo order. The public GetLocalModulueList fetches the records, converts them through
 * the private overload and then sorts the result.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.Common.IO;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting
{
    class BModuleManage
    {
        private List<MModuleDefine> GetLocalModuleList(List<MModuleInfo> myModuleList)
        {
            // A null source list gives an empty list rather than null, so callers can sort and
            // iterate without a check.
            if (myModuleList == null) return new List<MModuleDefine>();
            List<MModuleDefine> myDefines = new List<MModuleDefine>();
            foreach (MModuleInfo myModel in myModuleList)
            {
                MModuleDefine myDefine = new MModuleDefine();
                myDefine.Hint = myModel.Hint;
                myDefine.ModuleId = myModel.ModuleId;
                myDefine.ModuleName = myModel.ModuleName;
                // ModuleSort is matched to ModuleSorts by its text name, so a value whose name is
                // not defined there makes Enum.Parse throw and the whole conversion fails.
                myDefine.ModuleSort = (ModuleSorts)Enum.Parse(typeof(ModuleSorts), myModel.ModuleSort.ToString());
                // ModuleType is cast straight to ModuleStates without any range check.
                myDefine.ModuleState = (ModuleStates)myModel.ModuleType;
                myDefine.SeqNo = myModel.SeqNo;
                myDefine.ShortName = myModel.ShortName;
                myDefines.Add(myDefine);
            }
            return myDefines;
        }

        public List<MModuleDefine> GetLocalModulueList()
        {
            BizDataManage myManage = new BizDataManage();
            List<MModuleInfo> myModuleList = myManage.GetModuleList();
            List<MModuleDefine> myDefines = GetLocalModuleList(myModuleList);

            //排序
            ObjectComparer<MModuleDefine> myComparer = new ObjectComparer<MModuleDefine>(typeof(MModuleDefine), "SeqNo", Direction.ASC);
            myDefines.Sort(myComparer);
            return myDefines;
        }
    }
}
