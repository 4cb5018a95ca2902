namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 执行删除之前采取的行动
    /// </summary>
    public delegate bool BeforeDeleteRecordEventHandler(object deleteData);
}
