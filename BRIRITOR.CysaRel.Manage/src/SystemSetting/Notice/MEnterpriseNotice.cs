/*
 * Holds a notice id and its short description on top of MObjectAbstract; the bool constructor
 * passes isAdd straight to the base constructor.
 */
namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    /// <summary>
    /// 企业公告设置扩展信息
    /// </summary>
    internal class MEnterpriseNotice : MObjectAbstract
    {
        public MEnterpriseNotice()
        { }
        public MEnterpriseNotice(bool isAdd)
            : base(isAdd)
            { }

        /// <summary>
        /// 公告编号
        /// </summary>
        public string NoticeId { get; set; }
        /// <summary>
        /// 简略描述
        /// </summary>
        public string NoticeText { get; set; }
    }
}
