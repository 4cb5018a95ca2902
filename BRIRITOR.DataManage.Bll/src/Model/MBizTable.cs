/*
 * Maps rows of Sys_Backup_Table in BackupConfig.db to objects through DBTable and DBField
 * attributes. TableAliasName and SubTables carry no DBField attribute, unlike the other
 * properties, so they are filled in code rather than bound to columns.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份表的定义（BackupConfig.db）
    /// </summary>
    [DBTable("Sys_Backup_Table")]
    public class MBizTable : MObjectAbstract
    {
        /// <summary>
        /// Table_Name is the primary key, so each table name appears at most once in the table.
        /// </summary>
        [DBField("Table_Name", DBFieldUsages.PrimaryKey)]
        public string TableName { get; set; }

        /// <summary>
        /// 表的中文名称
        /// </summary>
        [DBField("Table_CName")]
        public string TableCName { get; set; }

        /// <summary>
        /// IsEnum marks the column as holding the BizTableType integer. For example, a stored 2
        /// becomes ConfigureType.
        /// </summary>
        [DBField("Table_Type", IsEnum = true)]
        public BizTableType TableType { get; set; }

        [DBField("Parent_Table_Name")]
        public string ParentTableName { get; set; }

        [DBField("Primary_Key")]
        public string PrimaryKey { get; set; }

        [DBField("Foreign_Key")]
        public string ForeignKey { get; set; }

        /// <summary>
        /// 业务日期字段
        /// </summary>
        [DBField("Biz_Date_Field")]
        public string BizDateField { get; set; }

        /// <summary>
        /// 每个备份文件的最大记录数，0 表示不分页
        /// </summary>
        [DBField("Max_Count")]
        public int MaxCount { get; set; }

        /// <summary>
        /// 所属业务系统
        /// </summary>
        [DBField("System_Id")]
        public string SystemId { get; set; }

        /// <summary>
        /// 备份时的表别名
        /// </summary>
        public string TableAliasName { get; set; }

        /// <summary>
        /// 子表
        /// </summary>
        public List<MBizTable> SubTables { get; set; }
    }
}
