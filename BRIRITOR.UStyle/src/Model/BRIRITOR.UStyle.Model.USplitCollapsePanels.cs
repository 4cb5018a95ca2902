namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 收缩的Panel
    /// </summary>
    public enum USplitCollapsePanels
    {
        /// <summary>
        /// 上或左Panel
        /// </summary>
        Panel1 = 1,
        /// <summary>
        /// 下或右Panel
        /// </summary>
        Panel2 = 2,
    }
}
