/*
 * Plain data for one standard control definition read from Sys_C_Control_List. BControlManage
 * copies it field by field into a new MUserControlInfo when a user has no personal settings for
 * the module, so any field added here needs a matching copy there.
 */
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel.Forms.EnterControl
{
#pragma warning disable CS1591 // 缺少对公共可见类型或成员的 XML 注释(这些信息就是数据字段，没必要加入备注)
    public class MStdControlInfo : MObjectAbstract
    {
        public string ControlId { get; set; }
        public string ControlName { get; set; }
        public string ControlTitle { get; set; }
        public string GroupId { get; set; }
        public string ModuleId { get; set; }
        public bool IsMustInput { get; set; }
        public bool IsEnable { get; set; }
        public string Hint { get; set; }
        public int MaxLength { get; set; }
        public bool IsVisible { get; set; }
        public int SeqNo { get; set; }
        public string TableName { get; set; }
        public string UpdateSign { get; set; }

        public MStdControlInfo() { }
        /// <summary>
        /// isSetAdd is passed straight to the MObjectAbstract base constructor.
        /// </summary>
        public MStdControlInfo(bool isSetAdd) : base(isSetAdd) { }

    }
#pragma warning restore CS1591 // 缺少对公共可见类型或成员的 XML 注释(这些信息就是数据字段，没必要加入备注)
}
