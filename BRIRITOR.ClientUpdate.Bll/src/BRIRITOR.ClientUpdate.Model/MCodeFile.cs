/*
 * One data file of a code table. Because it derives from MDownloadAbstract, it is saved as-is and
 * not unpacked. FileSize is kept as text.
 */
using System;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码表数据文件
    /// </summary>
    [Serializable]
    public class MCodeFile : MDownloadAbstract
    {
        public string FileName { get; set; }

        public string FileSize { get; set; }

        public string FileMd5 { get; set; }

        public int FileIndex { get; set; }

        public string RelationUrl { get; set; }
    }
}
