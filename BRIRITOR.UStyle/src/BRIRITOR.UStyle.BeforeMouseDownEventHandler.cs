using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 与MouseDown相同的事件，但是控制事件发生后的逻辑
    /// </summary>
    /// <param name="sender">被点击的控件</param>
    /// <param name="e">事件对象</param>
    /// <returns>
    /// true,表示使用该事件后，其余的MouseDown处理逻辑将不再执行，但控件上的MouseDown事件还是会执行
    /// false,表示继续执行其余的MouseDown处理逻辑,并执行控件上的MouseDown事件
    /// </returns>
    public delegate bool BeforeMouseDownEventHandler(object sender, MouseEventArgs e);
}
