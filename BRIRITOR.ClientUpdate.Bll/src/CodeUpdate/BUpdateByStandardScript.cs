/*
 * Runs every file of a code table as one whole script, in ascending FileIndex order, with no
 * "---next" or "---go" splitting.
 */
using System;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 在代码包里存放执行脚本（从2.0升级开始的方式）
    /// </summary>
    internal class BUpdateByStandardScript : BPackageAbstract
    {
        //更新代码（补丁方式）.
        public override void BeginUpdate(MCodeTable myTable)
        {
            // 检查.
            if (null == myTable)
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Resources.H_461);

            // 脚本排序(新版本后面)
            ObjectComparer<MCodeFile> comparer = new ObjectComparer<MCodeFile>(typeof(MCodeFile), "FileIndex", Direction.ASC);
            // The caller's list is sorted in place, so files with higher FileIndex values run
            // after lower ones.
            myTable.Items.Sort(comparer);

            //2.更新代码文件.
            foreach (MCodeFile itemModel in myTable.Items)
            {
                //读取文件内容->生成sql并拼接.
                String scriptContent = ReadScriptContent(itemModel);
                //更新文件
                UpdateCodeFile(myTable.TableName, itemModel.FileName, scriptContent);
            }
        }
    }
}
