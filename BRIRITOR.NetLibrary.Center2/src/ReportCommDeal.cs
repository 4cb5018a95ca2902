using BRIRITOR.NetLibrary.Http;
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 报表通信回复处理代理
    /// </summary>
    /// <param name="myResult">结果</param>
    /// <returns></returns>
    internal delegate object ReportCommDealEventHandle(string myResult);
    /// <summary>
    ///报表通信初始化事件代理
    /// </summary>
    /// <returns></returns>
    internal delegate MHttpMessage ReportCommInitEventHandle();
}
