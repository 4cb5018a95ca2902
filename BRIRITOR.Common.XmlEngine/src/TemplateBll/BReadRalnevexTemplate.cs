/*
 * Builds a TempleteConfig from a template whose root children each describe a table with a
 * slash-separated Code path. The first child sets the main level and becomes the main chain of
 * container nodes that ends in a table node. Later children have that main level removed from
 * their path, and their chains are attached under the first chain's table node. Field nodes come
 * from each table's Code child elements.
 */
using System.Xml;
using System.Collections.Generic;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.TemplateBll
{
    /// <summary>
    /// 读取III套格式Xml对象包
    /// </summary>
    class BReadRalnevexTemplate : ReaderAbstract
    {
        /// <summary>
        /// 主表节点定位路径
        /// </summary>
        string m_MainLevel;

        /// <summary>
        /// 子类重载实现读取报表文件的方法
        /// </summary>
        protected override TempleteConfig SubReadTemplate(XmlDocument xmlTempletDoc)
        {
            TempleteConfig myResult = new TempleteConfig();
            // The document element is used as the root and gives the template its name.
            myResult.NodeName = xmlTempletDoc.DocumentElement.Name;
            // Root-level values such as UpdateFieldName and CascadeFieldName are left empty,
            // because this format has no source for them.
            myResult.NodeType = NodeSignType.Root;
            myResult.EncodingName = GetTempletEncoding(xmlTempletDoc);
            myResult.UpdateFieldName = string.Empty;
            myResult.CascadeFieldName = string.Empty;
            myResult.CustomAttribute = null;

            //植入对象包
            XmlElement rootNode = xmlTempletDoc.DocumentElement;

            // The result always holds exactly one top-level item: the chain built from the first
            // child of the document element.
            TempletNode mainTableConfig = ReadMainTableConfig(rootNode);
            myResult.Items = new List<TempletNode>();
            myResult.Items.Add(mainTableConfig);

            return myResult;
        }

        /// <summary>
        /// 读取主表控制节点
        /// </summary>
        private TempletNode ReadMainTableConfig(XmlNode xnNode)
        {
            if (xnNode.ChildNodes == null)
                throw new ReportEngineException(Resources.H_003, ExceptionType.Logic);

            TempletNode rootNode = null;//定义根结点

            TempletNode myParent = null;
            // Every child node is processed, so non-element children such as comments also go
            // through ReadSubTableInfo.
            foreach (XmlNode myNode in xnNode.ChildNodes)
            {
                TempletNode mainTable;
                TempletNode xTable = ReadSubTableInfo(myNode, out mainTable);
                // The first child's chain becomes the root, and its deepest table node becomes the
                // parent for all later children.
                if (rootNode == null)
                {
                    rootNode = xTable;
                    myParent = mainTable;
                }
                else
                {
                    // Later chains go into the table node's Items, which already holds its field
                    // nodes, so sub-tables and fields share one list.
                    myParent.Items.Add(xTable);
                }
            }

            return rootNode;
        }
        private TempletNode ReadSubTableInfo(XmlNode myParent, out TempletNode realMainTable)
        {
            string guideName = GetAttributeValueString(myParent, "Code");

            // m_MainLevel is kept on the instance and set only while it is empty, so the first
            // Code ever read by this reader stays the prefix. For example, with "Report/Main"
            // first, a later "Report/Main/Detail" becomes "Detail".
            if (string.IsNullOrEmpty(m_MainLevel))
                m_MainLevel = guideName;
            else
                guideName = guideName.Replace(m_MainLevel, string.Empty).TrimStart(new char[] { '/' });

            // Each path segment becomes one node. "Report/Main" gives a Report container with a
            // Main table under it.
            string[] items = guideName.Split(new char[] { '/' });
            TempletNode parent = null;
            TempletNode last = null;
            realMainTable = null;
            for (int index = 0; index < items.Length; index++)
            {
                TempletNode newNode = new TempletNode();
                newNode.NodeName = items[index];
                if (last != null)
                {
                    newNode.Owner = last;
                    // Each container gets a new list holding only the next segment, so a chain has
                    // one node per level.
                    last.Items = new List<TempletNode>();
                    last.Items.Add(newNode);
                }
                else
                    parent = newNode;
                last = newNode;

                // The last segment is the table node. It reads DataTableName from the same element
                // and is returned through realMainTable.
                if (index == items.Length - 1)
                {
                    newNode.NodeType = NodeSignType.Table;
                    newNode.DataTableName = GetAttributeValueString(myParent, "DataTableName");
                    newNode.Items = ReadFieldNodes(myParent, newNode);
                    realMainTable = newNode;
                }
                else
                    newNode.NodeType = NodeSignType.Container;
            }

            return parent;
        }
        private List<TempletNode> ReadFieldNodes(XmlNode myParent, TempletNode myTableConfig)
        {
            // Only direct child elements named Code count as fields, and a table without any
            // raises H_004 with the table's node name.
            XmlNodeList xnList = myParent.SelectNodes("Code");
            if (xnList == null || xnList.Count == 0)
                throw new ReportEngineException(string.Format(Resources.H_004, myTableConfig.NodeName), ExceptionType.Logic);

            List<TempletNode> reTemplet = new List<TempletNode>();
            foreach (XmlNode xNode in xnList)
            {
                TempletNode node = new TempletNode();
                node.Owner = myTableConfig;
                // The field's name comes from the Code element's DataTableName attribute and is
                // also used as its data property.
                node.NodeName = GetAttributeValueString(xNode, "DataTableName");
                node.DataProperty = node.NodeName;
                node.NodeType = NodeSignType.Field;
                node.DataType = GetNodeDataType(xNode);
                node.Format = string.Empty;

                reTemplet.Add(node);
            }

            return reTemplet;
        }
        private DataPropertyType GetNodeDataType(XmlNode myNode)
        {
            string datatype = GetAttributeValueString(myNode, "DataType");
            DataPropertyType mytype = DataPropertyType.String;
            // The match is case-sensitive: only "Int" and "DATETIME" are recognized, so values
            // such as "int" or "DateTime" fall back to String.
            switch (datatype)
            {
                case "Int":
                    mytype = DataPropertyType.Int;
                    break;
                case "DATETIME":
                    mytype = DataPropertyType.Date;
                    break;
                default:
                    mytype = DataPropertyType.String;
                    break;
            }
            return mytype;
        }
    }
}
