using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 点击了SetBox是否操作后的事件，类型为确定、取消或者回车确定
    /// </summary>
    /// <param name="sender">此次触发此事件的组件</param>
    /// <param name="clickType">设置的类型</param>
    public delegate void AfterClickComboBoxSetEventHandler(object sender, SetClickTypes clickType);
}
