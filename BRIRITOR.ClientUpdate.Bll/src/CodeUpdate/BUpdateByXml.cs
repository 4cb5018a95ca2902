/*
 * Builds SQL for each file of a code table from that file's XML body, keeping the list order. The
 * table's UpdateType selects one builder: standard, local force, local judge, local mapping, local
 * child or local more. The builder gets the app config and the XML read by file name, and returns
 * the statements that UpdateCodeFile runs for that file. Any failure while building is rethrown as
 * a ClientUpdateException that names the file.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Properties;
using System.Xml.Serialization;
using BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 通过XML结构生成SQL脚本（当前方式）.
    /// </summary>
    internal class BUpdateByXml : BPackageAbstract
    {
        //执行代码更新.
        public override void BeginUpdate(MCodeTable myTable)
        {
            // 检查.
            if (null == myTable)
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Resources.H_461);

            // 更新代码文件.
            foreach (MCodeFile itemModel in myTable.Items)
            {
                // Every file of the table uses the same builder type, because the choice depends
                // only on the table.
                List<String> sqlList = CreateUpdateSqlList(myTable, itemModel);
                UpdateCodeFile(myTable.TableName, itemModel.FileName, sqlList);
            }
        }

        //生成更新SQL.
        private List<String> SubCreateUpdateSqlList(MCodeTable myTable, MCodeFile myCodeFile)
        {
            BCreateByXmlAbstract sqlBuild = null;
            List<String> retInfo = new List<String>();

            //生成SQL脚本->各种方式.
            switch (myTable.UpdateType)
            {
                case CodeUpdateTypes.Standard:
                    sqlBuild = new BCreateStandardSql(myTable);
                    break;

                case CodeUpdateTypes.LocalForce:
                    sqlBuild = new BCreateLocalForceSql(myTable);
                    break;

                case CodeUpdateTypes.LocalJudge:
                    sqlBuild = new BCreateLocalJudgeSql(myTable);
                    break;

                case CodeUpdateTypes.LocalMapping:
                    sqlBuild = new BCreateLocalMappingSql(myTable);
                    break;

                case CodeUpdateTypes.LocalChild:
                    sqlBuild = new BCreateLocalChild(myTable);
                    break;

                case CodeUpdateTypes.LocalMore:
                    sqlBuild = new BCreateLocalMore(myTable);
                    break;
            }

            //返回Sql.
            if (sqlBuild != null)
            {
                // If UpdateType matches no case, sqlBuild stays null and the file gets an empty
                // statement list.
                sqlBuild.AppConfig = this.AppConfig;
                // The XML body has to be set before CreateUpdateSqlList, which builds the
                // statements from it.
                sqlBuild.XmlBody = ReadCodePackageBody(myCodeFile.FileName);
                retInfo = sqlBuild.CreateUpdateSqlList(myCodeFile);
            }

            return retInfo;
        }

        //6.创建更新SQL列表.
        private List<String> CreateUpdateSqlList(MCodeTable myTable, MCodeFile myCodeFile)
        {
            try
            {
                List<String> retInfo = SubCreateUpdateSqlList(myTable, myCodeFile);
                return retInfo;
            }
            catch (Exception ex)
            {
                //异常.
                String errInfo = String.Format(Resources.H_467, myCodeFile.FileName);
                // The original exception is kept as the inner exception, and the message adds the
                // file name.
                throw new ClientUpdateException(errInfo, ex, ExceptionTypes.BizDeal);
            }
        }
    }
}
