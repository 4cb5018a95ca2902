/*
 * Defines the common path for loading a template. Each ReadTemplet overload checks its argument
 * and loads the XML with comments ignored. The subclass then builds the TempleteConfig through
 * SubReadTemplate. SetRootTable marks the first table or object node, and that node's
 * DataTableName is copied into MainTableName. GetTempletEncoding and GetAttributeValueString are
 * helpers for subclasses.
 */
using System;
using System.Xml;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.TemplateBll
{
    /// <summary>
    /// 读取配置文件的实现父类
    /// </summary>
    internal abstract class ReaderAbstract
    {
        #region 虚方法，实现具体的读取方式

        /// <summary>
        /// 读取报表模板文件，得到此模板的实体
        /// </summary>
        /// <param name=xmlTempletDoc></param>
        /// <returns></returns>
        protected abstract Model.TempleteConfig SubReadTemplate(XmlDocument xmlTempletDoc);

        #endregion

        #region 子方法

        /// <summary>
        /// 由Dom方式取从打开模板文件中，取得模板文件的实际编码名
        /// </summary>
        /// <param name="xmlConfigDoc"></param>
        /// <returns></returns>
        protected string GetTempletEncoding(XmlDocument xmlConfigDoc)
        {
            string retEncoding = string.Empty;
            try
            {
                // FirstChild is expected to be the XML declaration, whose Value reads like
                // version="1.0" encoding="UTF-8". The name runs from after encoding=" to the last
                // quote: the match starts at 14, so the name starts at 24, the last quote is at
                // 29, and Substring(24, 5) gives UTF-8. Without a declaration, Value can be null
                // and the exception is swallowed; a missing encoding also gives an empty string.
                string docV = xmlConfigDoc.FirstChild.Value;
                string encName = string.Empty;
                int sPosition = docV.IndexOf("encoding=\"", StringComparison.CurrentCultureIgnoreCase);
                int ePosition = 0;
                if (sPosition > 0)
                {
                    sPosition += 10;
                    ePosition = docV.LastIndexOf("\"");
                }
                if (sPosition > 0 && sPosition < ePosition)
                    encName = docV.Substring(sPosition, ePosition - sPosition);
                retEncoding = encName;
            }
            catch
            {
                // 上面这种方式只能取部分文件的编码
            }
            return retEncoding;
        }

        #endregion

        #region 数据处理

        /// <summary>
        /// 设置主表
        /// </summary>
        /// <param name="nodeCollect"></param>
        /// <param name="businessRootNode"></param>
        /// <returns></returns>
        private bool SetRootTable(System.Collections.Generic.List<Model.TempletNode> nodeCollect, out Model.TempletNode businessRootNode)
        {
            businessRootNode = null;

            if (nodeCollect == null)
                return false;

            // The search is depth-first: each node is tested before its children, and a node's
            // whole subtree is searched before its next sibling. With Items [Container A holding
            // Table T1, Table T2], T1 is chosen; only that first match is marked
            // IsBusinessRootTable.
            for (int i = 0; i < nodeCollect.Count; i++)
            {
                if (nodeCollect[i].NodeType == Model.NodeSignType.Table || nodeCollect[i].NodeType == Model.NodeSignType.Object)
                {
                    nodeCollect[i].IsBusinessRootTable = true;
                    // 取第一个表名
                    businessRootNode = nodeCollect[i];
                    return true;
                }

                // 其下级能否找到
                bool isOk = SetRootTable(nodeCollect[i].Items, out businessRootNode);
                if (isOk)
                    return true;
            }
            return false;
        }

   
        /// <summary>
        /// 在Dom方式中，取元素对应的属性值
        /// </summary>
        /// <returns></returns>
        protected string GetAttributeValueString(XmlNode myNode, string attributeName)
        {
            // Returns null for a missing attribute, unlike XmlElement.GetAttribute, which returns
            // an empty string.
            XmlAttribute attr = myNode.Attributes[attributeName];
            if (attr == null) return null;
            return attr.Value;
        }
        #endregion

        #region blic 方法

        /// <summary>
        /// 使用系统路径方式，读报表模板
        /// </summary>
        /// <returns></returns>
        public Model.TempleteConfig ReadTemplet(string templetFile)
        {
            if (string.IsNullOrEmpty(templetFile))
                throw new ReportEngineException(ExceptionType.ArgumentIsNull, Resources.ERR001);
            // The extension test is a case-insensitive substring search, so Report.XML passes.
            if (templetFile.IndexOf(".xml", StringComparison.CurrentCultureIgnoreCase) < 0)
                throw new ReportEngineException(Resources.ERR002, ExceptionType.TemplateFileFormatError);

            // 返回的文件
            XmlDocument xDocument = new XmlDocument();

            // Dom方式
            XmlReaderSettings settings = new XmlReaderSettings();
            // Comments are dropped at load; SubReadTemplate takes the document element as the root.
            settings.IgnoreComments = true;
            // The reader and its file are disposed as soon as the document is loaded; everything
            // after works on the in-memory tree.
            using (XmlReader reader = XmlReader.Create(templetFile, settings))
                xDocument.Load(reader);

            // 调用接口实现，来读取xml文件中的信息，得到定义
            Model.TempleteConfig templetConfig = this.SubReadTemplate(xDocument);

            // 设置主表
            BRIRITOR.Common.XmlEngine.Model.TempletNode businessRootNode = null;
            SetRootTable(templetConfig.Items, out businessRootNode);
            // Overwrites any TableName read from the root element with the business root node's
            // table name.
            templetConfig.MainTableName = businessRootNode.DataTableName;
            return templetConfig;
        }

        /// <summary>
        /// 使用字节数组方式。
        /// </summary>
        /// <param name="templetBytes">报表模板字节数组，报表模板内容要求是合法的。</param>
        /// <returns></returns>
        public Model.TempleteConfig ReadTemplet(byte[] templetBytes)
        {
            if (templetBytes == null)
                throw new ReportEngineException(ExceptionType.ArgumentIsNull, Resources.ERR059);

            // There is no extension check here; the bytes are loaded directly as an XML document.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(templetBytes))
            {
                // 返回的文件
                XmlDocument xDocument = new XmlDocument();

                // Dom方式
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                XmlReader reader = XmlReader.Create(ms, settings);
                xDocument.Load(reader);

                // 调用接口实现，来读取xml文件中的信息，得到定义
                Model.TempleteConfig templetConfig = this.SubReadTemplate(xDocument);

                // 设置主表
                BRIRITOR.Common.XmlEngine.Model.TempletNode businessRootNode = null;
                SetRootTable(templetConfig.Items, out businessRootNode);
                templetConfig.MainTableName = businessRootNode.DataTableName;
                return templetConfig;
            }
        }
        #endregion
    }
}
