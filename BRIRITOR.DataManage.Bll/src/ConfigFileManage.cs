/*
 * Writes and reads the XML side files of a backup: a specification file with one backup record's
 * fields, a mapping file with table and column aliases, and a package file listing the systems in
 * a multi-system backup. The Create methods write into backup temp directories with XmlTextWriter.
 * The Read methods load the same file names back from recovery temp directories with XmlDocument.
 * The element names come from shared DataManageConst constants, so writer and reader must keep
 * using the same ones. ReadRecoveryBizConfig uses the package file if one is present and otherwise
 * falls back to a single specification file. It returns the entries of RunConfig.AppCollection
 * that match the user's selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 处理备份及还原时xml数据
    /// </summary>
    internal class ConfigFileManage
    {
        /// <summary>
        /// 生成本次备份概要叙述
        /// </summary>
        /// <param name="myConfig">系统配置对象</param>
        /// <param name="sender">备份记录对象</param>
        public void CreateBackupConfig(MBizConfig myConfig, MBackupRecord sender)
        {
            // Only sender is checked; a null myConfig fails on the next line with a
            // NullReferenceException instead of a DataManageException.
            if (sender == null) throw new DataManageException(ExceptionType.Other, "输入参数为空");
            // The path is built by plain concatenation with no separator inserted, so
            // BackupTempDirectory must already end with a directory separator for the file to land
            // inside it.
            string filePath = myConfig.BackupTempDirectory + DataManageConst.P_ROOT_FILENAME;
            // FileMode.CreateNew throws an IOException if the specification file already exists,
            // so calling this twice on the same temp directory fails rather than overwriting.
            FileStream fs = new FileStream(filePath, FileMode.CreateNew);
            UTF8Encoding encoding = new UTF8Encoding(false); //避免生成BOM
            // Disposing the writer at the end of this block flushes the buffered XML, including
            // the pending end elements, and closes the underlying stream.
            using (XmlTextWriter xmlWrite = new XmlTextWriter(fs, encoding))
            {
                xmlWrite.Namespaces = true;
                xmlWrite.Formatting = Formatting.Indented;
                xmlWrite.WriteStartDocument();
                // The output nests root, then the specification element, then one child per record
                // field; ReadBackupFile finds it through the XML_ROOT_SPECIFICATIONS path, so that
                // path must match these two element names.
                xmlWrite.WriteStartElement(DataManageConst.XML_ROOT_Configuration);
                {
                    //写入概要信息
                    xmlWrite.WriteStartElement(DataManageConst.XML_SPECIFICATIONS);
                    {
                        // Dates are written with millisecond precision and enums as integers, in
                        // the form ReadBackupInfo parses back.
                        this.WriteBackupInfo(xmlWrite, sender);
                    }xmlWrite.WriteEndElement();
                }xmlWrite.WriteEndElement();
            }
            fs.Close();
        }

        /// <summary>
        /// 创建数据库表描述mapping文件
        /// </summary>
        /// <param name="myConfig">系统配置对象</param>
        /// <param name="myMappingList">列描述信息列表</param>
        public void CreateBackupMapping(MBizConfig myConfig, List<MAliasMapping> myMappingList)
        {
            // An empty list is accepted and produces a table-mapping element with no children.
            if (myMappingList == null) throw new DataManageException(ExceptionType.Other, "输入参数为空");
            string filePath = myConfig.BackupTempDirectory + DataManageConst.P_MAPPING_FILENAME;
            // Like the specification file, the mapping file uses CreateNew and throws if a mapping
            // file is already in the temp directory.
            FileStream fs = new FileStream(filePath, FileMode.CreateNew);
            UTF8Encoding encoding = new UTF8Encoding(false); //避免生成BOM
            using (XmlTextWriter xmlWrite = new XmlTextWriter(fs, encoding))
            {
                xmlWrite.Namespaces = true;
                xmlWrite.Formatting = Formatting.Indented;
                xmlWrite.WriteStartDocument();
                xmlWrite.WriteStartElement(DataManageConst.XML_ROOT_Configuration);
                {
                    //写入表及列数据
                    xmlWrite.WriteStartElement(DataManageConst.XML_TABLE_MAPPING);
                    {
                        // Entries whose FieldMapping is null are silently skipped by
                        // WriteTableMappingInfo, so the file can hold fewer tables than the list.
                        foreach (MAliasMapping item in myMappingList) this.WriteTableMappingInfo(xmlWrite, item);
                    }xmlWrite.WriteEndElement();
                }xmlWrite.WriteEndElement();
            }
            fs.Close();
        }

        /// <summary>
        /// 生成备份系统列表
        /// </summary>
        /// <param name="myConfig">备份选项对象</param>
        /// <param name="myCollect">已包含数据的备份系统集合</param>
        public void CreateBackupPackage(MBackupConfig myConfig, List<MBizConfig> myCollect)
        {
            // The package file goes into the global RunConfig backup directory, not a per-system
            // one, so it sits above the folders it describes.
            string newPath = RunConfig.BackupTempDirectory + DataManageConst.P_BACKUP_FILENAME;
            // Unlike the other two writers, FileMode.Create overwrites an existing package file.
            FileStream fs = new FileStream(newPath, FileMode.Create);
            UTF8Encoding encoding = new UTF8Encoding(false);
            using (XmlTextWriter xmlWrite = new XmlTextWriter(fs, encoding))
            {
                xmlWrite.Namespaces = true;
                xmlWrite.Formatting = Formatting.Indented;
                xmlWrite.WriteStartDocument();
                xmlWrite.WriteStartElement(DataManageConst.XML_ROOT_Configuration);
                {
                    //遍历系统
                    foreach (MBizConfig item in myCollect)
                    {
                        // A null myCollect throws here on enumeration; an empty one yields a root
                        // element with no packs.
                        DirectoryInfo info = new DirectoryInfo(item.BackupTempDirectory);
                        // A system is listed only if its temp directory exists and holds at least
                        // one file directly inside it; GetFiles does not look into subdirectories.
                        if (!info.Exists || info.GetFiles().Length == 0) continue;

                        xmlWrite.WriteStartElement(DataManageConst.XML_BACKUP_PACK);
                        xmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_SOFTID, item.SoftwareId);
                        xmlWrite.WriteElementString(DataManageConst.XML_BIZ_NAME, item.AppTitle);
                        // The type value is what ReadRecoveryBizConfig matches against the
                        // selected ids and the AppCollection keys on recovery.
                        xmlWrite.WriteElementString(DataManageConst.XML_BIZ_TYPE, item.AppType);
                        xmlWrite.WriteEndElement();
                    }
                }xmlWrite.WriteEndElement();
            }fs.Close();
        }

        /// <summary>
        /// 读取备份文件内容
        /// </summary>
        /// <returns></returns>
        public MBackupRecord ReadBackupFile(MBizConfig myConfig)
        {
            // This mirrors CreateBackupConfig, reading the same file name from the recovery
            // directory instead of the backup directory.
            string filePath = myConfig.RecoveryTempDirectory + DataManageConst.P_ROOT_FILENAME;
            if (!File.Exists(filePath)) throw new DataManageException(Properties.Resources.L_217, ExceptionType.FileNotFound);
            XmlDocument doc = new XmlDocument();
            // With the resolver cleared, Load does not fetch external DTDs or entities named in
            // the file.
            doc.XmlResolver = null;
            doc.Load(filePath);
            //要素
            XmlNode backNode = doc.SelectSingleNode(DataManageConst.XML_ROOT_SPECIFICATIONS);
            if (backNode == null) throw new DataManageException(Properties.Resources.H_011, ExceptionType.XmlInvalid);
            // Any field element missing from the node falls back to a default value, except the
            // backup type, which must be present.
            MBackupRecord sender = this.ReadBackupInfo(backNode);
            return sender;
        }

        /// <summary>
        /// 读取备份文件内容
        /// </summary>
        /// <returns></returns>
        public List<MAliasMapping> ReadAliasCollection(MBizConfig myConfig)
        {
            string filePath = myConfig.RecoveryTempDirectory + DataManageConst.P_MAPPING_FILENAME;
            if (!File.Exists(filePath)) throw new DataManageException(ExceptionType.FileNotFound, "表及字段配置文件无效!");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            // If no table nodes match, the list is empty and an empty collection is returned.
            XmlNodeList mapNodes = doc.SelectNodes(DataManageConst.XML_ROOT_MAPPING);
            if (mapNodes == null) throw new DataManageException(Properties.Resources.H_012, ExceptionType.XmlInvalid);
            List<MAliasMapping> mappingCollect = new List<MAliasMapping>();
            foreach (XmlNode node in mapNodes)
            {
                // A table or column node missing an expected attribute makes ReadTableMappingInfo
                // throw a NullReferenceException.
                MAliasMapping info = this.ReadTableMappingInfo(node);
                mappingCollect.Add(info);
            }
            return mappingCollect;
        }

        /// <summary>
        /// 读取备份配置文件并获取系统配置信息
        /// </summary>
        /// <returns>本次参加恢复的系统列表</returns>
        public List<MBizConfig> ReadRecoveryBizConfig(MRecoveryConfig myConfig)
        {
            //获取选中的系统列表
            List<string> systemIds = this.GetSelectAppList(myConfig);
            List<MBizConfig> returnValue = new List<MBizConfig>();
            //检索根路径
            string filePath = RunConfig.RecoveryTempDirectory + DataManageConst.P_BACKUP_FILENAME;
            // When the package file exists, the backup is read as a multi-system package;
            // otherwise it is read as a single system's backup placed directly in the recovery
            // root.
            if (File.Exists(filePath))
            {
                //读取源系统备份package文件
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filePath);
                // Each matched node is one pack written by CreateBackupPackage, holding id, name
                // and type elements.
                XmlNodeList backNodes = doc.SelectNodes(DataManageConst.XML_ROOT_PACKAGE);
                if (backNodes == null) throw new DataManageException(Properties.Resources.H_035, ExceptionType.XmlInvalid);
                foreach (XmlNode node in backNodes)
                {
                    //系统ID
                    XmlNode idNode = node.SelectSingleNode(DataManageConst.XML_BIZ_TYPE);
                    // Packs without a type element are skipped rather than treated as invalid.
                    if (idNode == null) continue;
                    // The type text must equal both a selected id and an AppCollection key for the
                    // pack to be used; packs for unselected or unknown systems are dropped.
                    string systemId = idNode.InnerText;
                    //如果非选中系统，则忽略
                    if (!systemIds.Contains(systemId)) continue;
                    //如果源系统不存在配置文件，则继续抛弃
                    if (RunConfig.AppCollection.ContainsKey(systemId))
                    {
                        MBizConfig srcApp = RunConfig.AppCollection[systemId];
                        //最后调整目录为套级目录
                        srcApp.RecoveryTempDirectory = string.Format(DataManageConst.P_SYSTEM_PACK_DIR, RunConfig.RecoveryTempDirectory, srcApp.AppType);
                        returnValue.Add(srcApp);
                    }
                }
            }
            else
            {
                //非包格式，单系统数据备份，平台外用
                filePath = RunConfig.RecoveryTempDirectory + DataManageConst.P_ROOT_FILENAME;
                // With neither a package nor a specification file, an empty list is returned
                // instead of an exception.
                if (!File.Exists(filePath)) return returnValue;
                //读取源系统备份package文件
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filePath);
                //要素
                XmlNode backNodes = doc.SelectSingleNode(DataManageConst.XML_ROOT_SPECIFICATIONS);
                if (backNodes == null) throw new DataManageException(Properties.Resources.H_011, ExceptionType.XmlInvalid);
                // A missing software id element gives an empty string, which then matches only
                // AppCollection entries whose SoftwareId is also empty.
                string srcSystemId = this.ReadNodeValueToString(backNodes, DataManageConst.XML_ELEMENT_SOFTID);
                //遍历系统列表搜索该系统
                foreach (MBizConfig item in RunConfig.AppCollection.Values)
                {
                    // The match is on SoftwareId, and the selection check that follows uses
                    // AppType. Every AppCollection entry that shares the id and is selected is
                    // added.
                    if (item.SoftwareId != srcSystemId) continue;
                    //判断用户是否选中该系统
                    if (!systemIds.Contains(item.AppType)) continue;
                    //配置好源系统文件存放路径
                    item.RecoveryTempDirectory = RunConfig.RecoveryTempDirectory;
                    returnValue.Add(item);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 获取所有被选中的systemId
        /// </summary>
        /// <param name="myConfig">界面数据对象</param>
        /// <returns>被选中的systemId</returns>
        private List<string> GetSelectAppList(MRecoveryConfig myConfig)
        {
            // The order follows AppCollection or the user's list, and each id appears at most
            // once.
            List<string> systemIds = new List<string>();
            //所有
            if (myConfig.IsAllSystem)
            {
                // Selecting all systems takes every AppCollection key, even ones absent from the
                // backup; the callers then filter against the file contents.
                foreach (string id in RunConfig.AppCollection.Keys) systemIds.Add(id);
            }
            else
            {
                //部分系统
                foreach (string tmpId in myConfig.BizSystemIds)
                {
                    string id = string.Empty;
                    // Entries may carry a suffix after the separator. For an entry "A<sep>B", the
                    // id kept is "A"; an entry starting with the separator gives an empty id.
                    if (tmpId.Contains(DataManageConst.P_BIZSYSTEM_SEPERATOR))
                    {
                        // IndexOf finds the first occurrence, so everything after the first
                        // separator is dropped, including any further separators.
                        int splitIndex = tmpId.IndexOf(DataManageConst.P_BIZSYSTEM_SEPERATOR);
                        id = tmpId.Substring(0, splitIndex);
                    }
                    else id = tmpId;
                    // Two entries that differ only after the separator collapse into one id.
                    if (!systemIds.Contains(id)) systemIds.Add(id);
                }
            }
            return systemIds;
        }

        /// <summary>
        /// 读取对应节点下的时间属性值
        /// </summary>
        /// <param name="myParent">备份文件父系节点</param>
        /// <param name="nodeName">数据节点名称</param>
        /// <returns>属性转为的时间对象</returns>
        private DateTime ReadNodeValueToDate(System.Xml.XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            // A missing element yields DateTime.MinValue rather than an error.
            if (node == null) return DateTime.MinValue;
            // Text that is present but not a valid date throws a FormatException. Parsing uses the
            // current culture, which reads the yyyy-MM-dd HH:mm:ss.fff text written by
            // WriteBackupInfo with its milliseconds.
            DateTime convertValue = DateTime.Parse(node.InnerText);
            return convertValue;
        }

        /// <summary>
        /// 读取对应节点下的整数属性值
        /// </summary>
        /// <param name="myParent">备份文件父系节点</param>
        /// <param name="nodeName">数据节点名称</param>
        /// <returns>属性转为的整数</returns>
        private Int32 ReadNodeValueToInt(System.Xml.XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            // A missing element yields 0.
            if (node == null) return 0;
            // An element that is present but empty or non-numeric throws a FormatException here.
            Int32 convertValue = Int32.Parse(node.InnerText);
            return convertValue;
        }

        /// <summary>
        /// 读取对应节点下的字符属性值
        /// </summary>
        /// <param name="myParent">备份文件父系节点</param>
        /// <param name="nodeName">数据节点名称</param>
        /// <returns>节点的字符串值</returns>
        private string ReadNodeValueToString(System.Xml.XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            // A missing element yields an empty string, so callers cannot tell it apart from an
            // element with no text.
            if (node == null) return string.Empty;
            return node.InnerText;
        }

        /// <summary>
        /// 写入备份基础信息
        /// </summary>
        /// <param name="myXmlWrite">备份文件对象</param>
        /// <param name="sender">备份记录对象</param>
        private void WriteBackupInfo(XmlTextWriter myXmlWrite, MBackupRecord sender)
        {
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_RECORDID, sender.RecordId);
            // The enum is stored as its integer text, for example "2", which Enum.Parse in
            // ReadBackupInfo turns back into the value 2.
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_BACKUPTYPE, ((Int32)sender.BackupType).ToString());
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_ASSEMBLYVERSION, sender.AssemblyVersion);
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_CONFIGVERSION, sender.ConfigVersion.ToString());
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_TABLECOUNT, sender.TableCount.ToString());
            // The millisecond format lets StartTime, EndTime and CreateDate survive a write and
            // read with their milliseconds intact.
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_STARTTIME, sender.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_ENDTIME, sender.EndTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            // BackupTime is already a string and is written unchanged.
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_BACKUPTIME, sender.BackupTime);
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_RECORDTIME, sender.CreateDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_SOFTID, sender.SoftwareId);
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_SERVERID, sender.ServerId);
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_CLIENTVERSIONNO, sender.ClientVersionNo);
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_DBVERSIONNO, sender.DBVersionNo.ToString());
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_CODEVERSIONNO, sender.CodeVersionNo.ToString());
            myXmlWrite.WriteElementString(DataManageConst.XML_ELEMENT_SOFTACCOUNT, sender.SoftwareAccount);
        }

        /// <summary>
        /// 读取备份基础信息
        /// </summary>
        /// <param name="myParent">备份文件父系节点</param>
        private MBackupRecord ReadBackupInfo(System.Xml.XmlNode myParent)
        {
            MBackupRecord sender = new MBackupRecord();
            sender.RecordId = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_RECORDID);
            sender.AssemblyVersion = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_ASSEMBLYVERSION);
            sender.ConfigVersion = this.ReadNodeValueToInt(myParent, DataManageConst.XML_ELEMENT_CONFIGVERSION);
            string sType = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_BACKUPTYPE);
            // If the backup type element is missing, the empty string makes Enum.Parse throw an
            // ArgumentException, so unlike the other fields this one is required.
            sender.BackupType = (BackupTypes)Enum.Parse(typeof(BackupTypes), sType);
            sender.TableCount = this.ReadNodeValueToInt(myParent, DataManageConst.XML_ELEMENT_TABLECOUNT);
            sender.StartTime = this.ReadNodeValueToDate(myParent, DataManageConst.XML_ELEMENT_STARTTIME);
            sender.EndTime = this.ReadNodeValueToDate(myParent, DataManageConst.XML_ELEMENT_ENDTIME);
            sender.BackupTime = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_BACKUPTIME);
            sender.CreateDate = this.ReadNodeValueToDate(myParent, DataManageConst.XML_ELEMENT_RECORDTIME);
            sender.SoftwareId = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_SOFTID);
            sender.ServerId = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_SERVERID);
            sender.ClientVersionNo = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_CLIENTVERSIONNO);
            sender.DBVersionNo = this.ReadNodeValueToInt(myParent, DataManageConst.XML_ELEMENT_DBVERSIONNO);
            sender.CodeVersionNo = this.ReadNodeValueToInt(myParent, DataManageConst.XML_ELEMENT_CODEVERSIONNO);
            sender.SoftwareAccount = this.ReadNodeValueToString(myParent, DataManageConst.XML_ELEMENT_SOFTACCOUNT);
            return sender;
        }

        /// <summary>
        /// 写入表及字段映射信息
        /// </summary>
        /// <param name="myXmlWrite">备份文件对象</param>
        /// <param name="sender">表映射对象</param>
        private void WriteTableMappingInfo(XmlTextWriter myXmlWrite, MAliasMapping sender)
        {
            //空描述不写入
            if (sender.FieldMapping == null) return;
            // Each table becomes one element holding the table and alias names as attributes, with
            // one child element per column.
            myXmlWrite.WriteStartElement(DataManageConst.XML_SINGLE_TABLE_MAPPING);
            myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_TABLENAME, sender.TableName);
            myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_ALIASNAME, sender.TableAlias);
            // The columns are written in the dictionary's enumeration order, and
            // ReadTableMappingInfo rebuilds the dictionary in file order.
            foreach (string columnName in sender.FieldMapping.Keys)
            {
                myXmlWrite.WriteStartElement(DataManageConst.XML_SINGLE_COLUMN_MAPPING);
                myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_FIELDNAME, columnName);
                myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_ALIASFIELDNAME, sender.FieldMapping[columnName].AliasName);
                myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_FIELDTYPE, sender.FieldMapping[columnName].ColumnType);
                // The length is written as integer text. ReadTableMappingInfo treats an empty
                // value as 0, but any other non-numeric text makes it throw.
                myXmlWrite.WriteAttributeString(DataManageConst.XML_ATTRIBUTE_FIELDLENGTH, sender.FieldMapping[columnName].Length.ToString());
                myXmlWrite.WriteEndElement();
            }
            myXmlWrite.WriteEndElement();
        }

        /// <summary>
        /// 读取表及字段映射信息
        /// </summary>
        /// <param name="myParent">表映射节点</param>
        private MAliasMapping ReadTableMappingInfo(System.Xml.XmlNode myParent)
        {
            MAliasMapping info = new MAliasMapping();
            // The attribute indexer returns null when the attribute is absent, so a table node
            // without it throws a NullReferenceException here.
            info.TableName = myParent.Attributes[DataManageConst.XML_ATTRIBUTE_TABLENAME].Value;
            info.TableAlias = myParent.Attributes[DataManageConst.XML_ATTRIBUTE_ALIASNAME].Value;
            //生成字段子系
            info.FieldMapping = new Dictionary<string, MColumnInfo>();
            // The relative query returns only the direct children of this table node that carry
            // the column element name.
            XmlNodeList allColumnNodes = myParent.SelectNodes(DataManageConst.XML_SINGLE_COLUMN_MAPPING);
            foreach (XmlNode node in allColumnNodes)
            {
                string columnName = node.Attributes[DataManageConst.XML_ATTRIBUTE_FIELDNAME].Value;
                string alaisName = node.Attributes[DataManageConst.XML_ATTRIBUTE_ALIASFIELDNAME].Value;
                string columnType = node.Attributes[DataManageConst.XML_ATTRIBUTE_FIELDTYPE].Value;
                string sLen = node.Attributes[DataManageConst.XML_ATTRIBUTE_FIELDLENGTH].Value;
                // An empty length attribute becomes 0; non-numeric text throws a FormatException.
                int length = string.IsNullOrEmpty(sLen) ? 0 : int.Parse(sLen);
                MColumnInfo column = new MColumnInfo(columnName, alaisName, columnType, length);
                // Dictionary.Add throws an ArgumentException if the same column name appears twice
                // under one table.
                info.FieldMapping.Add(columnName, column);
            }
            return info;
        }
    }
}
