
namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 处理类型
    /// </summary>
    internal enum ActionTypes
    {
        /// <summary>
        /// Zero, so an unset ActionTypes field reads as None rather than any report action.
        /// </summary>
        None = 0,
        /// <summary>
        /// 报文暂存
        /// </summary>
        Temp = 1,
        /// <summary>
        /// 报文中转
        /// </summary>
        Transit = 2,
        /// <summary>
        /// 报文转发
        /// </summary>
        Transpond = 3,
        /// <summary>
        /// 报文扣留
        /// </summary>
        Deduct = 4
    }

}
