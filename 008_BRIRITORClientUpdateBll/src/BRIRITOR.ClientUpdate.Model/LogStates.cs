namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级日志状态(以整数写入日志库)
    /// </summary>
    public enum LogStates
    {
        State_Info,
        Normal,
        Success,
        Failure,
        Exception,
        Debug,
        Ignore,
        Completed,
        Start,
        Downloading,
        Error,
        Info,
    }
}
