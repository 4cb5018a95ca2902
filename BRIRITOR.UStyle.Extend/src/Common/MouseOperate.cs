namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// mouse_event 的鼠标操作标志
    /// </summary>
    internal static class MouseOperate
    {
        /// <summary>
        /// 左键抬起
        /// </summary>
        public const int MOUSEEVENTF_LEFTUP = 0x0004;
    }
}
