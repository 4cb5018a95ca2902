namespace BRIRITOR.UStyle.Model {
    /// <summary>
    /// 标签位置
    /// </summary>
    public enum CaptionLocations {
        /// <summary>
        /// 上
        /// </summary>
        Top,
        /// <summary>
        /// 左
        /// </summary>
        Left,
        /// <summary>
        /// 下
        /// </summary>
        Bottom,
        /// <summary>
        /// 右
        /// </summary>
        Right
    }
}
