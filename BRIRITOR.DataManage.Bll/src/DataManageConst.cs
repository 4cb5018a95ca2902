/*
 * Holds the fixed file names, path format and XML element and attribute names used to read and
 * write a backup package. It also holds small string codes for the upload data kind and for
 * business errors. The XPath constants are separate literals built from the element names:
 * Configuration, then Specifications, TableMapping/Table or BackupPack. Renaming an element
 * therefore also means editing the matching path string.
 */
namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 备份包中的文件名及 XML 节点名
    /// </summary>
    internal static class DataManageConst
    {
        // 文件（应用的临时目录以分隔符结尾，根目录不以分隔符结尾）
        internal const string P_ROOT_FILENAME = "Summary.xml";
        internal const string P_MAPPING_FILENAME = "Mapping.xml";
        /// <summary>
        /// Unlike the other two file names, this one starts with a backslash so it can be appended
        /// directly to a root directory. For example, C:\Bak becomes C:\Bak\Package.xml.
        /// </summary>
        internal const string P_BACKUP_FILENAME = "\\Package.xml";
        /// <summary>
        /// A composite format with two slots joined by a backslash and ending in one. For example,
        /// "Root" and "Sys1" give Root\Sys1\.
        /// </summary>
        internal const string P_SYSTEM_PACK_DIR = "{0}\\{1}\\";
        /// <summary>
        /// Constraint.SYSTEM_ID_PREFIX reuses this value, so changing it changes both.
        /// </summary>
        internal const string P_BIZSYSTEM_SEPERATOR = "|";

        // 根节点
        internal const string XML_ROOT_Configuration = "Configuration";
        internal const string XML_SPECIFICATIONS = "Specifications";
        internal const string XML_TABLE_MAPPING = "TableMapping";
        internal const string XML_BACKUP_PACK = "BackupPack";
        internal const string XML_ROOT_SPECIFICATIONS = "/Configuration/Specifications";
        /// <summary>
        /// The path ends at the element named by XML_SINGLE_TABLE_MAPPING and selects every Table
        /// node under TableMapping.
        /// </summary>
        internal const string XML_ROOT_MAPPING = "/Configuration/TableMapping/Table";
        internal const string XML_ROOT_PACKAGE = "/Configuration/BackupPack";

        // 备份包列表
        internal const string XML_BIZ_NAME = "BizName";
        internal const string XML_BIZ_TYPE = "BizType";

        // 表及字段映射
        internal const string XML_SINGLE_TABLE_MAPPING = "Table";
        internal const string XML_SINGLE_COLUMN_MAPPING = "Column";
        internal const string XML_ATTRIBUTE_TABLENAME = "TableName";
        internal const string XML_ATTRIBUTE_ALIASNAME = "AliasName";
        internal const string XML_ATTRIBUTE_FIELDNAME = "FieldName";
        internal const string XML_ATTRIBUTE_ALIASFIELDNAME = "AliasFieldName";
        internal const string XML_ATTRIBUTE_FIELDTYPE = "FieldType";
        internal const string XML_ATTRIBUTE_FIELDLENGTH = "FieldLength";

        // 备份概要
        internal const string XML_ELEMENT_RECORDID = "RecordId";
        internal const string XML_ELEMENT_BACKUPTYPE = "BackupType";
        internal const string XML_ELEMENT_ASSEMBLYVERSION = "AssemblyVersion";
        internal const string XML_ELEMENT_CONFIGVERSION = "ConfigVersion";
        internal const string XML_ELEMENT_TABLECOUNT = "TableCount";
        internal const string XML_ELEMENT_STARTTIME = "StartTime";
        internal const string XML_ELEMENT_ENDTIME = "EndTime";
        internal const string XML_ELEMENT_BACKUPTIME = "BackupTime";
        internal const string XML_ELEMENT_RECORDTIME = "RecordTime";
        internal const string XML_ELEMENT_SOFTID = "SoftwareId";
        internal const string XML_ELEMENT_SERVERID = "ServerId";
        internal const string XML_ELEMENT_CLIENTVERSIONNO = "ClientVersionNo";
        internal const string XML_ELEMENT_DBVERSIONNO = "DBVersionNo";
        internal const string XML_ELEMENT_CODEVERSIONNO = "CodeVersionNo";
        internal const string XML_ELEMENT_SOFTACCOUNT = "SoftwareAccount";
    }

    /// <summary>
    /// 上传文件的数据类别（BizField2）
    /// </summary>
    internal static class ConstState
    {
        /// <summary>
        /// These codes are digit strings, not integers, so compare them as text.
        /// </summary>
        internal const string BACKUP_BIZ_DATA = "0";
        internal const string BACKUP_SOFT_DATA = "1";
    }

    /// <summary>
    /// 业务错误信息
    /// </summary>
    internal static class EnumBizError
    {
        /// <summary>
        /// The value of each error code is the same as its identifier name.
        /// </summary>
        internal const string NeedRecoveryFileNotExists = "NeedRecoveryFileNotExists";
        internal const string ModelCantBeNull = "ModelCantBeNull";
    }
}
