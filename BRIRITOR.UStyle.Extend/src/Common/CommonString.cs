namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// 页容器“添加”项的图片名与命令
    /// </summary>
    internal static class CommonString
    {
        /// <summary>
        /// “添加”项的图片名（从皮肤读取）
        /// </summary>
        public const string AddItemImage = BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.PageItem_Add;

        /// <summary>
        /// “添加”项的命令，单击时按此识别
        /// </summary>
        public const string AddItemCmdtext = "btnAdd";
    }
}
