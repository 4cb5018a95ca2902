namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    /// <summary>
    /// 通知等级
    /// </summary>
    internal enum ENoticeType
    {
        Push = 1,
        Warning = 2,
        Urgent = 3
    }

    /// <summary>
    /// 通知状态
    /// </summary>
    internal enum ENoticeState
    {
        UnRead = 1,
        Read = 2,
        Done = 3
    }

    /// <summary>
    /// 通知的来源
    /// </summary>
    internal enum ENoticeForm
    {
        Program = 1
    }
}
