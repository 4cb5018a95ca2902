using BRIRITOR.CysaRel.LocalConfig;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份周期等本地配置（Sys_L_Params 中的参数）
    /// </summary>
    public class MConfigInfo
    {
        /// <summary>
        /// 完全备份的周期（天）
        /// </summary>
        public MRunParam FullDays { get; set; }

        /// <summary>
        /// 增量备份的周期（天）
        /// </summary>
        public MRunParam IncrementDays { get; set; }

        /// <summary>
        /// 是否仅管理员可用
        /// </summary>
        public MRunParam IsOnlyAdmin { get; set; }
    }
}
