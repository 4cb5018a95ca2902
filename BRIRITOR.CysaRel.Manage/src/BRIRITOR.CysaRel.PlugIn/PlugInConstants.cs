using System.Windows.Forms;
using BRIRITOR.CysaRel.Reflect;

namespace BRIRITOR.CysaRel.PlugIn
{
    /// <summary>
    /// 插件的配置常量
    /// </summary>
    public static class StaticParams
    {
        /// <summary>
        /// BizReflect.config 中业务子系统的业务类型（BizType）
        /// </summary>
        public const string BIZSYSTEM_CLASSNAME = "IBizSystem";
    }

    /// <summary>
    /// 插件界面的常量
    /// </summary>
    public static class StaticValue
    {
        /// <summary>
        /// 没有自己图片的子系统按钮所用的图片名称
        /// </summary>
        public const string OTHER_BUTTON_IMAGE = "OtherSystem";
    }

    /// <summary>
    /// 以反射配置加载的业务子系统
    /// </summary>
    public interface IBizSystem : IReflectConfig
    {
        string SystemId { get; }

        string ImageName { get; }

        Control MainPanel { get; }
    }
}
