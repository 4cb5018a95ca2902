namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 文件通信代理方法
    /// </summary>
    /// <returns></returns>
    internal delegate object FileCommDealEventHandle();
}
