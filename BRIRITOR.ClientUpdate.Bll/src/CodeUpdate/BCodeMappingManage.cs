/*
 * Reads the table mapping XML into MCodeTable objects with their field lists, then copies that
 * mapping onto the tables listed in a code package. ReadTableConfigList parses each Table element
 * through ReadCodeTable and ReadCodeFileList. Those use ReadNodeToString, so missing elements
 * become empty strings. SnycCodeTableCollection then matches package tables to mapped tables by
 * TableName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    /// <summary>
    /// 解析数据配置文件
    /// </summary>
    class BCodeMappingManage
    {
        /// <summary>
        /// Each /RalteRo/Table element becomes one MCodeTable, in document order. XmlResolver is
        /// null, so no external resources are fetched during Load.
        /// </summary>
        public List<MCodeTable> ReadTableConfigList(string configFilePath)
        {
            // A missing mapping file is fatal rather than giving an empty result.
            if (!File.Exists(configFilePath)) throw new ClientUpdateException(Properties.Resources.H_461,0);
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(configFilePath);
            List<MCodeTable> workList = new List<MCodeTable>();
            // Only Table elements directly under a root named RalteRo are read; any other layout
            // yields an empty list.
            XmlNodeList nodeList = xdoc.SelectNodes("/RalteRo/Table");
            foreach (XmlNode node in nodeList)
            {
                MCodeTable myModel = this.ReadCodeTable(node);
                workList.Add(myModel);
            }
            return workList;
        }

        /// <summary>
        /// 将映射配置同步到代码表集合
        /// </summary>
        /// <param name="myCollection"></param>
        /// <param name="mappingCollection"></param>
        public void SnycCodeTableCollection(ref MCodeTableCollection myCollection, List<MCodeTable> mappingCollection)
        {
            // Every package table must have a mapping with the same TableName; the first unmatched
            // one throws, leaving earlier items already changed. With duplicate names, Find takes
            // the first match.
            foreach (MCodeTable myItem in myCollection.Items)
            {
                MCodeTable mappingModel = mappingCollection.Find(myModel => myModel.TableName == myItem.TableName);
                if (mappingModel == null)
                {
                    string error = string.Format(Properties.Resources.H_462, myItem.TableName);
                    throw new ClientUpdateException(error,0);
                }
                myItem.TableAlias = mappingModel.TableAlias;
                myItem.TablePrimary = mappingModel.TablePrimary;
                // The list is assigned by reference, so matched items share the mapping's field
                // list. TableCaption is not copied and keeps its own value.
                myItem.FieldCollection = mappingModel.FieldCollection;
                myItem.PackageType = mappingModel.PackageType;
                myItem.LocalMark = mappingModel.LocalMark;
                myItem.LocalPrimary = mappingModel.LocalPrimary;
                myItem.LocalTableName = mappingModel.LocalTableName;
                myItem.LocalOneSignName = mappingModel.LocalOneSignName;
                myItem.LocalSortName = mappingModel.LocalSortName;
                myItem.UpdateType = mappingModel.UpdateType;
                myItem.ParentPrimary = mappingModel.ParentPrimary;
                myItem.LocalParentTableName = mappingModel.LocalParentTableName;
                myItem.LocalParentPrimary = mappingModel.LocalParentPrimary;
                myItem.MappingTableName = mappingModel.MappingTableName;
                myItem.LocalParentBizMark = mappingModel.LocalParentBizMark;
                myItem.LocalBizMark = mappingModel.LocalBizMark;
            }
        }

        /// <summary>
        /// Builds one table from child elements of the same names. Missing elements become empty
        /// strings, except PackageType and UpdateType: Enum.Parse here is case-sensitive and throws
        /// on an empty or unknown name, so those two are required.
        /// </summary>
        private MCodeTable ReadCodeTable(XmlNode myParent)
        {
            MCodeTable myModel = new MCodeTable();
            //表名称 一对一
            myModel.TableName = this.ReadNodeToString(myParent,"TableName");
            myModel.TableAlias = ReadNodeToString(myParent, "TableAlias"); 
            myModel.TableCaption = ReadNodeToString(myParent, "TableCaption");
            myModel.TablePrimary = ReadNodeToString(myParent, "TablePrimary");
            myModel.LocalTableName = ReadNodeToString(myParent, "LocalTableName");
            myModel.LocalPrimary = ReadNodeToString(myParent, "LocalPrimary");
            myModel.LocalMark = ReadNodeToString(myParent, "LocalMark");
            myModel.LocalOneSignName = ReadNodeToString(myParent, "LocalOneSignName");
            myModel.LocalSortName = ReadNodeToString(myParent, "LocalSortName");
            string _package_type = ReadNodeToString(myParent, "PackageType");
            myModel.PackageType =(CodePackageTypes)( Enum.Parse(typeof(CodePackageTypes), _package_type));
            string updateType = ReadNodeToString(myParent, "UpdateType");
            myModel.UpdateType = (CodeUpdateTypes)Enum.Parse(typeof(CodeUpdateTypes), updateType);
            myModel.ParentPrimary = ReadNodeToString(myParent, "ParentPrimary");
            myModel.LocalParentTableName = ReadNodeToString(myParent, "LocalParentTableName");
            myModel.LocalParentPrimary = ReadNodeToString(myParent, "LocalParentPrimary");
            myModel.MappingTableName = ReadNodeToString(myParent, "MappingTableName");
            myModel.LocalParentBizMark = ReadNodeToString(myParent, "LocalParentBizMark");
            myModel.LocalBizMark = ReadNodeToString(myParent, "LocalBizMark");
            //字段名称 一对多
            myModel.FieldCollection = ReadCodeFileList(myParent);
            return myModel;
        }

        /// <summary>
        /// Field elements without a FileName are skipped, so the list can be shorter than the XML.
        /// </summary>
        private List<MCodeField> ReadCodeFileList(XmlNode myParent)
        {
            XmlNodeList nodeList = myParent.SelectNodes("Fields/Field");
            if (nodeList == null) return null;
            List<MCodeField> codeFileList = new List<MCodeField>();
            foreach (XmlNode node in nodeList)
            {
                string fileName = this.ReadNodeToString(node, "FileName");
                if (string.IsNullOrEmpty(fileName)) continue;
                MCodeField myCodeFile = new MCodeField();//新建一个代码文件模型对象
                myCodeFile.FieldAlias = ReadNodeToString(node, "FieldAlias");
                myCodeFile.FieldName = fileName;
                string fileType = ReadNodeToString(node, "FileType");
                // FileType is parsed ignoring case but must be present, since an empty string
                // throws.
                myCodeFile.FieldType = (FieldTypes)Enum.Parse(typeof(FieldTypes), fileType, true);
                string fileLength = ReadNodeToString(node, "FileLength");
                // An empty FileLength gives a length of 0; any other value must be an integer.
                myCodeFile.Length = string.IsNullOrEmpty(fileLength) ? 0 : int.Parse(fileLength);
                myCodeFile.LocalFieldName = ReadNodeToString(node, "LocalFieldName");
                codeFileList.Add(myCodeFile);


            }
            return codeFileList;
        }
        
        /// <summary>
        /// Selects the first match of nodeName relative to myParent and returns its InnerText,
        /// which includes the text of all descendants.
        /// </summary>
        private string ReadNodeToString(XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            if (node == null) return string.Empty;
            return node.InnerText;
        }
    }
}
