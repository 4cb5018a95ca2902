using BRIRITOR.UStyle.PageContainerEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 保存页面数据
    /// </summary>
    public delegate void PageSaveEventHandle(MPageSource sender);
}
