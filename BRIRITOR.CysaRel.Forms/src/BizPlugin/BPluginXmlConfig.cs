/*
 * Reads a plugin's XML configuration file into an MReflectConfig. ReadConfig checks that the file
 * exists, loads it without an external resolver and requires a root PlugInConfig element.
 * SubReadInfo then fills the object from that root, using ReadNameSpace for the NameSpaceConfig
 * block and ReadLocalDBConfig for each LocalDBConfig/Config entry. Every scalar value comes
 * through ReadNodeToString, which returns a default when the element is absent, so missing
 * elements never throw; a non-empty createDate, however, must parse as a date.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal class BPluginXmlConfig
    {
        private MReflectConfig SubReadInfo(XmlNode parentNode)
        {
            MReflectConfig myRe = new MReflectConfig();
            myRe.AssemblyName = this.ReadNodeToString(parentNode, "AssemblyName");

            myRe.NameSpaceConfig = this.ReadNameSpace(parentNode);
            myRe.Title = this.ReadNodeToString(parentNode, "Title");

            myRe.RelyAssemblyVersion = this.ReadNodeToString(parentNode, "relyAssemblyVersion", "0.0.0.0");

            myRe.RelyDatabaseVersion = this.ReadNodeToString(parentNode, "relyDatabaseVersion", "0");

            myRe.RelyCodeVersion = this.ReadNodeToString(parentNode, "relyCodeVersion", "0");

            // CreateDate stays unset when createDate is absent or empty; text that DateTime.Parse
            // cannot read throws a FormatException out of ReadConfig.
            string sDate = this.ReadNodeToString(parentNode, "createDate");
            if (sDate != string.Empty)
                myRe.CreateDate = DateTime.Parse(sDate);

            myRe.LocalDBConfig = ReadLocalDBConfig(parentNode);

            return myRe;
        }

        /// <summary>
        /// Builds one MLocalDBConfig per Config element under LocalDBConfig, so a file without that
        /// block yields an empty list; any missing child field becomes an empty string.
        /// </summary>
        private List<MLocalDBConfig> ReadLocalDBConfig(XmlNode parentNode)
        {
            XmlNodeList nodes = parentNode.SelectNodes("LocalDBConfig/Config");
            if (nodes == null)
                return null;
            List<MLocalDBConfig> myReturn = new List<MLocalDBConfig>();
            foreach (XmlNode childNode in nodes)
            {
                MLocalDBConfig myCon = new MLocalDBConfig();
                myCon.DatabaseId = this.ReadNodeToString(childNode, "DatabaseId");
                myCon.DatabaseName = this.ReadNodeToString(childNode, "DatabaseName");
                myCon.Password = this.ReadNodeToString(childNode, "Password");
                myCon.DBRelationPath = this.ReadNodeToString(childNode, "DBRelationPath");
                myCon.Title = this.ReadNodeToString(childNode, "Title");
                string sDBType = this.ReadNodeToString(childNode, "DatabaseType");
                // The DatabaseType text is turned into a DatabaseTypes value by SwitchObject.
                myCon.DbType = SwitchObject.SwitchToEnumValue<DatabaseTypes>(sDBType);

                myReturn.Add(myCon);
            }
            return myReturn;
        }



        /// <summary>
        /// Returns an MNameSpace with its default fields when NameSpaceConfig is absent, so
        /// SubReadInfo always stores a non-null object.
        /// </summary>
        private MNameSpace ReadNameSpace(XmlNode parentNode)
        {
            MNameSpace myEle = new MNameSpace();
            XmlNode node = parentNode.SelectSingleNode("NameSpaceConfig");
            if (node == null)
                return myEle;
            myEle.BillManageName = this.ReadNodeToString(node, "BillManageClientName");
            myEle.BizEnetrName = this.ReadNodeToString(node, "BizEnterClientName");
            myEle.SystemSettingName = this.ReadNodeToString(node, "SystemSettingClientName");
            myEle.BackgroundRunName = this.ReadNodeToString(node, "BackgroundRunClientName");
            return myEle;
        }
        /// <summary>
        /// Treats nodeName as an XPath relative to parentNode and takes the first match's
        /// InnerText. For example, a missing relyDatabaseVersion gives "0", but an empty
        /// &lt;relyDatabaseVersion/&gt; gives "" rather than the default.
        /// </summary>
        private string ReadNodeToString(XmlNode parentNode, string nodeName, string myDefalutValue = "")
        {
            string sValue;

            XmlNode node = parentNode.SelectSingleNode(nodeName);
            if (node == null)
                sValue = myDefalutValue;
            else
                sValue = node.InnerText;
            return sValue;
        }


        /// <summary>
        /// Throws CysaRelException if the file is missing, XmlException if the XML is malformed,
        /// and FormatException if the root is not PlugInConfig.
        /// </summary>
        public MReflectConfig ReadConfig(string filePath)
        {
            if (!File.Exists(filePath))
                throw new CysaRelException(Properties.Resources.HP_014, ExceptionType.Database);
            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            doc.Load(filePath);
            // On the document node this matches only a root element named PlugInConfig.
            XmlNode rootNode = doc.SelectSingleNode("PlugInConfig");
            if (rootNode == null)
                throw new FormatException(Properties.Resources.HP_001);
            MReflectConfig myConfig = SubReadInfo(rootNode);
            return myConfig;
        }
    }
}
