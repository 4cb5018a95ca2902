namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    /// <summary>
    /// 通知等级
    /// </summary>
    internal enum ENoticeType
    {
        Push,
        Urgent,
        Warning
    }

    /// <summary>
    /// 通知状态
    /// </summary>
    internal enum ENoticeState
    {
        UnRead,
        Read,
        Done
    }

    /// <summary>
    /// 通知的来源
    /// </summary>
    internal enum ENoticeForm
    {
        Program
    }
}
