/*
 * Copies every record of an update XML report into the standard code table as Insert statements,
 * truncating the table first when the file's FileIndex is 1. It also sorts the records into new,
 * force-update and one-time lists for the local-table builders. The constructor builds the column
 * list once, and each record's value list follows the same field order, with the one-time sign
 * column last when configured.
 */
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common;
using BRIRITOR.NetLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    /// <summary>
    /// 处理本地存储，如果文本格式和二进制格式，存储格式一致。文本只是便于查询
    /// </summary>
    internal class BCreateStandardSql : BCreateByXmlAbstract
    {
        /// <summary>
        /// Comma-separated column list shared by every Insert this instance builds.
        /// </summary>
        private string m_StandardFieldNames;
        public BCreateStandardSql(MCodeTable myTableConfig)
            : base(myTableConfig)
        {
            m_StandardFieldNames = GetStandardFieldNames(myTableConfig);
        }

        /// <summary>
        /// The classified node lists are discarded here; only the statements are returned.
        /// </summary>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            MCodeUpdateInfo updateInfo;
            List<string> mySqlCollection = CreateStandardSql(myCodeFile, out updateInfo);
            return mySqlCollection;
        }

        protected List<string> CreateStandardSql(MCodeFile myCodeFile, out MCodeUpdateInfo myUpdateInfo)
        {
            List<string> mySqlCollection = new List<string>();
            // Only FileIndex 1 empties the table; files with other indexes only add rows.
            if (myCodeFile.FileIndex == 1)
            {
                string deleteSql = string.Format("Truncate table {0}", TableConfig.TableName);
                mySqlCollection.Add(deleteSql);
            }

            XmlDocument myXmlContent = ReadCodeContent();

            //记录节点中的数据要导入数据库中。
            XmlNodeList allRecordNode = myXmlContent.SelectNodes("Update/Record");
            if (allRecordNode == null)
                throw new ClientUpdateException(string.Format(Resources.H_464, TableConfig.TableName), ExceptionTypes.BizDeal);

            myUpdateInfo = new MCodeUpdateInfo();
            foreach (XmlNode singleRecord in allRecordNode)
            {
                string valueString = GetStandardFieldValueString(TableConfig, singleRecord);
                string strSql = string.Format("Insert Into {0}({1})Values({2})",
                    TableConfig.TableName, m_StandardFieldNames, valueString);
                mySqlCollection.Add(strSql);

                // For the Once update type, records are still inserted but none is classified.
                if (TableConfig.UpdateType == CodeUpdateTypes.Once)
                    continue;

                //全局强制更新 
                string forceAttr = singleRecord.Attributes["IsForceUpdate"].Value;
                // Records must carry IsForceUpdate and IsNew attributes, and QueryCode when a
                // one-time column is configured; a missing attribute makes the indexer return
                // null, so reading Value throws. A forced record never enters the one-time list,
                // while IsNew is checked separately, so one record can be both new and forced.
                if (forceAttr == "1")
                    myUpdateInfo.ForceNodes.Add(singleRecord);
                else
                {
                    //局部强制更新
                    if (!string.IsNullOrEmpty(TableConfig.LocalOneSignName))
                    {
                        string singleSign = singleRecord.Attributes["QueryCode"].Value;
                        if (!string.IsNullOrEmpty(singleSign))
                            myUpdateInfo.OnceNodes.Add(singleRecord);
                    }
                }

                //处理新增
                string newAttr = singleRecord.Attributes["IsNew"].Value;
                if (newAttr == "1")
                    myUpdateInfo.NewNodes.Add(singleRecord);
            }

            //XML文件中的记录数也就是文件中的记录数
            int count = mySqlCollection.Count;
            // The truncate statement is not a record, so it is taken off the logged count: three
            // records in the first file give four statements and a count of 3.
            if (myCodeFile.FileIndex == 1)
                count = count - 1;
            BUpdateResultLog.AddCodeUpdate(TableConfig, count);

            return mySqlCollection;
        }

        /// <summary>
        /// Example: fields A and B with one-time column S give "A,B,S". A one-time column that is
        /// also a configured field is rejected, because it would appear twice.
        /// </summary>
        private string GetStandardFieldNames(MCodeTable myTable)
        {
            StringBuilder columnName = new StringBuilder(100);
            for (int i = 0; i < myTable.FieldCollection.Count; i++)
            {
                if (i == 0)
                    columnName.Append(myTable.FieldCollection[i].FieldName);
                else
                    columnName.AppendFormat(",{0}", myTable.FieldCollection[i].FieldName);
            }

            //加入一次性更新字段。
            if (!string.IsNullOrEmpty(myTable.LocalOneSignName))
            {
                //已经存在这个字段
                bool isExist = myTable.FieldCollection.Exists(field => field.FieldName == myTable.LocalOneSignName);
                if (isExist)
                    throw new ClientUpdateException(string.Format(Resources.H_484, myTable.TableCaption), ExceptionTypes.BizDeal);

                columnName.AppendFormat(",{0}", myTable.LocalOneSignName);
            }
            return columnName.ToString();
        }

        /// <summary>
        /// Parses the XmlBody bytes into a document.
        /// </summary>
        private XmlDocument ReadCodeContent()
        {
            MemoryStream myStream = new MemoryStream(XmlBody);
            XmlDocument xFile = new XmlDocument();
            xFile.Load(myStream);
            return xFile;
        }

        private string GetStandardFieldValueString(MCodeTable myTable, XmlNode myParent)
        {
            //先获取字段名，获取相关的值，生成一个值列表用于当前。
            StringBuilder strSql = new StringBuilder(100);

            foreach (MCodeField singleField in myTable.FieldCollection)
            {
                //获取节点，获取节点Text属性
                XmlNode valueNode = myParent.SelectSingleNode(singleField.FieldAlias);
                // An absent element gets an empty string literal rather than NULL, keeping the
                // value count equal to the column count.
                if (valueNode == null)
                    strSql.Append(",''");
                else
                {
                    string nodeValue = valueNode.InnerText;
                    string formatValue = FormatFieldValue(singleField, nodeValue);
                    strSql.Append("," + formatValue);
                }
            }

            if (!string.IsNullOrEmpty(myTable.LocalOneSignName))
            {
                string singleSign = myParent.Attributes["QueryCode"].Value;
                strSql.AppendFormat(",'{0}'", singleSign.Replace("'", "''"));
            }

            string newValue = strSql.ToString();
            // Each value is added with a leading comma, so the first comma is trimmed afterwards:
            // fields A and B give ",a,b" and then "a,b".
            newValue = newValue.TrimStart(',');
            return newValue;
        }
    }
}
