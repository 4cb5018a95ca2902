/*
 * Builds an MTableInfo for a type from an XML mapping document. The document comes from a stream
 * supplied by DataHelperFactory.ReadMappingData when that delegate is set, and otherwise from a
 * file named after the type in the directory held by DataHelperFactory.MappingFilePath.
 * ReadTableConfigInfo needs a /TableMapping/Table element with a Fields child; it passes that
 * element to one reader each for fields, relations and sources. Scalar settings are child-element
 * text read through the ReadNode helpers with defaults, while names and IDs are XML attributes
 * that must be present. A missing Table or Fields element raises RJEntityException.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using System.Xml;
using System.IO;
using BRIRITOR.Common.Properties;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.DBUtility.RJEntity.Mapping
{
    /// <summary>
    /// 映射创建器，根据XML配置文件
    /// </summary>
    internal class CreateMappingByXml
    {
        #region 成员

        /// <summary>
        /// 配置文件所在的目录
        /// </summary>
        private string m_ConfigDirectory;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateMappingByXml()
        {
            // The directory is read once at construction, so each instance uses the value current
            // when it was created.
            m_ConfigDirectory = DataHelperFactory.MappingFilePath;
        }

        #endregion

        #region IObjectMapping 成员

        /// <summary>
        /// 创建表配置信息
        /// </summary>
        /// <param name="objType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTableInfo CreateTableInfo(Type objType)
        {
            if (objType == null)
                throw new RJEntityException(ExceptionType.ArgumentNull, "objType");
            MTableInfo myConfig = null;
            // When ReadMappingData is set it takes precedence, and the mapping is looked up by
            // module name and type name.
            if (DataHelperFactory.ReadMappingData != null)
            {
                XmlDocument configDocument = new XmlDocument();
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // Comments are skipped because the readers below treat every child node as a
                // field, relation or source and read its attributes.
                readerSettings.IgnoreComments = true;
                Stream myStream = DataHelperFactory.ReadMappingData(objType.Module.Name, objType.Name);
                // A null stream is an error here; there is no fallback to the file.
                if (myStream == null)
                    throw new RJEntityException(string.Format(Common.Properties.Resources.DBUtility_112
                            , objType.Name), ExceptionType.TypeLoadException);
                XmlReader myReader = XmlReader.Create(myStream, readerSettings);
                configDocument.Load(myReader);
                // ReadTableConfigInfo either returns a new object or throws, so myConfig is
                // non-null here and the file branch below runs only when ReadMappingData is null.
                myConfig = ReadTableConfigInfo(configDocument);
                if (myConfig != null) myConfig.ObjType = objType;
            }
            if (myConfig == null)
            {
                // The path uses the simple type name and a backslash, so directory Mappings and
                // type Order give Mappings\Order.xml; same-named types in different namespaces
                // share one file.
                string path = String.Format(@"{0}\{1}.xml", m_ConfigDirectory, objType.Name);
                if (!File.Exists(path))
                {
                    string myMessage = string.Format(Common.Properties.Resources.DBUtility_105
                            , objType.Name, path);
                    throw new RJEntityException(myMessage, ExceptionType.TypeLoadException);
                }
                XmlDocument configDocument = new XmlDocument();
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreComments = true;
                XmlReader myReader = XmlReader.Create(path, readerSettings);
                configDocument.Load(myReader);
                myConfig = ReadTableConfigInfo(configDocument);
                if (myConfig != null) myConfig.ObjType = objType;
            }
            return myConfig;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MTableInfo ReadTableConfigInfo(XmlDocument myDocument)
        {
            XmlNode xmlNode = myDocument.SelectSingleNode(@"/TableMapping/Table");
            if (xmlNode == null)
                throw new RJEntityException(String.Format(Resources.DBUtility_106, @"/TableMapping/Table"), ExceptionType.Business);
            // ClassAssemblyName becomes the assembly for each relation that names none of its own.
            string defaultAssemblyName = ReadNodeStringValue(xmlNode, @"ClassAssemblyName", null);
            MTableInfo myConfig = new MTableInfo();
            myConfig.TableName = ReadNodeStringValue(xmlNode, @"TableName", null);
            myConfig.LastedModifyFieldName = ReadNodeStringValue(xmlNode, @"LastedModifyFieldName", null);
            myConfig.FieldCollection = ReadFieldCollection(xmlNode);
            // The owner is linked only after every field has been read.
            myConfig.FieldCollection.Owner = myConfig;
            myConfig.RelationCollection = ReadRelationCollection(xmlNode, defaultAssemblyName);
            myConfig.SourceCollection = ReadSourceCollection(xmlNode);
            return myConfig;
        }

        #endregion

        #region 读取配置数据

        /// <summary>
        /// 读取字段配置信息集合
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FieldCollection ReadFieldCollection(XmlNode myParentNode)
        {
            XmlNode xmlNode = myParentNode.SelectSingleNode(@"Fields");
            if (xmlNode == null)
                throw new RJEntityException(String.Format(Resources.DBUtility_106, @"Fields"), ExceptionType.Business);
            FieldCollection myCollection = new FieldCollection();
            // Each child element is one field and must carry Name and SourceFieldName attributes,
            // or reading their Value fails.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                MFieldInfo fieldInfo = new MFieldInfo();
                fieldInfo.AttributeName = node.Attributes["Name"].Value;
                fieldInfo.FieldName = node.Attributes["SourceFieldName"].Value;
                XmlAttribute xmlAttr = node.Attributes["AttributeTypeName"];
                // A field without AttributeTypeName is treated as a String.
                if (xmlAttr == null)
                    fieldInfo.AttributeTypeName = AttributeTypes.String;
                else
                    fieldInfo.AttributeTypeName = SwitchObject.ReadAttributeTypeName(node.Attributes["AttributeTypeName"].Value);
                fieldInfo.IsPrimaryKey = ReadNodeBooleanValue(node, "IsPrimaryKey", false);
                fieldInfo.IsForeignKey = ReadNodeBooleanValue(node, "IsForeignKey", false);
                fieldInfo.Length = ReadNodeIntValue(node, "Length", 0);
                fieldInfo.DefaultValue = ReadNodeStringValue(node, "DefaultValue", null);
                fieldInfo.IsEnum = ReadNodeBooleanValue(node, "IsEnum", false);
                // Only an absent SortedType gives None and only the exact text "ASC" gives ASC;
                // any other text, including "asc" or an empty element, gives DESC.
                string sorted = ReadNodeStringValue(node, "SortedType", null);
                if (sorted == null) fieldInfo.SortedType = SortedTypes.None;
                else if (sorted == "ASC") fieldInfo.SortedType = SortedTypes.ASC;
                else fieldInfo.SortedType = SortedTypes.DESC;
                fieldInfo.SourceInfo = ReadFieldSourceInfo(node);
                // Fields are keyed by column name, as in the reflection path.
                myCollection.Add(fieldInfo.FieldName, fieldInfo);
            }
            myCollection.EndInit();
            return myCollection;
        }

        /// <summary>
        /// 读取字段对应的来源信息
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MFieldSourceInfo ReadFieldSourceInfo(XmlNode myParentNode)
        {
            XmlNode xmlNode = myParentNode.SelectSingleNode(@"SourceInfo");
            if (xmlNode == null) return null;
            MFieldSourceInfo myDataSourceInfo = new MFieldSourceInfo();
            // SourceID is required; SourceType is matched case-insensitively against SourceTypes
            // names, and an unknown name makes Enum.Parse throw.
            myDataSourceInfo.SourceID = xmlNode.Attributes["SourceID"].Value;
            myDataSourceInfo.SourceType = (SourceTypes)Enum.Parse(typeof(SourceTypes)
                , xmlNode.Attributes["SourceType"].Value, true);
            return myDataSourceInfo;
        }

        /// <summary>
        /// 读取关系配置信息集合
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MRelationInfo> ReadRelationCollection(XmlNode myParentNode, string myDefaultAssembly)
        {
            XmlNode xmlNode = myParentNode.SelectSingleNode(@"Relations");
            // Returns null rather than an empty list when there is no Relations element.
            if (xmlNode == null) return null;
            List<MRelationInfo> myCollection = new List<MRelationInfo>();
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                MRelationInfo relationInfo = new MRelationInfo();
                relationInfo.AttributeName = node.Attributes["Name"].Value;
                relationInfo.ObjectTypeName = node.Attributes["BusinessObjectTypeName"].Value;
                // Relation flags default to true when their elements are absent, unlike field
                // flags, which default to false.
                relationInfo.AssemblyName = ReadNodeStringValue(node, "AssemblyName", myDefaultAssembly);
                relationInfo.NestedTypeName = ReadNodeStringValue(node, "NestedType", null);
                relationInfo.IsRelationRead = ReadNodeBooleanValue(node, "IsRelationRead", true);
                relationInfo.IsRelationUpdate = ReadNodeBooleanValue(node, "IsRelationUpdate", true);
                relationInfo.IsGenericType = ReadNodeBooleanValue(node, "IsGenericType", true);
                myCollection.Add(relationInfo);
            }
            return myCollection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, MSourceInfo> ReadSourceCollection(XmlNode myParentNode)
        {
            XmlNode xmlNode = myParentNode.SelectSingleNode(@"Sources");
            // Returns null rather than an empty dictionary when there is no Sources element.
            if (xmlNode == null) return null;
            Dictionary<string, MSourceInfo> myCollection = new Dictionary<string, MSourceInfo>();
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                MSourceInfo myItem = new MSourceInfo();
                myItem.SourceID = node.Attributes["SourceID"].Value;
                myItem.TableName = ReadNodeStringValue(node, "TableName", null);
                // JoinChar is matched case-insensitively; a missing JoinChar element passes null
                // to Enum.Parse, which throws.
                myItem.JoinChar = (JoinChars)Enum.Parse(typeof(JoinChars)
                    , ReadNodeStringValue(node, "JoinChar", null), true);
                myItem.JoinFieldName = ReadNodeStringValue(node, "JoinFieldName", null);
                myItem.ParentJoinFieldName = ReadNodeStringValue(node, "ParentJoinFieldName", null);
                // The alias is one letter from the count before insertion: the first source gets
                // "b" (0 + 98), the second "c".
                myItem.Aliases = Convert.ToChar(myCollection.Count + 98).ToString();
                // A repeated SourceID throws a Business exception, and the mapping is not built.
                if (myCollection.ContainsKey(myItem.SourceID))
                    throw new RJEntityException(Resources.DBUtility_108, ExceptionType.Business);
                myCollection.Add(myItem.SourceID, myItem);
            }
            return myCollection;
        }

        #region 读取节点值

        /// <summary>
        /// 读取指定节点元素的节点值
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <param name="xmlName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadNodeStringValue(XmlNode myParentNode, string xmlName, string defaultValue = null)
        {
            // The name is resolved relative to the parent, so only its child elements match; a
            // present but empty element returns "" and not the default.
            XmlNode xmlNode = myParentNode.SelectSingleNode(xmlName);
            if (xmlNode == null) return defaultValue;
            else return xmlNode.InnerText;
        }

        /// <summary>
        /// 读取指定节点元素的布尔值，节点不存在时返回defaultValue
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadNodeBooleanValue(XmlNode myParentNode, string nodeName, bool defaultValue = false)
        {
            bool isPrimaryKey = defaultValue;
            XmlNode xmlNode = myParentNode.SelectSingleNode(nodeName);
            if (xmlNode != null)
                isPrimaryKey = xmlNode.InnerText == "true" ? true : false;
            return isPrimaryKey;
        }

        /// <summary>
        /// 读取指定节点元素的整数值，节点不存在或为空时返回defaultValue
        /// </summary>
        /// <param name="myParentNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadNodeIntValue(XmlNode myParentNode, string nodeName, int defaultValue = 0)
        {
            int myValue = defaultValue;
            XmlNode xmlNode = myParentNode.SelectSingleNode(nodeName);
            // An empty element keeps the default, and non-numeric text makes int.Parse throw.
            if (xmlNode != null && xmlNode.InnerText != "")
                myValue = int.Parse(xmlNode.InnerText);
            return myValue;
        }

        #endregion

        #endregion
    }
}
