namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 执行添加之前采取的行动
    /// </summary>
    public delegate bool BeforeAddRecordEventHandler();
}
