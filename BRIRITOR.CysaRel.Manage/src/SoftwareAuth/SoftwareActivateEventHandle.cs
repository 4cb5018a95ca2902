using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    /// <summary>
    /// 在业务指定的线程上执行激活处理
    /// </summary>
    public delegate void SoftwareActivateEventHandle(AnonymityEventHandle myBizDeal);
}
