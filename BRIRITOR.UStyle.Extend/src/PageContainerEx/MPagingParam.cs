namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 翻页参数：拖动中的项及其抓取偏移，翻页后交给新页继续拖动
    /// </summary>
    internal class MPagingParam
    {
        /// <summary>
        /// 拖动中的项
        /// </summary>
        public DrawItemAbstract DrawItem { get; set; }

        /// <summary>
        /// 抓取点的横向偏移
        /// </summary>
        public int OffsetX { get; set; }

        /// <summary>
        /// 抓取点的纵向偏移
        /// </summary>
        public int OffsetY { get; set; }
    }
}
