namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 启动页面模型。
    /// <remarks>
    /// <para>包含启动页面需要显示的信息。</para>
    /// </remarks>
    /// </summary>
    internal class MStartTheme
    {
        /// <summary>
        /// 获取或设置此皮肤的文件名称。
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 获取或设置页面适用范围。
        /// </summary>
        public string AreaCode { get; set; }

        /// <summary>
        /// 获取或设置此皮肤是否是默认的皮肤。
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 获取或设置页面适用开始时间。
        /// </summary>
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// 获取或设置页面适用结束时间。
        /// </summary>
        public System.DateTime EndDate { get; set; }
    }
}
