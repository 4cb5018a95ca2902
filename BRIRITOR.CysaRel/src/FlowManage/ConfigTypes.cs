namespace BRIRITOR.CysaRel.FlowManage
{
    /// <summary>
    /// 程序配置来源
    /// </summary>
    public enum ConfigTypes
    {
        ConfigFile,
        Register,
        CallbackEvent,
        AutoByDBType,
        /// <summary>
        /// 由程序经 FrameRunConfig.ReadDBConfig 提供连接
        /// </summary>
        DatabaseConfig = CallbackEvent,
        /// <summary>
        /// 由程序经 FrameRunConfig.ReadDBConfig 提供连接
        /// </summary>
        Setup = CallbackEvent
    }

    /// <summary>
    /// 机器码生成方式
    /// </summary>
    public enum MachineCodeSources
    {
        Auto,
        MAC,
        HDD
    }
}
