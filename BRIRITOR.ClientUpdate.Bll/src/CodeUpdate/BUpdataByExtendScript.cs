/*
 * Runs a code table whose files carry raw SQL, sorted by ascending FileIndex. ReadCurrenScript
 * splits a file on "---next" into exactly three parts: body, before-SQL and after-SQL. It keeps
 * the last two in fields, and FormatScriptText then splits any part on "---go" into separate
 * statements. A single file runs as before, body, after. With several files, the last file's parts
 * frame the run: its before-SQL precedes the first file, middle files run as they are, and its
 * body and after-SQL run last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 在代码包里存放SQL脚本（之前的补丁方式）
    /// </summary>
    internal class BUpdataByExtendScript : BPackageAbstract
    {
        #region 字段...

        /// <summary>
        /// These are set by ReadCurrenScript and read by its callers afterwards, so they hold the
        /// parts of the most recently split file.
        /// </summary>
        String m_BeforeSql;
        String m_AfterSql;
        String m_LastBizSql;

        #endregion

        //readCurrenScript.
        private String ReadCurrenScript(String tableName, MCodeFile myFile)
        {
            String contString = ReadScriptContent(myFile); //内容
            String[] arrText = contString.Split(new String[] { "---next" }, StringSplitOptions.None);
            // A file such as "BODY---nextBEFORE---nextAFTER" gives three parts; any other count
            // throws.
            if (arrText.Length != 3)
                throw new ClientUpdateException(String.Format(Resources.H_473, tableName), ExceptionTypes.BizDeal);

            // Only the before and after parts are formatted for the business database type; part 0
            // is returned as it is.
            m_BeforeSql = BReadSpecialScript.FormatExecuteSql(arrText[1], AppConfig.BizDBType);
            m_AfterSql = BReadSpecialScript.FormatExecuteSql(arrText[2], AppConfig.BizDBType);

            return arrText[0];
        }

        //获取文件更新内容.
        private List<String> GetAloneFileScript(String tableName, MCodeFile myFile)
        {
            // This call also sets m_BeforeSql and m_AfterSql, which the checks below depend on.
            String contString = ReadCurrenScript(tableName, myFile); //内容

            List<String> scriptContents = new List<String>();
            if (!String.IsNullOrEmpty(m_BeforeSql))
                scriptContents.AddRange(FormatScriptText(m_BeforeSql));

            scriptContents.AddRange(FormatScriptText(contString));

            if (!String.IsNullOrEmpty(m_AfterSql))
                scriptContents.AddRange(FormatScriptText(m_AfterSql));

            return scriptContents;
        }

        //执行多个文件更新.
        private void ExecuteMoreScript(MCodeTable myTable)
        {
            //读取最后的业务数据脚本.
            MCodeFile lastModel = myTable.Items[myTable.Items.Count - 1];
            // Only the last file is split by "---next"; its before-SQL and after-SQL apply to the
            // whole table, and its body is held back to run after every other file.
            m_LastBizSql = ReadCurrenScript(myTable.TableName, lastModel);

            //第一个文件.
            List<String> scriptContents = new List<String>();
            if (!String.IsNullOrEmpty(m_BeforeSql))
                scriptContents.AddRange(FormatScriptText(m_BeforeSql));

            // The first file is read whole, without any "---next" split.
            String contString = ReadScriptContent(myTable.Items[0]); //内容
            scriptContents.AddRange(FormatScriptText(contString));

            //更新文件.
            UpdateCodeFile(myTable.TableName, myTable.Items[0].FileName, scriptContents);

            //排除第一个与最后一个文件.
            for (int i = 1; i < myTable.Items.Count - 1; i++)
            {
                // Only middle files are handled here; with exactly two files this loop does not
                // run.
                String contentx = ReadScriptContent(myTable.Items[i]); //内容
                List<String> scriptContentx = FormatScriptText(contentx);

                //更新文件.
                UpdateCodeFile(myTable.TableName, myTable.Items[i].FileName, scriptContentx);
            }

            //执行最后的业务数据SQL.
            if (!String.IsNullOrEmpty(m_LastBizSql))
            {
                List<String> scriptContents1 = FormatScriptText(m_LastBizSql);
                // The last file's body and its after-SQL are passed with an empty file name
                // instead of the last file's name.
                UpdateCodeFile(myTable.TableName, String.Empty, scriptContents1);
            }

            if (!String.IsNullOrEmpty(m_AfterSql))
            {
                List<String> scriptContents1 = FormatScriptText(m_AfterSql);
                UpdateCodeFile(myTable.TableName, String.Empty, scriptContents1);
            }
        }

        //将文本转换成脚本集合.
        private List<String> FormatScriptText(String myText)
        {
            List<String> retInfo = new List<String>();

            // For example, "A---goB---go" becomes ["A","B"], because the empty trailing piece is
            // dropped.
            String[] arrText = myText.Split(new String[] { "---go" }, StringSplitOptions.RemoveEmptyEntries);
            // Only text that is empty or made only of "---go" markers yields no pieces; the
            // original text is then kept as one entry.
            if (arrText.Length == 0)
                retInfo.Add(myText);
            else
                retInfo = arrText.ToList();

            return retInfo;
        }

        //执行代码更新.
        public override void BeginUpdate(MCodeTable myTable)
        {
            // 检查.
            if (null == myTable)
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Resources.H_461);

            // 脚本排序（新版本后面）.
            ObjectComparer<MCodeFile> comparer = new ObjectComparer<MCodeFile>(typeof(MCodeFile), "FileIndex", Direction.ASC);
            // Sorts the caller's list in place, so higher FileIndex values run later.
            myTable.Items.Sort(comparer);

            //更新代码文件.
            if (myTable.Items.Count == 1)
            {
                List<String> scriptContent = GetAloneFileScript(myTable.TableName, myTable.Items[0]);
                UpdateCodeFile(myTable.TableName, myTable.Items[0].FileName, scriptContent);
            }
            else if (myTable.Items.Count > 1)
            {
                // A table with no files runs nothing.
                ExecuteMoreScript(myTable);
            }
        }
    }
}
