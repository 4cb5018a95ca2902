namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 日志保留方式
    /// </summary>
    public enum LogSaveModes
    {
        Year,
        Quarter,
    }
}
