/*
 * Describes backup files held on the storage center and one page of them. MBackupFile is
 * Serializable, which is needed because the Serializable MRecoveryConfig holds a list of them.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 存储中心上的备份文件
    /// </summary>
    [Serializable]
    public class MBackupFile
    {
        public string MessageId { get; set; }

        public string PhysicsId { get; set; }

        /// <summary>
        /// 在当前页中的序号
        /// </summary>
        public int MessageIndex { get; set; }

        public DateTime CreateDate { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Typed long, so sizes beyond the int range fit.
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// 是否全量包
        /// </summary>
        public bool IsFullPackage { get; set; }

        public string AppTitles { get; set; }

        public bool IsAutoBackup { get; set; }

        /// <summary>
        /// 下载后的本地路径
        /// </summary>
        public string FilePath { get; set; }
    }

    /// <summary>
    /// 一页备份文件
    /// </summary>
    public class MBackupFileCollection
    {
        public int PageCount { get; set; }

        public int PageIndex { get; set; }

        /// <summary>
        /// Not initialised, so Items is null until it is assigned.
        /// </summary>
        public List<MBackupFile> Items { get; set; }
    }
}
