namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 扩展控件读取的皮肤节点名
    /// </summary>
    internal static class SkinStyleNodes
    {
        /// <summary>
        /// 编辑框按钮图片名的前缀，后接按钮样式（ButtonStyles），与皮肤中的 UStyleSkinConfig.ButtonEdit_* 相同
        /// </summary>
        public const string ButtonEditImage = "ButtonEdit_";
    }
}
