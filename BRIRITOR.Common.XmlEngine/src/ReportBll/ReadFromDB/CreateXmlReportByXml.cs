/*
 * Writes an XML report as a byte array by walking a TempleteConfig template tree and filling it
 * from a SourceManage. Each public overload records the source kind, builds a new SourceManage and
 * calls WriteReport, which opens the root element and recurses. WriteChildNodes dispatches each
 * template node. WriteTableNode repeats an element per data row, or once per dictionary object.
 * WriteFieldNode writes leaf values through FormatValue. The two fields are read by the whole
 * recursion and replaced on every call, so one instance serves one report at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using BRIRITOR.Common.XmlEngine.Model;

namespace BRIRITOR.Common.XmlEngine.ReportBll.ReadFromDB
{
    /// <summary>
    /// 按XML模板写出XML报表
    /// </summary>
    internal class CreateXmlReportByXml : ICreateReport
    {
        /// <summary>
        /// 数据源管理
        /// </summary>
        private SourceManage m_SourceManage;

        /// <summary>
        /// 数据来源
        /// </summary>
        private SourceFromTypes m_SourceType;

        #region ICreateReport 成员
        /// <summary>
        /// 是否生成空节点
        /// </summary>
        public bool CreatEmptyNode { get; set; }

        /// <summary>
        /// 对报表数据额外扩展节点命名规则
        /// </summary>
        public MExtendNodeRule ExtendNodeRule { get; set; }

        /// <summary>
        /// 换行
        /// </summary>
        public Formatting Formatting { get; set; }

        /// <summary>
        /// 数据加载事件
        /// </summary>
        public LoadDataHandle OnLoadData { get; set; }

        /// <summary>
        /// 字节流读取事件
        /// </summary>
        public ReadByteDataHandle OnReadByteData { get; set; }

        /// <summary>
        /// 根据查询条件写出报表
        /// </summary>
        public byte[] WriteXmlReport(IReportTemplate tableTemplet, string queryCondition, Dictionary<string, string> settledValues, Dictionary<string, string> tableFilter = null)
        {
            // Only this overload hands the load and byte-read handlers to SourceManage; the other
            // three leave them unset there.
            m_SourceType = SourceFromTypes.Condition;
            m_SourceManage = new SourceManage(queryCondition, settledValues, tableFilter);
            m_SourceManage.OnLoadData = OnLoadData;
            m_SourceManage.OnReadByteData = OnReadByteData;
            return WriteReport(tableTemplet);
        }

        /// <summary>
        /// 根据数据源字典写出报表
        /// </summary>
        public byte[] WriteXmlReport(IReportTemplate tableTemplet, Dictionary<string, object> reportSource, Dictionary<string, string> settledValues)
        {
            // Dictionary mode lets WriteTableNode read Object nodes as property dictionaries
            // instead of row views.
            m_SourceType = SourceFromTypes.Dictionary;
            m_SourceManage = new SourceManage(reportSource, settledValues);
            return WriteReport(tableTemplet);
        }

        /// <summary>
        /// 根据数据对象写出报表
        /// </summary>
        public byte[] WriteXmlReport(IReportTemplate tableTemplet, object objectSource, Dictionary<string, string> settledValues)
        {
            m_SourceType = SourceFromTypes.Object;
            m_SourceManage = new SourceManage(objectSource, settledValues);
            return WriteReport(tableTemplet);
        }

        /// <summary>
        /// 根据数据集写出报表
        /// </summary>
        public byte[] WriteXmlReport(IReportTemplate tableTemplet, DataSet dataSource, Dictionary<string, string> settledValues)
        {
            m_SourceType = SourceFromTypes.DataSet;
            m_SourceManage = new SourceManage(dataSource, settledValues);
            return WriteReport(tableTemplet);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 按模板写出报表
        /// </summary>
        private byte[] WriteReport(IReportTemplate tableTemplet)
        {
            // Only TempleteConfig templates are accepted; any other IReportTemplate, or null,
            // raises ReportEngineException before anything is written.
            TempleteConfig myTemplet = tableTemplet as TempleteConfig;
            if (myTemplet == null)
                throw new ReportEngineException(Properties.Resources.ERR015, ExceptionType.InvalidTempletType);

            using (MemoryStream myStream = new MemoryStream())
            {
                // Output encoding comes from the template, and line layout from the Formatting
                // property.
                XmlTextWriter myWriter = new XmlTextWriter(myStream, myTemplet.Encoding);
                myWriter.Formatting = Formatting;
                myWriter.WriteStartDocument();
                WriteStartNode(myWriter, myTemplet);
                // Top-level children get a null current value, so WriteTableNode passes a null
                // parent row for them.
                WriteChildNodes(myWriter, myTemplet, null);
                // Closes the root element opened by WriteStartNode.
                myWriter.WriteEndElement();
                myWriter.WriteEndDocument();
                // Flush moves the writer's buffered output into the stream; without it ToArray
                // could return a truncated document.
                myWriter.Flush();
                return myStream.ToArray();
            }
        }

        /// <summary>
        /// 写出节点的开始元素及其自定义属性
        /// </summary>
        private void WriteStartNode(XmlTextWriter myWriter, TempletNode myNode)
        {
            if (string.IsNullOrEmpty(myNode.Xmlns))
                myWriter.WriteStartElement(myNode.NodeName);
            else
                myWriter.WriteStartElement(myNode.NodeName, myNode.Xmlns);

            // Attributes must follow the start element before any content is written; a null
            // CustomAttribute means no attributes.
            if (myNode.CustomAttribute == null) return;
            foreach (KeyValuePair<string, string> myAttribute in myNode.CustomAttribute)
                myWriter.WriteAttributeString(myAttribute.Key, myAttribute.Value);
        }

        /// <summary>
        /// 写出子节点
        /// </summary>
        /// <param name="myWriter">写出器</param>
        /// <param name="parentNode">上级节点</param>
        /// <param name="currentValue">当前数据（DataRow或对象的属性字典）</param>
        private void WriteChildNodes(XmlTextWriter myWriter, TempletNode parentNode, object currentValue)
        {
            // A node with no Items writes nothing here; its own element, if any, is still opened
            // and closed by the caller.
            if (parentNode.Items == null) return;
            foreach (TempletNode myNode in parentNode.Items)
            {
                switch (myNode.NodeType)
                {
                    case NodeSignType.Field:
                        WriteFieldNode(myWriter, myNode, currentValue);
                        break;
                    case NodeSignType.Table:
                    case NodeSignType.Object:
                        WriteTableNode(myWriter, myNode, currentValue);
                        break;
                    // Any other node kind is a plain wrapper: one element whose children are
                    // evaluated with the same current value, with no new data scope.
                    default:
                        WriteStartNode(myWriter, myNode);
                        WriteChildNodes(myWriter, myNode, currentValue);
                        myWriter.WriteEndElement();
                        break;
                }
            }
        }

        /// <summary>
        /// 写出表节点：每条记录一个元素
        /// </summary>
        private void WriteTableNode(XmlTextWriter myWriter, TempletNode myNode, object currentValue)
        {
            // 字典数据源中的对象节点取对象的属性
            if (m_SourceType == SourceFromTypes.Dictionary && myNode.NodeType == NodeSignType.Object)
            {
                // Missing object data (null) skips the element entirely, whatever CreatEmptyNode
                // says.
                Dictionary<string, object> myObject = m_SourceManage.GetReportObjectData(myNode);
                if (myObject == null) return;
                WriteStartNode(myWriter, myNode);
                WriteChildNodes(myWriter, myNode, myObject);
                myWriter.WriteEndElement();
                return;
            }

            // Non-row current values, such as a dictionary or the null at the root, become a null
            // parent row through the as cast.
            DataView myView = m_SourceManage.GetReportSource(myNode, currentValue as DataRow);
            if (myView == null) return;
            // Rows are copied out of the view first, so the loop walks a fixed list even if the
            // view changes while children are written.
            DataRow[] myRows = new DataRow[myView.Count];
            for (int i = 0; i < myView.Count; i++)
                myRows[i] = myView[i].Row;

            // One element per row: 3 rows give 3 sibling elements with the node's name, and 0 rows
            // give none, even with CreatEmptyNode on.
            foreach (DataRow myRow in myRows)
            {
                WriteStartNode(myWriter, myNode);
                WriteChildNodes(myWriter, myNode, myRow);
                myWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// 写出字段节点
        /// </summary>
        private void WriteFieldNode(XmlTextWriter myWriter, TempletNode myNode, object currentValue)
        {
            // A null value is skipped unless CreatEmptyNode is true, in which case a self-closing
            // empty element with the node's name is written.
            object myValue = m_SourceManage.GetFieldValue(myNode, currentValue);
            if (myValue == null && !CreatEmptyNode) return;

            WriteStartNode(myWriter, myNode);
            if (myValue != null)
                myWriter.WriteString(FormatValue(myValue));
            myWriter.WriteEndElement();
        }

        /// <summary>
        /// 值转为文本
        /// </summary>
        private string FormatValue(object myValue)
        {
            // DateTime is checked before IFormattable so that it gets the fixed pattern. The
            // pattern drops milliseconds, and with no culture given, the time separator comes from
            // the current culture.
            if (myValue is DateTime)
                return ((DateTime)myValue).ToString("yyyy-MM-dd HH:mm:ss");
            // Numbers, enums and other IFormattable values use the invariant culture; decimal
            // 1234.5 gives 1234.5 with a dot in any culture and no grouping.
            IFormattable myFormattable = myValue as IFormattable;
            if (myFormattable != null)
                return myFormattable.ToString(null, CultureInfo.InvariantCulture);
            // Strings pass through unchanged; bool gives True or False.
            return myValue.ToString();
        }
        #endregion
    }
}
