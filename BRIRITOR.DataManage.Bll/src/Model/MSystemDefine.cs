/*
 * Maps Sys_Backup_System rows in BackupConfig.db. Each row is one business system of an
 * application, keyed by System_Id, the same kind of value as MBizTable.SystemId.
 */
using BRIRITOR.CysaRel;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 应用中的业务系统（BackupConfig.db）
    /// </summary>
    [DBTable("Sys_Backup_System")]
    public class MSystemDefine : MObjectAbstract
    {
        [DBField("System_Id", DBFieldUsages.PrimaryKey)]
        public string SystemId { get; set; }

        [DBField("System_Name")]
        public string SystemName { get; set; }
    }
}
