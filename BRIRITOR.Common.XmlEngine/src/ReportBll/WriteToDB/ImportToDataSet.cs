/*
 * Turns an XML report byte array into a DataSet whose tables and columns carry the names from the
 * template, without writing to a database. ReadFromXmlReport builds a TempletAnalyse from the
 * template, reads the XML with DTDs prohibited, clears relations and converts binary fields. It
 * then renames tables according to ExtendNodeRule and renames columns from node names to data
 * properties. ExtendNodeRule must be set before reading, because the renaming step reads its
 * TableNameType. Unlike the import path, columns are not removed, except when two nodes map to the
 * same data property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Xml;

using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
    /// <summary>
    ///	将XML报表读取为DataSet的类
    /// </summary>
    class ImportToDataSet
    {
        #region 成员变量

        /// <summary>
        /// 读取模板信息的实体类
        /// </summary>
        private TempletAnalyse m_TempletAnalyseInstance = null;

        /// <summary>
        /// 列名扩展规则
        /// </summary>
        public MExtendNodeRule ExtendNodeRule { get; set; }
        #endregion

        /// <summary>
        /// 将指定数据结构的XML文档的内容读取为DataSet
        /// </summary>
        /// <param name="tableTemplet">数据结构模板类</param>
        /// <param name="xmlContent">XML文件的字节数组</param>
        public DataSet ReadFromXmlReport(IReportTemplate tableTemplet, byte[] xmlContent)
        {
            // A template that is not a TempleteConfig yields null here, and it is passed straight
            // to TempletAnalyse.
            TempleteConfig defaultTemplete = tableTemplet as TempleteConfig;
            m_TempletAnalyseInstance = new TempletAnalyse(defaultTemplete);
            FieldValueManage fieldManage = new FieldValueManage();

            // 读出XML到DataSet
            using (DataSet myDataSet = this.ReadXmlDataSet(xmlContent))
            {
                // 清除XML里任何数据关系
                myDataSet.Relations.Clear();

                // 转换所有二进制字段（XML里的base64Binary类型转换为SqlDbType.VarBinary类型）
                fieldManage.SwitchBinaryFieldType(myDataSet, m_TempletAnalyseInstance.TableCollect);

                // 设置表名和字段名
                this.SetTableAndFieldName(myDataSet);
                // Binary conversion runs before renaming because it finds tables by their XML node
                // names.
                return myDataSet;
            }
        }

        /// <summary>
        /// 读取内嵌XML文档为DataSet
        /// </summary>
        /// <param name="myContent">byte[]</param>
        /// <returns>树型结构的DataSet</returns>
        private DataSet ReadXmlDataSet(byte[] myContent)
        {
            DataSet myDataSet = new DataSet();
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document containing a DTD makes the reader throw an XmlException, and with no
            // resolver no external resource is loaded.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            // 通过流访问XML
            using (MemoryStream xmlStream = new MemoryStream(myContent))
            {
                using (XmlReader reader = XmlReader.Create(xmlStream, settings))
                    myDataSet.ReadXml(reader);
            }
            return myDataSet;
        }

        /// <summary>
        /// 设置表名和字段名（多余的字段在这里去掉）
        /// </summary>
        private void SetTableAndFieldName(DataSet myDataSet)
        {
            foreach (string tableName in m_TempletAnalyseInstance.TableCollect.Keys)
            {
                // 没有数据，忽略
                DataTable myTable = myDataSet.Tables[tableName];
                if (myTable == null)
                    continue;

                TempletNode myNode = m_TempletAnalyseInstance.TableCollect[tableName];
                // Reading TableNameType fails if ExtendNodeRule was never set.
                switch (ExtendNodeRule.TableNameType)
                {
                    case NodeNameTypes.Default:
                    // Default behaves like DataProperty and uses the database table name.
                    case NodeNameTypes.DataProperty:
                        myTable.TableName = myNode.DataTableName;
                        break;
                    case NodeNameTypes.NodeName:
                        // NodeName keeps the XML name, so it stays equal to the TableCollect key.
                        // A value not listed in the switch leaves the name unchanged.
                        myTable.TableName = myNode.NodeName;
                        break;
                }
                // Columns are renamed to data properties whichever table naming rule applied.
                this.SetColumnName(myTable, myNode.Items);
            }
        }

        /// <summary>
        /// 循环设置表头字段名称（XML字段到DataBase列名的映射）
        /// </summary>
        /// <param name="myTable">DataTable</param>
        /// <param name="nodeCollect">结构模板结点的集合</param>
        private void SetColumnName(DataTable myTable, List<TempletNode> nodeCollect)
        {
            // The first node mapped to a DataProperty keeps its column. A later node with the same
            // DataProperty has its column removed; for example, A and B both mapping to Code leave
            // just one Code column, taken from A.
            List<string> nameCollect = new List<string>();
            foreach (TempletNode node in nodeCollect)
            {
                // 字段已经不存在，忽略
                if (!myTable.Columns.Contains(node.NodeName))
                    continue;

                // 字段类型不存在，忽略
                if (string.IsNullOrEmpty(node.DataProperty))
                    continue;

                // 业务表主键列由系统自动生成，不需要改变
                if (node.DataProperty.IndexOf(RelationValueManage.BusinessTablePrimaryKey) >= 0)
                    continue;

                // 改变名称
                if (nameCollect.Contains(node.DataProperty))
                    myTable.Columns.Remove(node.NodeName);
                else
                {
                    // Renaming is skipped when the column is absent, DataProperty is empty, or
                    // DataProperty contains BusinessTablePrimaryKey.
                    myTable.Columns[node.NodeName].ColumnName = node.DataProperty;
                    nameCollect.Add(node.DataProperty);
                }
            }
        }
    }
}
