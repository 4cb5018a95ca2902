/*
 * Builds a TempleteConfig tree from a loaded template document. SubReadTemplate fills the root
 * from the document element's attributes. SubReadTempletNode then walks child elements
 * recursively, turning each into a TempletNode through CreateTempletNode and linking it to its
 * parent through Owner and Items. The Sign attribute decides what else is read: Xmlns for
 * containers, TableName for tables and objects, and type, format and flags for fields. Custom
 * attributes are gathered only when an element declares that it has them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRIRITOR.Common.XmlEngine.TemplateBll
{
    /// <summary>
    /// 业务处理，读取模板
    /// </summary>
    internal class BReadTemplate : ReaderAbstract
    {
        // 设置或属性的节点名字
        static string NODE_SIGN = "Sign";
        /// <summary>
        /// Attribute names are matched case-sensitively, both by GetAttribute and by the
        /// comparisons in ReadCustomAttribute.
        /// </summary>
        static string NODE_TABLENAME = "TableName";
        static string NODE_TYPE = "Type";
        static string NODE_VALUEFORMAT = "ValueFormat";
        static string NODE_XMLNS = "Xmlns";
        static string NODE_ISPRIMARY = "IsPrimary";
        static string NODE_ISVISIBLE = "Visible";
        static string NODE_RELATIONFIELDNAME = "RelationField";
        static string NODE_ISIMPORTSETTLEDFIELD = "IsImportSettedField";
        static string NODE_ISIMPORTIGNOREFIELD = "IsImportIgnoreField";
        static string NODE_UPDATEFIELDNAME = "UpdateFieldName";
        static string NODE_CASCADEFIELDNAME = "CascadeFieldName";
        static string NODE_HASCUSTOMATTRIBUTE = "HasCustomAttribute";

        #region 处理子节点

        /// <summary>
        /// 递归处理子节点
        /// </summary>
        /// <param name="xnTemplet">子节点</param>
        /// <param name="parentNode">父节点</param>
        private void SubReadTempletNode(XmlNode xnTemplet, Model.TempletNode parentNode)
        {
            // Items is replaced on each call. HasChildNodes also counts text, so a field element
            // holding only its DataProperty text is recursed into and ends with an empty Items
            // list.
            parentNode.Items = new List<Model.TempletNode>();
            // 遍历所有节点部门
            foreach (XmlNode xn in xnTemplet.ChildNodes)
            {
                XmlElement xeChild = xn as XmlElement;
                // Text, whitespace and other non-element children are skipped.
                if (xeChild == null) continue;
                Model.TempletNode myNode = CreateTempletNode(xeChild);
                // Owner links back to the parent; FieldValueManage uses it to reach the owning
                // table's primary node and DataTableName.
                myNode.Owner = parentNode;
                // 添加本部门对应的对象
                parentNode.Items.Add(myNode);
                // Nodes with a RelationField attribute are also kept in the parent's
                // RelationItems, created on first use; they stay in Items as well.
                if (!string.IsNullOrEmpty(myNode.RelationFieldName))
                {
                    if (parentNode.RelationItems == null) parentNode.RelationItems = new List<Model.TempletNode>();
                    parentNode.RelationItems.Add(myNode);
                }

                // 本部门中有子项处理
                if (xeChild.HasChildNodes)
                    // 递归自己读取本部门下的子项
                    SubReadTempletNode(xn, myNode);
            }
        }

        /// <summary>
        ///  创建节点
        /// </summary>
        /// <param name="xeChild"></param>
        /// <returns></returns>
        private Model.TempletNode CreateTempletNode(XmlElement xeChild)
        {
            Model.TempletNode myNode = new Model.TempletNode();
            myNode.NodeName = xeChild.Name;

            // 判断节点的标记类型是字段/表/对象/定义子
            string NodeTypeString = xeChild.GetAttribute(NODE_SIGN);
            // A missing or unknown Sign gives Field, so untagged elements are read as fields.
            myNode.NodeType = SwitchType.GetNodeSignType(NodeTypeString);
            // Kinds without a case here, such as Root, get only their name and custom attributes.
            switch (myNode.NodeType)
            {
                case Model.NodeSignType.Container:
                    // 对于容器，取其对应的Xmlns
                    myNode.Xmlns = xeChild.GetAttribute(NODE_XMLNS);
                    break;
                case Model.NodeSignType.Table:
                case Model.NodeSignType.Object:
                    // 对于对象或者表，取其对应的数据集名称
                    myNode.DataTableName = xeChild.GetAttribute(NODE_TABLENAME);
                    break;
                case Model.NodeSignType.Field:
                    // 对于字段，要处理下面属性的值
                    myNode = ReadFieldInfo(myNode, xeChild);
                    break;
            }
            // 取自定义属性信息
            myNode.CustomAttribute = ReadCustomAttribute(xeChild);

            // 返回本结点信息
            return myNode;
        }


        /// <summary>
        /// 读取子节点中的信息
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="xeChild"></param>
        /// <returns></returns>
        private Model.TempletNode ReadFieldInfo(Model.TempletNode myNode, XmlElement xeChild)
        {
            // 对于字段，将其中的值写在值属性中
            myNode.DataProperty = xeChild.InnerText;
            // 从属性中读取类型
            string typeMessage = xeChild.GetAttribute(NODE_TYPE);
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so each
            // SwitchType helper applies its default: String type, visible, not primary, not
            // settled and not ignored. DataProperty above is InnerText, which joins the text of
            // all descendants.
            myNode.DataType = SwitchType.GetNodeDataType(typeMessage);
            // 格式化串
            myNode.Format = xeChild.GetAttribute(NODE_VALUEFORMAT);
            // 是否关键字
            myNode.IsPrimary = SwitchType.JudgeNodePrimary(xeChild.GetAttribute(NODE_ISPRIMARY));
            // 是否可以显示
            myNode.IsVisible = SwitchType.JudgeNodeVisible(xeChild.GetAttribute(NODE_ISVISIBLE));
            // 取关联字段名
            myNode.RelationFieldName = xeChild.GetAttribute(NODE_RELATIONFIELDNAME);
            // 取是否要导出为固定字段值
            myNode.IsImportSettedField = SwitchType.JudgeNodeIsImportSettedField(xeChild.GetAttribute(NODE_ISIMPORTSETTLEDFIELD));
            // 取导入时是否忽略此字段
            myNode.IsImportIgnoreField = SwitchType.JudgeNodeIsImportIgnoreField(xeChild.GetAttribute(NODE_ISIMPORTIGNOREFIELD));
            return myNode;
        }

        /// <summary>
        /// 读自定义属性
        /// </summary>
        /// <param name="xeChild"></param>
        /// <returns></returns>
        private Dictionary<string, string> ReadCustomAttribute(XmlElement xeChild)
        {
            // An empty dictionary, never null, is returned when the element does not set
            // HasCustomAttribute to true.
            Dictionary<string, string> customColl = new Dictionary<string, string>();
            // 检查是否有自定义的属性，如果没有，就认为是没有的。
            bool hasCustom = SwitchType.JudgeNodeHasCustomAttribute(xeChild.GetAttribute(NODE_HASCUSTOMATTRIBUTE));
            // 如果明确表示没有自定义属性，就不检查了，这样为了提高加载速度，因为属性太多啰。
            if (!hasCustom)
                return customColl;

            // 遍历每个属性，如果是非正常可识别的属性，就认为是自定义属性
            foreach (XmlAttribute attr in xeChild.Attributes)
            {
                // Names equal to one of the listed constants are skipped, by exact case-sensitive
                // comparison; every other attribute becomes an entry. XML forbids duplicate
                // attribute names on one element, so Add cannot collide.
                if (attr.Name == NODE_SIGN || attr.Name == NODE_TABLENAME || attr.Name == NODE_TYPE ||
                    attr.Name == NODE_VALUEFORMAT || attr.Name == NODE_XMLNS || attr.Name == NODE_ISPRIMARY ||
                    attr.Name == NODE_ISVISIBLE || attr.Name == NODE_RELATIONFIELDNAME ||
                    attr.Name == NODE_ISIMPORTSETTLEDFIELD || attr.Name == NODE_UPDATEFIELDNAME ||
                    attr.Name == NODE_CASCADEFIELDNAME || attr.Name == NODE_HASCUSTOMATTRIBUTE)
                    continue;
                customColl.Add(attr.Name, attr.Value);
            }
            return customColl;
        }
        #endregion

        #region ReaderPatternAbstract 成员

        /// <summary>
        /// 实现从打开的Xml文件中，读取定义信息的过程
        /// </summary>
        /// <returns></returns>
        protected override Model.TempleteConfig SubReadTemplate(XmlDocument xmlTempletDoc)
        {
            string temp = string.Empty;
            Model.TempleteConfig saveConfig = new Model.TempleteConfig();

            // 得当根节点
            saveConfig.NodeName = xmlTempletDoc.DocumentElement.Name;
            // The root is given NodeType Root directly rather than through SwitchType.
            saveConfig.NodeType = Model.NodeSignType.Root;
            saveConfig.EncodingName = GetTempletEncoding(xmlTempletDoc);

            XmlElement xeMain = xmlTempletDoc.DocumentElement;
            saveConfig.UpdateFieldName = xeMain.GetAttribute(NODE_UPDATEFIELDNAME);
            saveConfig.CascadeFieldName = xeMain.GetAttribute(NODE_CASCADEFIELDNAME);
            // ReaderAbstract.ReadTemplet later replaces this value with the DataTableName of the
            // first table or object node.
            saveConfig.MainTableName = xeMain.GetAttribute(NODE_TABLENAME);
            saveConfig.CustomAttribute = ReadCustomAttribute(xeMain);

            // 调用方法，递归处理子节点
            SubReadTempletNode(xmlTempletDoc.DocumentElement, saveConfig);

            return saveConfig;
        }

        #endregion
    }
}
