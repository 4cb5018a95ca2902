using System;

namespace BRIRITOR.UStyle.DateSelectorEx
{
    /// <summary>
    /// 表示日期容器的计量日期的基类
    /// </summary>
    [Serializable]
    internal class UDateTime
    {
        #region 属性
        /// <summary>
        /// 获取或设置项目的日期类型
        /// </summary>
        public DateTime Value { get; set; }
        #endregion
    }
}
