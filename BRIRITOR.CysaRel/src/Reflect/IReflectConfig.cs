namespace BRIRITOR.CysaRel.Reflect
{
    /// <summary>
    /// 反射加载的业务配置接口
    /// </summary>
    public interface IReflectConfig
    {
        /// <summary>
        /// 应用类型
        /// </summary>
        string AppType { get; }

        /// <summary>
        /// 标题
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 初始化配置
        /// </summary>
        void InitConfig(object tag);
    }
}
