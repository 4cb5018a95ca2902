using System;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
    /// <summary>
    /// 业务单据模板业务对象
    /// </summary>
    [DBTable("Sys_L_Bill_Template")]
    class MBizTemplateConfig : MObjectAbstract
    {
        #region 构造函数
        /// <summary>
        /// 构造对象，无初始化
        /// </summary>
        public MBizTemplateConfig() { }
        /// <summary>
        /// 指定构造对象类型
        /// </summary>
        /// <param name="isSetAdd"></param>
        public MBizTemplateConfig(bool isSetAdd) : base(isSetAdd) { }
        #endregion

        #region 属性
        /// <summary>
        /// 主键，单元标识
        /// </summary>
        [DBField("UUID", DBFieldUsages.PrimaryKey)]
        public string UUID { get; set; }
        /// <summary>
        /// 单据模板名称
        /// </summary>
        [DBField("Template_Name")]
        public string TemplateName { get; set; }
        /// <summary>
        /// 模块标识
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId { get; set; }
        /// <summary>
        /// 模板文件
        /// </summary>
        [DBField("Template_Body")]
        public byte[] TemplateBody { get; set; }
        /// <summary>
        /// 备注说明
        /// </summary>
        [DBField("Remark")]
        public string Remark { get; set; }
        /// <summary>
        /// 授权日期
        /// </summary>
        [DBField("Create_Date")]
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// 用户签名
        /// </summary>
        [DBField("User_Sign")]
        public string UserSign { get; set; }
        #endregion
    }
}
