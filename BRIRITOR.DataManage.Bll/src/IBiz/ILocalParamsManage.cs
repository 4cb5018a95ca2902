namespace BRIRITOR.DataManage.IBiz
{
    /// <summary>
    /// 备份程序的本地参数
    /// </summary>
    public interface ILocalParamsManage
    {
        /// <summary>
        /// 执行日志保留的天数
        /// </summary>
        int GetMaxLogDays();
    }
}
