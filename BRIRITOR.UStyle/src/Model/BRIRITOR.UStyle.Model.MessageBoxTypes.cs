using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 消息框图片类型
    /// </summary>
    public enum MessageBoxTypes
    {
        /// <summary>
        /// 类型错误图标
        /// </summary>
        None,
        /// <summary>
        /// 输入类型图标
        /// </summary>
        Enter,
        /// <summary>
        /// 警告类型图标
        /// </summary>
        Warning,       
        /// <summary>
        /// 选择类型,没有图标   
        /// </summary>   
        Select,       
        /// <summary>
        /// 报错类型图标
        /// </summary>   
        Error,
        /// <summary>
        /// ASK图标
        /// </summary>
        Ask
    }
}
