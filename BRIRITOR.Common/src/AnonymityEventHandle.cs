namespace BRIRITOR.Common
{
    /// <summary>
    /// 无参数的匿名执行委托。
    /// </summary>
    public delegate void AnonymityEventHandle();
}
