using System;
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份参数配置
    /// </summary>
    public class MBackupConfig
    {
        /// <summary>
        /// 是否备份到服务器
        /// </summary>
        public bool IsRemoteBackup { get; set; }

        /// <summary>
        /// 本地备份文件路径（为空时自动生成）
        /// </summary>
        public string LocalBackupPath { get; set; }

        /// <summary>
        /// 是否备份所有应用
        /// </summary>
        public bool IsAllApp { get; set; }

        /// <summary>
        /// 要备份的应用类型
        /// </summary>
        public List<string> AppTypes { get; set; }

        /// <summary>
        /// 备份的时间范围
        /// </summary>
        public DateRanges DateRange { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
