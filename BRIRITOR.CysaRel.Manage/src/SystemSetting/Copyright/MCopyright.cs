using System.Drawing;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Copyright
{
    /// <summary>
    /// 程序版权
    /// </summary>
    internal class MCopyright : MObjectAbstract
    {
        #region 属性

        /// <summary>
        /// 记录Id
        /// </summary>
        public string RecordId { get; set; }

        /// <summary>
        /// 软件名称
        /// </summary>
        public string SoftwareName { get; set; }
        /// <summary>
        /// 申明
        /// </summary>
        public string CopyrightDeclare { get; set; }
        /// <summary>
        /// 详细文本
        /// </summary>
        public string CopyrightText { get; set; }
        /// <summary>
        /// 公司网站
        /// </summary>
        public string WebSite { get; set; }
        /// <summary>
        /// 标准图片
        /// </summary>
        public Bitmap CopyrightImage { get; set; }

        #endregion

    }
}
