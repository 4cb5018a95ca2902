using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 当DataGridView进行Fill操作前，检查是否可以执行
    /// </summary>
    /// <param name="sender">执行参数</param>
    /// <returns>执行结果</returns>
    public delegate object ExecuteEventHandler(MExecuteArgs sender);
}
