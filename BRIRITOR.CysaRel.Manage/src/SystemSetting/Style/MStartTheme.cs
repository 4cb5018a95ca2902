using System;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 启动主题
    /// </summary>
    internal class MStartTheme : MObjectAbstract
    {
        #region 属性

        /// <summary>
        /// 资源名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 地区编码
        /// </summary>
        public string AreaCode { get; set; }

        /// <summary>
        /// 是否默认启动（1、是 0、否）
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate { get; set; }

        #endregion
    }
}
