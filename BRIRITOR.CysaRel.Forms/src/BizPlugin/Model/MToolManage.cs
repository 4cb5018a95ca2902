using System;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.CysaRel.Forms.BizPlugin.Model
{
    /// <summary>
    /// 小工具管理
    /// </summary>
    [DBTable("Sys_L_Tools_Manage")]
    public class MToolManage:MObjectAbstract
    {
        /// <summary>
        /// 初始化类<see cref="MToolManage"/>
        /// </summary>
        public MToolManage() { }

        /// <summary>
        /// 初始化类<see cref="MToolManage"/>
        /// </summary>
        /// <param name="isSetAdd">if set to <c>true</c> [is set add].</param>
        public MToolManage(bool isSetAdd) : base(isSetAdd) { }

        /// <summary>
        /// 序号
        /// </summary>
        [DBField("Record_Id",DBFieldUsages.PrimaryKey)]
        public string RecordId { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        [DBField("Machine_Code")]
        public string MachineCode { get; set; }

        /// <summary>
        /// 工具编码
        /// </summary>
        [DBField("Tool_Id")]
        public string ToolId { get; set; }

        /// <summary>
        /// 工具路径
        /// </summary>
        [DBField("Tool_Path")]
        public string ToolPath { get; set; }

        /// <summary>
        /// 是否安装
        /// </summary>
        [DBField("Is_Install")]
        public bool IsInstall { get; set; }

        /// <summary>
        /// 安装日期
        /// </summary>
        [DBField("Install_Date")]
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// 使用次数
        /// </summary>
        [DBField("Use_Num")]
        public int UseNum { get; set; }

        /// <summary>
        /// 插件状态
        /// </summary>
        [DBField("State", IsEnum = true)]
        public PluginStates State { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DBField("Remark")]
        public string Remark { get; set; }
    }
}
