/*
 * Runs a code table whose files hold data rows. The file whose name contains "Ref" splits on
 * "---next" into three parts: the insert column list, a before-SQL and an after-SQL. The update
 * then runs the before-SQL and deletes this table's rows from CMPT_CODE_UPDATETEMP. Next, each
 * non-empty line of every other file becomes one INSERT, in FileIndex order, and the after-SQL
 * runs last. InitTableConfig must run first, since every later step reads the fields it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 在代码包存放执行脚本（后来的补丁方式）
    /// </summary>
    internal class BUpdateByCustomScript : BPackageAbstract
    {
        #region 字段.

        /// <summary>
        /// All four fields are filled by InitTableConfig from the reference file.
        /// </summary>
        String m_ConfigFileName;//参考文件.
        String m_InsertFieldNames;
        String m_BeforeSql;
        String m_AfterSql;

        #endregion

        //获取表配置信息.
        private void InitTableConfig(MCodeTable myTable)
        {
            //配置文件名称.
            MCodeFile configFile = myTable.Items.Find(x => x.FileName.Contains("Ref"));
            // Find takes the first file whose name contains "Ref"; without one, the table cannot
            // be processed.
            if (null == configFile)
                throw new ClientUpdateException(String.Format(Resources.H_472, myTable.TableName));

            String fileText = ReadScriptContent(configFile);
            String[] texts = fileText.Split(new String[] { "---next" }, StringSplitOptions.None);
            if (texts.Length != 3)
                throw new ClientUpdateException(String.Format(Resources.H_473, myTable.TableName), ExceptionTypes.BizDeal);

            m_ConfigFileName = configFile.FileName;
            // Part 0 is used verbatim as the column list of every INSERT.
            m_InsertFieldNames = texts[0];
            m_BeforeSql = BReadSpecialScript.FormatExecuteSql(texts[1], AppConfig.BizDBType);
            m_AfterSql = BReadSpecialScript.FormatExecuteSql(texts[2], AppConfig.BizDBType);
        }

        //创建更新SQL列表.
        private List<String> CreateUpdateSql(String tableName, MCodeFile myFile)
        {
            String fileText = ReadScriptContent(myFile);

            //检查是否需要更新.
            List<String> retInfo = new List<String>();
            using (StringReader sr = new StringReader(fileText))
            {
                while (true)
                {
                    String tempInfo = sr.ReadLine();
                    if (null == tempInfo) break;
                    // Each remaining line must be a complete VALUES list that matches the column
                    // list. For example, columns "A,B" with the line "'x',1" give INSERT INTO
                    // CMPT_CODE_UPDATETEMP (A,B) VALUES ('x',1).
                    if (tempInfo == String.Empty) continue;

                    String itemSql = String.Format(@"INSERT INTO CMPT_CODE_UPDATETEMP ({1}) VALUES ({2})"
                                                    , tableName, m_InsertFieldNames, tempInfo);
                    retInfo.Add(itemSql);
                }
            }

            return retInfo;
        }

        //执行代码更新.
        public override void BeginUpdate(MCodeTable myTable)
        {
            // 检查.
            if (null == myTable)
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Resources.H_461);

            //参考文件配置.
            this.InitTableConfig(myTable);

            //脚本排序(新版本后面)
            ObjectComparer<MCodeFile> comparer = new ObjectComparer<MCodeFile>(typeof(MCodeFile), "FileIndex", Direction.ASC);
            myTable.Items.Sort(comparer);

            //前置SQL脚本.
            if (!String.IsNullOrEmpty(m_BeforeSql))
                UpdateCodeFile(myTable.TableName, m_ConfigFileName, m_BeforeSql);

            //更新数据脚本.
            String deleteSql = String.Format(@"DELETE FROM CMPT_CODE_UPDATETEMP WHERE TABLEALIAS = '{0}';", (myTable.TableName ?? String.Empty).Replace("'", "''"));
            // This table's rows are deleted before the inserts, so the inserts replace what an
            // earlier run left. Single quotes in the name are doubled to keep the SQL literal
            // intact.
            UpdateCodeFile(myTable.TableName, m_ConfigFileName, deleteSql);

            // The reference file is in the same list and is skipped by the same "Ref" test.
            foreach (MCodeFile itemModel in myTable.Items)
            {
                //排除参考文件.
                if (itemModel.FileName.Contains("Ref")) continue;

                //读取文件内容->生成sql并拼接.
                List<String> scriptContents = CreateUpdateSql(myTable.TableName, itemModel);
                //更新文件
                UpdateCodeFile(myTable.TableName, itemModel.FileName, scriptContents);
            }

            //最后的SQL脚本.
            if (!String.IsNullOrEmpty(m_AfterSql))
                UpdateCodeFile(myTable.TableName, m_ConfigFileName, m_AfterSql);
        }
    }
}
